// Stand-in for the Unity engine's runtime services, which can't be had here: Time, Input, Screen,
// SystemInfo, Application, Debug, PlayerPrefs, WaitForSeconds and TooltipAttribute, written from
// what src/ calls, for a phone with no gyroscope.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// 0 stops FixedUpdate, WaitForSeconds and InvokeRepeating; Update still runs.
        /// </summary>
        public static float timeScale = 1f;

        /// <summary>
        /// The frame's time scaled by timeScale; the fixed step inside FixedUpdate.
        /// </summary>
        public static float deltaTime { get; internal set; }

        /// <summary>
        /// The frame's time, whatever timeScale is.
        /// </summary>
        public static float unscaledDeltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        /// <summary>
        /// True during the one frame the key was pressed in.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysDown.Contains(key);
        }
    }

    /// <summary>
    /// A phone screen of 1080 by 1920 pixels; a test may set another width.
    /// </summary>
    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
    }

    public static class SystemInfo
    {
        // No device here; a test may set it.
        public static bool supportsGyroscope { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL: " + url);
        }

        /// <summary>
        /// The host ends after the frame.
        /// </summary>
        public static void Quit()
        {
            Engine.quitting = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Kept in a small file in the working folder, so that the next start reads what this one saved.
    /// </summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        static Dictionary<string, int> Read()
        {
            return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Read().TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}

// Named by the scripts' using directives; nothing is called in them.
namespace UnityEngine.AI
{
}

namespace UnityEngine.SceneManagement
{
}
