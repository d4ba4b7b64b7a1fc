// Engine stand-in: Unity's Application, Debug, Input, PlayerPrefs, enums and inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        /// <summary>
        /// IPhonePlayer is 1 in this stub, but it is 8 in Unity, so an int cast or a stored number
        /// for this platform does not match Unity's.
        /// </summary>
        IPhonePlayer = 1,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum KeyCode
    {
        Escape = 27
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    // The stand-in's values are plain settables: the host or a test sets them.
    public static class Application
    {
        private static string _persistentDataPath = Path.Combine(Path.GetTempPath(), "DiceRPG-persistent");

        public static bool isEditor { get; set; }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static string version { get; set; } = "1.0";
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaCarrierDataNetwork;

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
            set { _persistentDataPath = value; }
        }
    }

    public static class Debug
    {
        // Raised for every message: level ("Log", "Warning" or "Error") and message.
        public static event Action<string, string> Logged;

        // A release build.
        public static bool isDebugBuild { get; }

        public static void Log(object message) => Write("Log", message);
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
        public static void LogException(Exception exception) => Write("Error", exception);
        public static void LogFormat(string format, params object[] args) => Write("Log", string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => Write("Warning", string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => Write("Error", string.Format(format, args));

        private static void Write(string level, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(level == "Log" ? text : "[" + level + "] " + text);
            Logged?.Invoke(level, text);
        }
    }

    public static class Input
    {
        private static HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
        private static HashSet<KeyCode> _down = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; } = true;

        public static bool GetKeyDown(KeyCode key) => _down.Contains(key);

        // Stand-in helper: the key counts as pressed down during the next frame.
        public static void PressKey(KeyCode key) => _pressed.Add(key);

        internal static void BeginFrame()
        {
            _down = _pressed;
            _pressed = new HashSet<KeyCode>();
        }

        internal static void Clear()
        {
            _pressed.Clear();
            _down.Clear();
        }
    }

    // Kept in a JSON file under persistentDataPath.
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;
        private static string _loadedFrom;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, string> Values
        {
            get
            {
                string path = FilePath;
                if (_values == null || _loadedFrom != path)
                {
                    _values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                    _loadedFrom = path;
                }
                return _values;
            }
        }

        public static string GetString(string key) => Values.TryGetValue(key, out string value) ? value : "";

        public static void SetString(string key, string value) => Values[key] = value;

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;

        public static void Save()
        {
            if (_values != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_loadedFrom));
                File.WriteAllText(_loadedFrom, JsonSerializer.Serialize(_values));
            }
        }

        internal static void Forget()
        {
            _values = null;
        }
    }
}
