// Stand-in of the Unity engine, not the engine: only the members that the project's code calls. What the
// engine sets (Time.deltaTime, Application.loadedLevelName) are plain fields for the caller to set.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        // Calls the script's method of that name, private ones too, as the engine sends Awake, Start and Update.
        public void SendMessage(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
    }

    public class GameObject { public bool active; }
    public static class Time { public static float timeScale = 1, deltaTime; }
    public static class Screen { public static int sleepTimeout; }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Application { public static string loadedLevelName; }
    public static class AudioListener { public static bool pause; }
    public static class Debug { public static void LogError(object message) => Console.Error.WriteLine(message); }

    // Kept in memory for the life of the process.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        public static string GetString(string key, string defaultValue) => strings.GetValueOrDefault(key, defaultValue);
        public static void SetString(string key, string value) => strings[key] = value;
    }
}

namespace UnityEngine.UI
{
    public class Text { public string text; }
}
