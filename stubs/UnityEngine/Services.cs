// Stand-in for the engine's services (UnityEngine): PlayerPrefs, JsonUtility, Social (game services and sign-in), WWW (no network here), audio.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>In memory; loaded from and saved to a file when the host names one.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static void UseFile(string path)
        {
            file = path;
            values = new Dictionary<string, object>();
            if (!File.Exists(path)) return;
            foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(path)).RootElement.EnumerateObject())
            {
                JsonElement v = p.Value[1];
                values[p.Name] = p.Value[0].GetString() switch
                {
                    "int" => v.GetInt32(),
                    "float" => v.GetSingle(),
                    _ => (object)v.GetString(),
                };
            }
        }

        public static void Save()
        {
            // Nothing persists unless Save is called after UseFile. Unity also writes prefs on
            // quit and always has a store.
            if (file == null) return;
            var data = values.ToDictionary(kv => kv.Key, kv => new object[] { kv.Value is int ? "int" : kv.Value is float ? "float" : "string", kv.Value });
            File.WriteAllText(file, JsonSerializer.Serialize(data));
        }

        internal static void Reset()
        {
            values = new Dictionary<string, object>();
            file = null;
        }

        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    /// <summary>On System.Text.Json, with public fields.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Public properties are serialized too, and no Serializable attribute is needed. Unity's
        /// JsonUtility skips properties.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint = false) =>
            JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true, WriteIndented = prettyPrint });

        public static T FromJson<T>(string json) =>
            JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    /// <summary>Game services and sign-in: sign-in succeeds; reports are kept; the screens print them.</summary>
    public static class Social
    {
        public class LocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        public static LocalUser localUser { get; private set; } = new LocalUser();
        public static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            callback(true);
        }

        public static void ShowAchievementsUI() =>
            Console.WriteLine("[achievements] " + string.Join(", ", achievements.Select(a => $"{a.Key} {a.Value}%")));

        public static void ShowLeaderboardUI() =>
            Console.WriteLine("[leaderboard] " + string.Join(", ", scores.Select(s => $"{s.Key} {s.Value}")));

        internal static void Reset()
        {
            localUser = new LocalUser();
            achievements.Clear();
            scores.Clear();
        }
    }

    public class WWWForm
    {
        readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        public void AddField(string fieldName, string value) { fields[fieldName] = value; }
    }

    /// <summary>There is no network here: a request completes at once with an error and no text.</summary>
    public class WWW : IDisposable
    {
        public WWW(string url, WWWForm form) { }
        public bool isDone => true;
        public string error => "no network here";
        public string text => null;
        public void Dispose() { }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// This stub prints the clip's name instead of playing it, even when the source is
        /// disabled, where Unity refuses to play.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("[sound] " + clip.name);
    }
}
