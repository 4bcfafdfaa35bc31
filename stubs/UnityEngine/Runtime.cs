// Stand-in for the game engine (Unity 4 API): application, time, input, screen, saved prefs,
// log and resources. Not the engine itself: only the members the game, the host and the other
// stand-ins call; members marked "host" are the stand-in's own, for the host and the tests.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel;
        public static string loadedLevelName = string.Empty;

        /// <summary>Loads the scene of that build index at the end of the frame.</summary>
        public static void LoadLevel(int index)
        {
            Engine.RequestLoad(index, null);
        }

        /// <summary>Loads the scene of that name at the end of the frame; an unknown name loads nothing.</summary>
        public static void LoadLevel(string name)
        {
            int index;
            if (Engine.TryFindScene(name, out index))
                Engine.RequestLoad(index, name);
            else
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
        }

        public static void Quit()
        {
            Engine.quitRequested = true;
        }
    }

    public static class Time
    {
        static float scale = 1f;

        public static float deltaTime { get; private set; }
        /// <summary>The frame step without timeScale, for the UI kit's tweens.</summary>
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get { return (float)preciseTime; } }
        public static int frameCount { get; private set; }
        public static float timeScale { get { return scale; } set { scale = value; } }
        internal static double preciseTime;

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            deltaTime = step * scale;
            preciseTime += deltaTime;
        }

        internal static void Reset()
        {
            scale = 1f;
            deltaTime = unscaledDeltaTime = 0f;
            preciseTime = 0;
            frameCount = 0;
        }
    }

    public enum KeyCode
    {
        None, A, D, S, W, Escape, Space, Return, UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        /// <summary>Host: the key goes down and up within the next frame.</summary>
        public static void Press(KeyCode key) { pressed.Add(key); }

        public static bool GetKey(KeyCode key) { return pressed.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return pressed.Contains(key); }

        internal static void EndFrame() { pressed.Clear(); }
        internal static void Reset() { pressed.Clear(); }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    /// <summary>Saved values, kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }
    }

    public static class Debug
    {
        /// <summary>Host: where the log is printed.</summary>
        public static TextWriter output = Console.Out;
        /// <summary>Host: every line logged since the last reset.</summary>
        public static readonly List<string> lines = new List<string>();
        /// <summary>Host: how many errors were logged since the last reset.</summary>
        public static int errorCount;

        public static void Log(object message) { Write(Text(message)); }
        public static void LogWarning(object message) { Write("Warning: " + Text(message)); }

        public static void LogError(object message)
        {
            errorCount++;
            Write("Error: " + Text(message));
        }

        public static void LogException(Exception e) { LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        static void Write(string line)
        {
            lines.Add(line);
            output.WriteLine(line);
        }

        internal static void Reset()
        {
            lines.Clear();
            errorCount = 0;
        }
    }

    public static class Resources
    {
        /// <summary>The game ships no art: each resource is a blank placeholder clip named after its path.</summary>
        public static Object Load(string path) { return new AudioClip(path); }
    }
}
