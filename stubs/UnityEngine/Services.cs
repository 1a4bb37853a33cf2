// Stand-in for Unity's static services (UnityEngine: Random, Debug, PlayerPrefs, JsonUtility, Application, Input, GUI, Screen, LayerMask, Analytics): only what the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        /// <summary>
        /// The same seed repeats this stub's System.Random sequence, not the numbers Unity would
        /// give for that seed.
        /// </summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }

        // Upper bound excluded.
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive <= minInclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);

        // Both bounds included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            const int steps = 1 << 24;
            float t = rng.Next(0, steps + 1) / (float)steps;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }
    }

    public static class Debug
    {
        static void Write(string level, object message)
        {
            // Output appears only when the UNITY_STANDIN_LOG environment variable is set, while
            // Unity logs every call.
            if (Environment.GetEnvironmentVariable("UNITY_STANDIN_LOG") == null) return;
            Console.WriteLine(level + (message == null ? "Null" : message.ToString()));
        }

        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        /// <summary>
        /// Draws nothing, unlike Unity, which shows the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values go to this JSON file beside the program, not to the platform store Unity uses.
        /// </summary>
        static string filePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static bool loaded;
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        // On disk the values are kept by type, so a key's type survives a reload.
        class Stored
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        public static string FilePath
        {
            get => filePath;
            set { filePath = value; loaded = false; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (loaded) return values;
                loaded = true;
                values.Clear();
                Stored s = null;
                try
                {
                    if (File.Exists(filePath)) s = JsonConvert.DeserializeObject<Stored>(File.ReadAllText(filePath));
                }
                catch (Exception) { s = null; }
                if (s != null)
                {
                    if (s.ints != null) foreach (var kv in s.ints) values[kv.Key] = kv.Value;
                    if (s.floats != null) foreach (var kv in s.floats) values[kv.Key] = kv.Value;
                    if (s.strings != null) foreach (var kv in s.strings) values[kv.Key] = kv.Value;
                }
                return values;
            }
        }

        static T Get<T>(string key, T defaultValue) =>
            Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public static int GetInt(string key) => Get(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static float GetFloat(string key) => Get(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static string GetString(string key) => Get(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            var s = new Stored();
            foreach (var kv in Values)
            {
                if (kv.Value is int i) s.ints[kv.Key] = i;
                else if (kv.Value is float f) s.floats[kv.Key] = f;
                else s.strings[kv.Key] = (string)kv.Value;
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(filePath, JsonConvert.SerializeObject(s, Formatting.Indented));
        }
    }

    public static class JsonUtility
    {
        // Like Unity: public fields and [SerializeField] private fields, never properties.
        class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                var members = new List<MemberInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    var fields = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly
                                    && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)));
                    members.InsertRange(0, fields);
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };

        public static string ToJson(object obj) => obj == null ? "" : JsonConvert.SerializeObject(obj, settings);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json ?? "", settings);
    }

    public static class Application
    {
        public static List<string> levelNames = new List<string>();
        public static List<string> loadRequests = new List<string>();
        public static bool quitRequested;
        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get; private set; } = "";

        /// <summary>
        /// Only records the request and sets loadedLevel at once; no scene is loaded, unlike Unity.
        /// </summary>
        public static void LoadLevel(int index)
        {
            string name = index >= 0 && index < levelNames.Count ? levelNames[index] : null;
            loadRequests.Add(name ?? index.ToString());
            loadedLevel = index;
            loadedLevelName = name ?? "";
        }

        // A name missing from levelNames is still recorded and loaded, with index -1.
        public static void LoadLevel(string name)
        {
            loadRequests.Add(name);
            loadedLevel = levelNames.IndexOf(name);
            loadedLevelName = name ?? "";
        }

        /// <summary>
        /// Sets a flag instead of closing the application.
        /// </summary>
        public static void Quit() { quitRequested = true; }

        public static void ResetForHost()
        {
            levelNames.Clear();
            loadRequests.Clear();
            quitRequested = false;
            loadedLevel = 0;
            loadedLevelName = "";
        }
    }

    public static class Input
    {
        internal static HashSet<string> heldKeys = new HashSet<string>();

        public static void HoldKey(string name) { heldKeys.Add(name); }
        public static void ReleaseKey(string name) { heldKeys.Remove(name); }
        /// <summary>
        /// An unknown key name gives false here, unlike Unity, which throws.
        /// </summary>
        public static bool GetKey(string name) => heldKeys.Contains(name);
    }

    public static class GUI
    {
        static readonly HashSet<string> pressed = new HashSet<string>();

        public static void Press(string label) { pressed.Add(label); }
        /// <summary>
        /// Draws nothing and returns true once for each earlier Press of the same label.
        /// </summary>
        public static bool Button(Rect position, string text) => pressed.Remove(text);
        public static void ResetForHost() { pressed.Clear(); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed defaults that can be set here, unlike Unity's read-only screen size.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public struct LayerMask
    {
        /// <summary>
        /// This is a fixed table, not the project's layer settings that Unity reads.
        /// </summary>
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "Player", 8 }, { "Enemy", 13 }, { "EnemyBones", 15 }, { "Weapon", 16 },
        };

        public static int NameToLayer(string layerName) =>
            layerName != null && layers.TryGetValue(layerName, out int layer) ? layer : -1;
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        public static List<KeyValuePair<string, IDictionary<string, object>>> recorded =
            new List<KeyValuePair<string, IDictionary<string, object>>>();

        // Records a copy, so later changes by the caller do not alter what was sent.
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            IDictionary<string, object> copy = eventData == null ? null : new Dictionary<string, object>(eventData);
            recorded.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, copy));
            // Sends nothing and always reports Ok.
            return AnalyticsResult.Ok;
        }
    }
}
