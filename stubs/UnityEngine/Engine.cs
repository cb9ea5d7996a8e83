// Stand-in for the Unity engine's static services (time, screen, application, resources) and its
// player loop, written from the project's calls (Unity can't run here). Player.Step is the one
// surface Unity doesn't have: the host calls it to run frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Application
    {
        public static bool isPlaying { get; set; } = true;

        // There are no scene files: loading a level only destroys what was not kept.
        public static void LoadLevel(string name)
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go && go.transform.parent == null && !go.kept) Object.Destroy(go);
            }
        }
    }

    public static class Resources
    {
        // A file Resources/<path>.* beside the program gives a new object holding the type.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
            return files.Length == 0 ? null : new GameObject(Path.GetFileNameWithoutExtension(files[0])).AddComponent(systemTypeInstance);
        }
    }

    public static class Debug
    {
        // Draws nothing: there is no renderer.
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public enum KeyCode { A, Q, S, Z, Space, UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public static class Player
    {
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> asleep = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        internal static void Added(MonoBehaviour b) { behaviours.Add(b); asleep.Add(b); }

        // Each frame: Awake for behaviours added since the last step, Start for those not yet
        // started, then FixedUpdate and Update, in the order the behaviours were added.
        public static void Step(int frames)
        {
            for (int frame = 0; frame < frames; frame++)
            {
                Time.time += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                behaviours.RemoveAll(b => !b);
                asleep.RemoveAll(b => !b);
                foreach (MonoBehaviour b in asleep.ToArray())
                {
                    if (b && b.gameObject.activeInHierarchy) { asleep.Remove(b); Send(b, "Awake"); }
                }
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (Live(b) && !asleep.Contains(b) && started.Add(b)) Send(b, "Start");
                }
                foreach (MonoBehaviour b in behaviours.ToArray()) if (Live(b)) Send(b, "FixedUpdate");
                foreach (MonoBehaviour b in behaviours.ToArray()) if (Live(b)) Send(b, "Update");
            }
        }

        static bool Live(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        static void Send(MonoBehaviour b, string message)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null) method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
