// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): preferences in memory, read from and saved to <persistentDataPath>/PlayerPrefs.json.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints = new Dictionary<string, int>();
            public Dictionary<string, float> Floats = new Dictionary<string, float>();
            public Dictionary<string, string> Strings = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Store Prefs
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : new Store();
                return store;
            }
        }

        internal static void Unload() { store = null; }

        static void Remove(string key)
        {
            Prefs.Ints.Remove(key);
            Prefs.Floats.Remove(key);
            Prefs.Strings.Remove(key);
        }

        public static void SetInt(string key, int value)
        {
            Remove(key);
            Prefs.Ints[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Remove(key);
            Prefs.Floats[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            Prefs.Strings[key] = value;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return Prefs.Ints.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            float v;
            return Prefs.Floats.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Prefs.Strings.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void DeleteAll() { store = new Store(); }

        /// <summary>
        /// Only this call writes the file, whereas Unity also writes preferences to disk when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            if (Application.persistentDataPath.Length > 0) Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Prefs));
        }
    }
}
