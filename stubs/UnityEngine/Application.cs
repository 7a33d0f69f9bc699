// Stand-in for the Unity engine (UnityEngine): Application, Debug, Time, Input, Screen, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
    /// <summary>Application settings and paths of this machine.</summary>
    public static class Application {
        private static string _persistentDataPath;

        /// <summary>
        /// The folder for saved data: set by SetPersistentDataPath, else the GAME_DATA_PATH environment
        /// variable, else LocalApplicationData/IdleGame. Created when asked for.
        /// </summary>
        public static string persistentDataPath {
            get {
                string path = _persistentDataPath;
                if (string.IsNullOrEmpty(path)) {
                    path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                }
                if (string.IsNullOrEmpty(path)) {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "IdleGame");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>Sets the saved-data folder (tests use a temp folder); null goes back to the default.</summary>
        public static void SetPersistentDataPath(string path) {
            _persistentDataPath = path;
            PlayerPrefs.ClearCache();
        }

        public static string version {
            get { return "1.0.0"; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static bool isFocused { get; internal set; } = true;

        /// <summary>Logs the URL instead of opening it.</summary>
        public static void OpenURL(string url) {
            Debug.Log("OpenURL " + url);
        }
    }

    /// <summary>Logs to standard output, one line a message.</summary>
    public static class Debug {
        private static readonly object gate = new object();

        private static void Write(string line) {
            lock (gate) {
                Console.Out.WriteLine(line);
                Console.Out.Flush();
            }
        }

        public static void Log(object message) {
            Write(message == null ? "Null" : message.ToString());
        }

        public static void LogFormat(string format, params object[] args) {
            Write(string.Format(format, args));
        }

        public static void LogWarning(object message) {
            Write("Warning: " + message);
        }

        public static void LogError(object message) {
            Write("Error: " + message);
        }

        public static void LogException(Exception exception) {
            Write("Error: " + exception);
        }
    }

    /// <summary>Frame time, set by EngineLoop.Step.</summary>
    public static class Time {
        private static readonly Stopwatch clock = Stopwatch.StartNew();

        /// <summary>Seconds of game time of this frame (unscaledDeltaTime * timeScale).</summary>
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        /// <summary>The largest deltaTime a real-time paced frame gets.</summary>
        public static float maximumDeltaTime { get; set; } = 1f / 3f;

        /// <summary>Real seconds since the start.</summary>
        public static float realtimeSinceStartup {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }

        internal static void BeginFrame(float dt) {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
        }
    }

    /// <summary>Input as the console host gives it: no touches.</summary>
    public static class Input {
        public static bool multiTouchEnabled { get; set; } = true;
    }

    /// <summary>The screen: a 750 x 1334 phone.</summary>
    public static class Screen {
        public static int width {
            get { return 750; }
        }

        public static int height {
            get { return 1334; }
        }
    }

    /// <summary>Small saved settings, kept as JSON in persistentDataPath/playerprefs.json.</summary>
    public static class PlayerPrefs {
        private static Dictionary<string, JsonElement> cache;

        private static string FilePath {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
        }

        private static Dictionary<string, JsonElement> Data {
            get {
                if (cache == null) {
                    cache = new Dictionary<string, JsonElement>();
                    string path = FilePath;
                    if (File.Exists(path)) {
                        try {
                            cache = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                                ?? new Dictionary<string, JsonElement>();
                        } catch (JsonException e) {
                            Debug.LogError("PlayerPrefs: unreadable " + path + ": " + e.Message);
                        }
                    }
                }
                return cache;
            }
        }

        internal static void ClearCache() {
            cache = null;
        }

        private static void Set(string key, object value) {
            Data[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }

        public static void SetInt(string key, int value) {
            Set(key, value);
        }

        public static void SetString(string key, string value) {
            Set(key, value ?? "");
        }

        public static int GetInt(string key, int defaultValue = 0) {
            if (Data.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v)) {
                return v;
            }
            return defaultValue;
        }

        public static string GetString(string key, string defaultValue = "") {
            if (Data.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String) {
                return e.GetString();
            }
            return defaultValue;
        }

        /// <summary>Writes the settings to disk (every change is written at once too).</summary>
        public static void Save() {
            string path = FilePath;
            string tmp = path + ".tmp";
            File.WriteAllText(tmp, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }));
            File.Move(tmp, path, true);
        }
    }
}
