// Stand-in for the Unity engine: time, screen, input, saved preferences, levels, logging and drawing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        static float scale = 1;

        /// <summary>
        /// Every frame lasts 0.02 s times timeScale in this stub; Unity measures each frame's real
        /// time.
        /// </summary>
        public static float deltaTime { get { return 0.02f * scale; } }
        public static float timeScale { get { return scale; } set { scale = value; } }
        public static float time { get { return (float)now; } }
    }

    public static class Screen
    {
        internal static int screenWidth = 1024;
        internal static int screenHeight = 768;

        public static int width { get { return screenWidth; } }
        public static int height { get { return screenHeight; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        internal Vector2 touchPosition;
        internal Vector2 touchDelta;
        internal TouchPhase touchPhase;

        public Vector2 position { get { return touchPosition; } }
        public Vector2 deltaPosition { get { return touchDelta; } }
        public TouchPhase phase { get { return touchPhase; } }
    }

    public static class Input
    {
        internal static Touch[] current = new Touch[0];
        internal static readonly HashSet<string> keysDown = new HashSet<string>();

        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }

        public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory in this stub; Unity writes PlayerPrefs to disk so they
        /// outlast the process.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        internal static int? levelToLoad;
        internal static bool quit;

        /// <summary>At the end of the frame every object goes and the host's builder for the level runs.</summary>
        public static void LoadLevel(int index) { levelToLoad = index; }

        /// <summary>
        /// The level is built at once in this stub; Unity loads it over later frames.
        /// </summary>
        public static void LoadLevelAdditiveAsync(string levelName) { Host.Build(levelName); }

        public static void Quit() { quit = true; }
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    public static class Graphics
    {
        internal static Rect lastRect;
        internal static Texture lastTexture;

        public static void DrawTexture(Rect screenRect, Texture texture, Material material)
        {
            lastRect = screenRect;
            lastTexture = texture;
        }
    }

    public enum EventType { Repaint }

    public class Event
    {
        public EventType type;

        public static Event current { get; } = new Event { type = EventType.Repaint };
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
