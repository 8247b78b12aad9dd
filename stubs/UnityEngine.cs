// Stand-in for the Unity engine, which can't be had here: only the members that src/ calls, and a
// frame loop (SceneManager.Frame) that a host drives. No physics, rendering, input devices or assets.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf = true;
        List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                SceneManager.behaviours.Add(behaviour);
            }
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        // Calls the method on each component that has it, as the engine delivers collisions and triggers.
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components)
            {
                SceneManager.Call(component, methodName, value);
            }
        }
    }

    public class Component
    {
        public GameObject gameObject;
    }

    public class Collider : Component { }

    public class Collision { }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            SceneManager.invokes.Add(new SceneManager.Pending { target = this, method = methodName, due = SceneManager.now + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            SceneManager.invokes.RemoveAll(p => p.target == this && p.method == methodName);
        }
    }

    public static class Time
    {
        public static float time;
    }

    public static class Input
    {
        // Set by the host: index 0 is the left button.
        public static bool[] mouseButtons = new bool[3];

        public static bool GetMouseButton(int button)
        {
            return mouseButtons[button];
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal class Pending
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float rate;
        }

        // The host registers each scene's builder under the name that LoadScene takes.
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string current;
        static string next;
        internal static double now;
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Pending> invokes = new List<Pending>();

        public static void LoadScene(string sceneName)
        {
            next = sceneName;
        }

        // Plays one frame: Start once then Update on each behaviour, the due invokes, then a pending load.
        public static void Frame(float length)
        {
            now += length;
            Time.time = (float)now;
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", null);
                }
                Call(behaviour, "Update", null);
            }
            // The margin keeps float delays from missing the frame they fall on.
            foreach (Pending pending in invokes.ToArray())
            {
                if (pending.due <= now + 1e-4)
                {
                    Call(pending.target, pending.method, null);
                    pending.due += pending.rate;
                    if (pending.rate <= 0f)
                    {
                        invokes.Remove(pending);
                    }
                }
            }
            if (next != null)
            {
                behaviours.Clear();
                invokes.Clear();
                current = next;
                next = null;
                scenes[current]();
            }
        }

        // Finds the method by name, private ones too; an object that lacks it is skipped.
        internal static void Call(object target, string methodName, object value)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }
}
