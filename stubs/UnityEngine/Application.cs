// Part of the plain stand-in for the Unity engine (which can't be had here): the application, time,
// screen, log, saved preferences, resources and device facts. Settings come from the environment:
// PLATFORM (a RuntimePlatform name), PLAYER_PREFS (the preferences file), DEVICE_ID, LANGUAGE,
// SCREEN_WIDTH and SCREEN_HEIGHT (default 960 by 640), IOS_GENERATION.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.Hosting;

namespace UnityEngine
{
    /// <summary>
    /// Replaces Unity's engine-backed statics with plain values: level loads, quitting and resource
    /// lookups go to the Host class, and time advances by a fixed step per frame. The screen size
    /// is set at start and changed by SetResolution. Debug writes to the console and then passes
    /// each message to the one registered log callback. PlayerPrefs keeps a dictionary that is
    /// loaded lazily from a text file and written back on Save.
    /// </summary>
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback logCallback;

        private static RuntimePlatform? platformValue;

        private static string platformSetting;

        public static RuntimePlatform platform
        {
            get
            {
                // A changed setting is read afresh (a test that boots the game in its own process sets it first).
                var setting = Environment.GetEnvironmentVariable("PLATFORM");
                if (!platformValue.HasValue || setting != platformSetting)
                {
                    platformSetting = setting;
                    platformValue = string.IsNullOrEmpty(setting) ? RuntimePlatform.WindowsPlayer : (RuntimePlatform) Enum.Parse(typeof (RuntimePlatform), setting, true);
                }
                return platformValue.Value;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                var setting = Environment.GetEnvironmentVariable("LANGUAGE");
                SystemLanguage language;
                return !string.IsNullOrEmpty(setting) && Enum.TryParse(setting, true, out language) ? language : SystemLanguage.English;
            }
        }

        public static bool isEditor
        {
            // Fixed at false, whereas Unity reports true when running inside the Editor.
            get { return false; }
        }

        public static bool runInBackground { get; set; }

        public static int targetFrameRate { get; set; }

