// Stand-in for the game engine's API (not the engine): Time, Input, Screen, SystemInfo, Application, Debug, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => EngineHost.keysDown.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// Both sizes are fixed here; Unity reports the current screen or window size in pixels.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class SystemInfo
    {
        public static int systemMemorySize => EngineHost.SystemMemorySize;

        /// <summary>
        /// Unity's identifier is platform-specific; this one is the lowercase hex MD5 of the
        /// machine name, the same on every run on one machine.
        /// </summary>
        public static string deviceUniqueIdentifier =>
            Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    public static class Application
    {
        public static bool isPlaying { get; internal set; }

        /// <summary>
        /// Only printed; Unity opens the URL in the default browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            // Unity closes the player here; this stub only sets a flag.
            EngineHost.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    // Kept in memory; when PLAYER_PREFS names a file, read from it on first use and written on every change.
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static Store Prefs
        {
            get
            {
                if (store != null) return store;
                string path = Environment.GetEnvironmentVariable("PLAYER_PREFS");
                store = !string.IsNullOrEmpty(path) && File.Exists(path)
                    ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path))
                    : new Store();
                return store;
            }
        }

        internal static void Forget() => store = null;

        // A key holds one type of value.
        static void Put<T>(Dictionary<string, T> into, string key, T value)
        {
            Remove(key);
            into[key] = value;
            Save();
        }

        static void Remove(string key)
        {
            Prefs.ints.Remove(key);
            Prefs.floats.Remove(key);
            Prefs.strings.Remove(key);
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Prefs.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.strings.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value) => Put(Prefs.ints, key, value);
        public static void SetFloat(string key, float value) => Put(Prefs.floats, key, value);
        public static void SetString(string key, string value) => Put(Prefs.strings, key, value);

        public static bool HasKey(string key) => Prefs.ints.ContainsKey(key) || Prefs.floats.ContainsKey(key) || Prefs.strings.ContainsKey(key);

        public static void Save()
        {
            string path = Environment.GetEnvironmentVariable("PLAYER_PREFS");
            if (!string.IsNullOrEmpty(path)) File.WriteAllText(path, JsonSerializer.Serialize(Prefs));
        }
    }
}
