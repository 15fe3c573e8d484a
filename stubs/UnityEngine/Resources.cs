// Stand-in for the Unity engine (UnityEngine.Resources): TextAssets read from <dataPath>/Resources/<path>.<any extension>; other assets don't exist here and come back null.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

        public static Object Load(string path) { return Load<Object>(path); }

        public static T Load<T>(string path) where T : Object
        {
            if (!typeof(T).IsAssignableFrom(typeof(TextAsset))) return null;
            string full = Path.Combine(Root, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
                if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(full) && !file.EndsWith(".meta"))
                    return (T)(Object)new TextAsset(file);
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            string dir = Path.Combine(Root, path);
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(dir))
                foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                    if (!file.EndsWith(".meta")) list.Add((T)(Object)new TextAsset(file));
            return list.ToArray();
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(string file)
        {
            name = Path.GetFileNameWithoutExtension(file);
            data = File.ReadAllBytes(file);
        }

        public byte[] bytes { get { return data; } }

        public string text
        {
            get
            {
                using (StreamReader reader = new StreamReader(new MemoryStream(data), true)) return reader.ReadToEnd();
            }
        }
    }
}
