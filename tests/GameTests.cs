/*
 * Drives Program.Run with command lines and checks the scene and the score fields after them. Each
 * test starts again from the menu through Begin, but the frame clock keeps running across tests,
 * and the Program fields point at whichever track was built last. OnTrack reaches track_1 with a
 * click and one frame, so the track's Start methods run in the first frame of the test's own
 * commands.
 */
using UnityEngine.SceneManagement;
using Xunit;

// Plays the scripts in src/ through the example's scenes and commands; one class, so the tests run
// one at a time on the engine stand-in's shared state.
public class GameTests
{
    static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    static void OnTrack(params string[] commands)
    {
        Program.Begin();
        Play("click", "wait 0.02");
        Play(commands);
    }

    [Fact]
    public void MenuClickLeadsThroughLoadingToTrack()
    {
        Program.Begin();
        Play("wait 0.1");
        Assert.Equal("menu", SceneManager.current);
        Play("click");
        Assert.Equal("loading", SceneManager.current);
        Play("wait 0.02");
        Assert.Equal("track_1", SceneManager.current);
    }

    [Fact]
    public void StartPanelGoesOnceSpeedPassesTen()
    {
        OnTrack("speed 10", "wait 0.02");
        Assert.True(Program.canvas.gameBeginPanel.activeSelf);
        Play("speed 10.5", "wait 0.02");
        Assert.False(Program.canvas.gameBeginPanel.activeSelf);
        Play("speed 5", "wait 0.02");
        Assert.False(Program.canvas.gameBeginPanel.activeSelf);
    }

    [Fact]
    public void SlideScoresEachTickAndBanksAfterTheGap()
    {
        // At 10 km/h a slide earns nothing; OnTrack is then called again for a fresh track at 60.
        OnTrack("speed 10", "slide 0.4", "wait 0.1");
        Assert.Equal(0, Program.wheels.scoreCurrent);
        OnTrack("speed 60", "slide 0.4", "wait 0.02");
        Assert.Equal(4, Program.wheels.scoreCurrent);
        Play("wait 0.06");
        Assert.Equal(8, Program.wheels.scoreCurrent);
        // Sliding again 0.1 s after gripping, then 0.7 s of grip, still banks nothing; the further
        // 0.12 s moves the current points into the total.
        Play("grip", "wait 0.1", "slide 0.4", "wait 0.5", "grip", "wait 0.7");
        Assert.Equal(0, Program.wheels.scoreTotal);
        int points = Program.wheels.scoreCurrent;
        Play("wait 0.12");
        Assert.Equal(0, Program.wheels.scoreCurrent);
        Assert.True(Program.wheels.scoreTotal >= points);
    }

    [Fact]
    public void ReversedSlideWithinTheGapIsACombo()
    {
        // The sign of yaw flips between the two slides, with one gripping frame between them.
        OnTrack("speed 60", "yaw 1", "slide 0.4", "wait 0.02", "grip", "yaw -1", "wait 0.02", "slide 0.4", "wait 0.02");
        Assert.Equal(2, Program.wheels.driftCount);
        Assert.Equal("DRIFT COMBO X2", Program.score.scoreTextRatio.text);
        Play("wait 0.04");
        Assert.Equal(12, Program.wheels.scoreCurrent);
    }

    [Fact]
    public void HudClearsASecondAfterBankingAndShowsTheTotal()
    {
        OnTrack("speed 60", "slide 0.4", "wait 0.1");
        Assert.Equal(Program.wheels.scoreCurrent.ToString(), Program.score.scoreTextCurrent.text);
        // About 1.7 s after the grip the points still show; 0.2 s later the text is empty and the
        // total text matches scoreTotal.
        Play("grip", "wait 0.8", "wait 0.9");
        Assert.NotEqual("", Program.score.scoreTextCurrent.text);
        Play("wait 0.2");
        Assert.Equal("", Program.score.scoreTextCurrent.text);
        Assert.Equal(Program.wheels.scoreTotal.ToString(), Program.score.scoreTextTotal.text);
    }

    [Fact]
    public void CrashWipesTheDrift()
    {
        OnTrack("speed 60", "yaw 1", "slide 0.4", "wait 0.02", "grip", "yaw -1", "wait 0.02", "slide 0.4", "wait 0.1", "crash");
        Assert.Equal(0, Program.wheels.scoreCurrent);
        Assert.Equal("", Program.score.scoreTextCurrent.text);
        Assert.Equal("", Program.score.scoreTextRatio.text);
        // The slide is still on after the crash, so scoring starts again from zero and reaches 8
        // in five frames.
        Play("wait 0.1");
        Assert.Equal(8, Program.wheels.scoreCurrent);
        // A crash during the grip gap leaves nothing to bank, so a full second of grip still adds
        // nothing to the total.
        Play("grip", "wait 0.1", "crash", "wait 1", "slide 0.4", "wait 0.1", "grip", "wait 0.1");
        Assert.Equal(0, Program.wheels.scoreTotal);
        Assert.NotEqual(0, Program.wheels.scoreCurrent);
    }

    [Fact]
    public void OnlyCollidersCloneFinishesAndAClickThenReloads()
    {
        // Speed 30 already hides the start panel; a collider with any other name, and a click
        // before the finish, change nothing.
        OnTrack("speed 30", "wait 0.02", "cross Tree", "click");
        Assert.False(Program.canvas.gameBeginPanel.activeSelf);
        Assert.False(Program.canvas.gameOverPanel.activeSelf);
        Assert.True(Program.car.canControl);
        Play("cross Collider(Clone)");
        Assert.True(Program.canvas.gameOverPanel.activeSelf);
        Assert.False(Program.car.canControl);
        Assert.False(Program.score.scoreTextTotal.gameObject.activeSelf);
        // The click loads track_1 again at the end of its frame, so the Program fields checked
        // next belong to a new build.
        Play("click");
        Assert.Equal("track_1", SceneManager.current);
        Assert.True(Program.canvas.gameBeginPanel.activeSelf);
        Assert.False(Program.canvas.gameOverPanel.activeSelf);
    }

    [Fact]
    public void DriftEndsAtOnceOnLowSpeedOrBrakeOnceTheWheelGrips()
    {
        OnTrack("speed 60", "slide 0.4", "wait 0.1", "grip", "wait 0.1");
        Assert.Equal(0, Program.wheels.scoreTotal);
        // Dropping to 15 km/h while gripping banks the points in that same frame.
        Play("speed 15", "wait 0.02");
        int total = Program.wheels.scoreTotal;
        Assert.True(total > 0);
        // Braking while the wheel still slides banks nothing; the grip that follows banks within
        // one frame.
        Play("speed 60", "slide 0.4", "wait 0.1", "brake 1", "wait 0.1");
        Assert.Equal(total, Program.wheels.scoreTotal);
        Play("grip", "wait 0.02");
        Assert.True(Program.wheels.scoreTotal > total);
        Play("brake 0", "wait 1", "slide 0.4", "wait 0.1", "grip", "wait 0.1");
        Assert.NotEqual(0, Program.wheels.scoreCurrent);
    }
}
