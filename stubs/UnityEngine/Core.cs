// Stand-in for the Unity engine (UnityEngine): Time, Debug, Application, Screen, Random, Resources, yield instructions and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        static readonly HashSet<string> shown = new HashSet<string>();

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        // The same exception (text and stack) is written once, not every frame.
        public static void LogException(Exception exception)
        {
            string text = exception.ToString();
            // Unity logs each call, repeats included.
            if (shown.Add(text))
                Console.WriteLine("Exception: " + text);
        }

        /// <summary>
        /// Draws nothing; Unity draws it in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor = 7
    }

    public static class Application
    {
        // An editor-like host, so the code's editor branches run.
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.WindowsEditor; }
        }

        public static string persistentDataPath
        {
            get
            {
                // Unity picks a per-user platform folder; here GAME_DATA_DIR, else save under the
                // working directory, created on each read.
                string path = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class Screen
    {
        public static int width
        {
            // Fixed portrait size here; Unity reports the actual screen or window size.
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        // max excluded.
        public static int Range(int min, int max)
        {
            return min < max ? rng.Next(min, max) : min > max ? rng.Next(max + 1, min + 1) : min;
        }

        public static float Range(float min, float max)
        {
            // Never returns max, as NextDouble stays below 1; Unity's float Range includes max.
            return min + (float)rng.NextDouble() * (max - min);
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> blanks = new Dictionary<string, Object>();

        // Host: a GameObject becomes a prefab asset (outside the scene; Instantiate copies it).
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject go && !go.isAsset)
            {
                go.isAsset = true;
                go.PropagateActive();
            }
        }

        // A missing Sprite or Texture2D is a blank placeholder named after the path; anything else is null.
        public static T Load<T>(string path) where T : Object
        {
            Type type = typeof(T);
            if (assets.TryGetValue(path, out Object a) && !a.destroyed && a is T t)
                return t;
            // Unity returns null here too for a missing Sprite or Texture2D.
            if (type != typeof(Sprite) && type != typeof(Texture2D))
                return null;
            string key = type.Name + ":" + path;
            if (!blanks.TryGetValue(key, out Object blank))
            {
                Texture2D tex = new Texture2D(1, 1) { name = path };
                blank = type == typeof(Texture2D) ? tex : Sprite.Create(tex, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
                blanks[key] = blank;
            }
            return (T)blank;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForFixedUpdate
    {
    }

    // Driven by SceneManager.LoadSceneAsync; a coroutine yielding it waits until isDone.
    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal double until;
        internal bool done;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// Text dropped; Unity shows it as an Inspector header.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }
}
