// The host's part, which Unity's editor and player do in the game: builds the three scenes in code,
// wires the public fields as the editor would, and plays 0.02 s frames from commands on standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Static fields hold the objects of the most recently built track so Run, Status and the tests can
/// reach them; each load of track_1 replaces them with new ones.
/// </summary>
public static class Program
{
    public const float FrameLength = 0.02f;
    public static RCC_CarControllerV3 car;
    public static Rigidbody carRigid;
    /// <summary>
    /// The one wheel that slide and grip drive: the last of the four built in BuildTrack.
    /// </summary>
    public static RCC_WheelCollider rearWheel;
    public static WheelCollidersBehaviour wheels;
    public static ScoreBehaviour score;
    public static CanvasBehaviour canvas;
    public static GameObject finish;

    public static void Main()
    {
        Begin();
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    public static void Begin()
    {
        // Assigning through the indexer rather than Add lets Begin run again, as each test does,
        // without a duplicate-key error.
        SceneManager.scenes["menu"] = () => new GameObject("Menu").AddComponent<MenuBehaviour>();
        SceneManager.scenes["loading"] = () => new GameObject("Loading").AddComponent<LoadingBehaviour>();
        SceneManager.scenes["track_1"] = BuildTrack;
        SceneManager.LoadScene("menu");
        // LoadScene only records the name, so this zero-length frame carries out the load; the
        // menu's Start then waits for the next frame.
        SceneManager.Frame(0f);
    }

    /// <summary>
    /// Runs inside Frame after the old scene's behaviours are cleared, so each MonoBehaviour added
    /// here joins the new scene, updates in the order it is added, and starts on the next frame.
    /// </summary>
    static void BuildTrack()
    {
        GameObject carObject = new GameObject("Car");
        car = carObject.AddComponent<RCC_CarControllerV3>();
        carRigid = carObject.AddComponent<Rigidbody>();
        wheels = carObject.AddComponent<WheelCollidersBehaviour>();
        wheels.carRigid = carRigid;
        wheels.carController = car;
        wheels.WheelColliders = new RCC_WheelCollider[4];
        for (int i = 0; i < 4; i++)
        {
            wheels.WheelColliders[i] = new GameObject("Wheel" + i).AddComponent<RCC_WheelCollider>();
        }
        rearWheel = wheels.WheelColliders[3];
        carObject.AddComponent<CarColliderBehaviour>().wheelColliderBehaviour = wheels;

        score = new GameObject("Score").AddComponent<ScoreBehaviour>();
        score.wheelCollidersBehaviour = wheels;
        score.scoreTextCurrent = new GameObject("ScoreTextCurrent").AddComponent<Text>();
        score.scoreTextTotal = new GameObject("ScoreTextTotal").AddComponent<Text>();
        score.scoreTextRatio = new GameObject("ScoreTextRatio").AddComponent<Text>();
        wheels.scoreBehaviour = score;

        canvas = new GameObject("Canvas").AddComponent<CanvasBehaviour>();
        canvas.carController = car;
        canvas.gameBeginPanel = new GameObject("GameBeginPanel");
        canvas.gameOverPanel = new GameObject("GameOverPanel");
        // A new GameObject starts active, so the track begins with only the start panel shown.
        canvas.gameOverPanel.SetActive(false);

        finish = new GameObject("Finish");
        FinishBehaviour finishBehaviour = finish.AddComponent<FinishBehaviour>();
        finishBehaviour.canvasBehaviour = canvas;
        // The same object as the score's total text, so hiding it through the finish changes what
        // Status reports as shown.
        finishBehaviour.scoreTextTotal = score.scoreTextTotal.gameObject;
    }

    // Carries out one command line and returns the status line; the car's commands work on track_1 only.
    public static string Run(string line)
    {
        // At most two parts keeps the rest of the line whole, so a name given to cross may contain
        // spaces.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        bool onTrack = SceneManager.current == "track_1";
        // Invariant culture makes "0.02" parse the same under any locale; an empty or non-numeric
        // argument leaves isNumber false.
        bool isNumber = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float n);
        // A known command whose guard fails, such as speed off the track or wait without a number,
        // falls to the default reply.
        switch (words[0])
        {
            case "click":
                // The button reads as pressed only during this one frame's updates and invokes.
                Input.mouseButtons[0] = true;
                SceneManager.Frame(FrameLength);
                Input.mouseButtons[0] = false;
                break;
            case "wait" when isNumber:
                // Rounding is to even: "wait 0.1" plays 5 frames, "wait 0.01" gives 0.5, which
                // rounds to 0 and plays none, and a negative time plays none.
                for (int i = (int)Math.Round(n / FrameLength); i > 0; i--)
                {
                    SceneManager.Frame(FrameLength);
                }
                break;
            case "speed" when onTrack && isNumber:
                car.speed = n;
                break;
            case "brake" when onTrack && isNumber:
                car.brakeInput = n;
                break;
            case "slide" when onTrack && isNumber:
                rearWheel.onDrift = true;
                rearWheel.wheelSlipAmountSideways = n;
                break;
            case "grip" when onTrack:
                // Only the drift flag is cleared; the last slip amount stays on the wheel.
                rearWheel.onDrift = false;
                break;
            case "yaw" when onTrack && isNumber:
                // This works because angularVelocity is a field, so the struct is changed in place
                // rather than as a copy.
                carRigid.angularVelocity.y = n;
                break;
            case "crash" when onTrack:
                // Delivered at once to every component on the car that has the method, without
                // playing a frame.
                car.gameObject.SendMessage("OnCollisionEnter", new Collision());
                break;
            case "cross" when onTrack:
                // The argument names the object the finish receives; a Collider is not a
                // MonoBehaviour, so that object never joins the frame loop.
                finish.SendMessage("OnTriggerEnter", new GameObject(arg).AddComponent<Collider>());
                break;
            default:
                return "not a command here: " + line + " | " + Status();
        }
        return Status();
    }

    public static string Status()
    {
        if (SceneManager.current != "track_1")
        {
            return "scene " + SceneManager.current;
        }
        return "scene track_1 | start panel " + canvas.gameBeginPanel.activeSelf + " | game-over panel " + canvas.gameOverPanel.activeSelf
            + " | canControl " + car.canControl + " | scoreCurrent " + wheels.scoreCurrent + " | driftCount " + wheels.driftCount
            + " | scoreTotal " + wheels.scoreTotal + " | current \"" + score.scoreTextCurrent.text + "\" | ratio \"" + score.scoreTextRatio.text
            + "\" | total \"" + score.scoreTextTotal.text + "\" shown " + score.scoreTextTotal.gameObject.activeSelf;
    }
}