        public static ThreadPriority backgroundLoadingPriority { get; set; }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var operation = new AsyncOperation();
            Host.RequestSceneLoad(levelName, operation);
            return operation;
        }

        public static void LoadLevel(string levelName)
        {
            Host.RequestSceneLoad(levelName, null);
        }

        /// <summary>Opens nothing: the address is written to the log.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        /// <summary>Ends the program once the current frame is over; the preferences are saved.</summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Host.QuitRequested = true;
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            logCallback = handler;
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step of one thirtieth of a second: deltaTime never varies and time is frameCount
        /// times it, so 90 frames give 3 seconds, whereas Unity measures real elapsed time.
        /// </summary>
        private const float FrameTime = 1f / 30f;

        private static int frames;

        public static float deltaTime
        {
            get { return FrameTime; }
        }

        public static float smoothDeltaTime
        {
            get { return FrameTime; }
        }

        public static float time
        {
            get { return frames * FrameTime; }
        }

        public static int frameCount
        {
            get { return frames; }
        }

        internal static void BeginFrame()
        {
            frames++;
        }
    }

    public static class Screen
    {
        private static int widthValue = Setting("SCREEN_WIDTH", 960);

        private static int heightValue = Setting("SCREEN_HEIGHT", 640);

        private static int Setting(string name, int fallback)
        {
            int value;
            return int.TryParse(Environment.GetEnvironmentVariable(name), out value) ? value : fallback;
        }

        public static int width
        {
            get { return widthValue; }
        }

        public static int height
        {
            get { return heightValue; }
        }

        public static bool lockCursor { get; set; }

        public static bool showCursor { get; set; }

        public static ScreenOrientation orientation { get; set; }

        public static int sleepTimeout { get; set; }

        /// <summary>
        /// The fullscreen flag is ignored and the new size is seen at once, whereas Unity applies a
        /// resolution change when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            widthValue = width;
            heightValue = height;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception);
            Notify(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty, LogType.Exception);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }

        private static void Write(object message, LogType type)
        {
            var text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Notify(text, string.Empty, type);
        }

        private static void Notify(string text, string stackTrace, LogType type)
        {
            var callback = Application.logCallback;
            if (callback != null)
            {
                try
                {
                    callback(text, stackTrace, type);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception in the log callback: " + e);
                }
            }
        }
    }

    /// <summary>Keeps its keys in the file that the PLAYER_PREFS setting names, written on Save and at quit.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private static string valuesPath;

        internal static string FilePath
        {
            get
            {
                var setting = Environment.GetEnvironmentVariable("PLAYER_PREFS");
                return string.IsNullOrEmpty(setting) ? "PlayerPrefs.txt" : setting;
            }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                // A new file named by the setting is read afresh.
                if (values == null || valuesPath != FilePath)
                {
                    valuesPath = FilePath;
                    values = Read(valuesPath);
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int) value : defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is float ? (float) value : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string ? (string) value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? string.Empty;
        }

        public static void Save()
        {
            if (values == null)
            {
                return;
            }
            var text = new StringBuilder();
            foreach (var pair in values)
            {
                string kind = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                string value = pair.Value is float ? ((float) pair.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                text.Append(Escape(pair.Key)).Append('\t').Append(kind).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(valuesPath, text.ToString());
        }

        /// <summary>
        /// Unity keeps preferences in platform storage, but here they are in a text file with one
        /// line per key holding the key, the kind and the value, separated by tabs and escaped;
        /// lines without three fields are skipped.
        /// </summary>
        private static Dictionary<string, object> Read(string path)
        {
            var read = new Dictionary<string, object>();
            if (!File.Exists(path))
            {
                return read;
            }
            foreach (var line in File.ReadAllText(path).Split('\n'))
            {
                var parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                var value = Unescape(parts[2]);
                read[Unescape(parts[0])] = parts[1] == "int" ? int.Parse(value, CultureInfo.InvariantCulture) : parts[1] == "float" ? (object) float.Parse(value, CultureInfo.InvariantCulture) : value;
            }
            return read;
        }

        private static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string text)
        {
            var result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    char next = text[++i];
                    result.Append(next == 't' ? '\t' : next == 'n' ? '\n' : next == 'r' ? '\r' : next);
                }
                else
                {
                    result.Append(text[i]);
                }
            }
            return result.ToString();
        }
    }

    /// <summary>
    /// Returns what the start program registered for a path, else a blank placeholder of the asked
    /// type (or, without a type, of the kind its folder names), named after the path.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// A path with nothing registered still yields a placeholder, whereas Unity returns null
        /// when no asset exists there.
        /// </summary>
        public static Object Load(string path)
        {
            var registered = Host.LoadResource(path);
            return registered ?? Placeholder(path, GuessType(path));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var registered = Host.LoadResource(path);
            if (registered != null && systemTypeInstance.IsInstanceOfType(registered))
            {
                return registered;
            }
            return Placeholder(path, systemTypeInstance);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Unloads nothing and returns an operation that is already done, where Unity's unloads
            // in the background.
            return new AsyncOperation {isDone = true};
        }

        private static Type GuessType(string path)
        {
            var lower = path.ToLowerInvariant();
            if (lower.Contains("prefab"))
            {
                return typeof (GameObject);
            }
            if (lower.Contains("font"))
            {
                return typeof (Font);
            }
            if (lower.Contains("sound") || lower.Contains("audio") || lower.Contains("music"))
            {
                return typeof (AudioClip);
            }
            if (lower.Contains("material"))
            {
                return typeof (Material);
            }
            return typeof (Texture2D);
        }

        /// <summary>The size of a blank placeholder texture, so that what the game lays out by its art's size can be seen and clicked.</summary>
        private const int PlaceholderWidth = 128;

        private const int PlaceholderHeight = 64;

        private static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        private static Object Placeholder(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            Object made;
            if (placeholders.TryGetValue(key, out made) && made != null)
            {
                return made;
            }
            if (type == typeof (GameObject))
            {
                made = Host.CreatePrefab(path.Split('/').Last());
            }
            else if (type == typeof (Texture) || type == typeof (Texture2D))
            {
                made = new Texture2D(PlaceholderWidth, PlaceholderHeight);
            }
            else
            {
                made = (Object) Activator.CreateInstance(type, true);
            }
            made.name = path;
            placeholders[key] = made;
            return made;
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                var setting = Environment.GetEnvironmentVariable("DEVICE_ID");
                return string.IsNullOrEmpty(setting) ? "device-" + Environment.MachineName.ToLowerInvariant() : setting;
            }
        }
    }

    /// <summary>The iOS device: its generation comes from the IOS_GENERATION setting (an iPhoneGeneration name; default iPad2Gen).</summary>
    public static class iPhone
    {
        public static iPhoneGeneration generation
        {
            get
            {
                var setting = Environment.GetEnvironmentVariable("IOS_GENERATION");
                iPhoneGeneration value;
                return !string.IsNullOrEmpty(setting) && Enum.TryParse(setting, true, out value) ? value : iPhoneGeneration.iPad2Gen;
            }
        }
    }

    public enum iPhoneGeneration
    {
        Unknown = 0,
        iPhone = 1,
        iPhone3G = 2,
        iPhone3GS = 3,
        iPodTouch1Gen = 4,
        iPodTouch2Gen = 5,
        iPodTouch3Gen = 6,
        iPad1Gen = 7,
        iPhone4 = 8,
        iPodTouch4Gen = 9,
        iPad2Gen = 10,
        iPhone4S = 11,
        iPad3Gen = 12
    }

    public static class iPhoneSettings
    {
        public static iPhoneNetworkReachability internetReachability
        {
            // Fixed at Wi-Fi, whereas Unity reports the device's actual network state.
            get { return iPhoneNetworkReachability.ReachableViaWiFiNetwork; }
        }
    }

    public static class iPhoneUtils
    {
        public static void Vibrate()
        {
        }

        public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode)
        {
            // Only logs the path, where Unity plays the movie full screen.
            Debug.Log("iPhoneUtils.PlayMovie: " + path);
        }
    }

    public enum iPhoneMovieControlMode
    {
        Full = 0,
        Minimal = 1,
        CancelOnInput = 2,
        Hidden = 3
    }

    public enum iPhoneNetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaWiFiNetwork = 2
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        PS3 = 9,
        XBOX360 = 10,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
    }

    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
        Landscape = 3
    }
}
