// Stand-in for Unity's static services: Time (real time), Debug (standard error), Application,
// Screen and Input (fixed stand-in values), PlayerPrefs (a JSON file under persistentDataPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        static float last;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup => Engine.Now;
        internal static void Advance(float now)
        {
            deltaTime = frameCount == 0 ? 0 : now - last;
            last = now; time = now; frameCount++;
        }
    }

    public static class Debug
    {
        /// <summary>The Player turns this off to keep the screen it prints readable.</summary>
        public static bool logEnabled = true;
        static void Write(string level, object message)
        {
            if (logEnabled) Console.Error.WriteLine(level + message);
        }
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("warning: ", message);
        public static void LogError(object message) => Write("error: ", message);
        /// <summary>
        /// Unwraps TargetInvocationException to its innermost cause and records it in Exceptions,
        /// which Unity's LogException does not do.
        /// </summary>
        public static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Exceptions.Add(e);
            Write("exception: ", e);
        }
        /// <summary>Exceptions the game's scripts threw (the tests check that none did).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer }
    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = Hugarian }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string dataFolder;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static string identifier => "com.game.store";
        /// <summary>Settable by the Player and the tests; PlayerPrefs live here.</summary>
        public static string persistentDataPath
        {
            get => dataFolder ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-store");
            set { dataFolder = value; PlayerPrefs.Reload(); }
        }
        /// <summary>Opened addresses, most recent last (the device's browser is not here).</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        public static void OpenURL(string url) { OpenedUrls.Add(url); Console.Out.WriteLine("[browser] " + url); }
        public static bool QuitRequested { get; private set; }
        /// <summary>
        /// Only sets QuitRequested and the run goes on, whereas Unity's Quit ends the player.
        /// </summary>
        public static void Quit() { QuitRequested = true; }
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static float dpi => 420;
    }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

    public enum KeyCode { None, Escape = 27, Space = 32, Return = 13, Mouse0 = 323 }
    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool GetKeyDown(KeyCode key) => false;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values != null) return values;
                values = File.Exists(FilePath)
                    ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, JsonElement>();
                return values;
            }
        }
        internal static void Reload() => values = null;

        /// <summary>
        /// Each Set writes the whole file straight away, whereas Unity holds changes in memory
        /// until Save is called or the application quits.
        /// </summary>
        static void Put(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }
        public static void SetString(string key, string value) => Put(key, value ?? "");
        public static void SetInt(string key, int value) => Put(key, value);
        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : defaultValue;
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }
}
