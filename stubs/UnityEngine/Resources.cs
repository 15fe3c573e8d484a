// Stand-in for the Unity engine (UnityEngine.Resources): assets read from <dataPath>/Resources/<path>.<any extension>: images as
// Texture2D or Sprite, other files as TextAssets; assets that only the Unity editor holds (prefabs) exist only where
// StandIn.Player.AddResource puts them (LoadAll of a folder includes those added under it; an added sprite also loads as its
// Texture2D, as a sprite-imported image does; a prefab asked for as a component type gives its root's component), and are
// null otherwise, as a missing asset is.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> added = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

        internal static void Add(string path, Object asset)
        {
            if (asset is GameObject) Engine.MakeAsset((GameObject)asset);
            added[path] = asset;
        }

        internal static void ClearAdded() { added.Clear(); }

        public static Object Load(string path) { return Load<Object>(path); }

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            if (added.TryGetValue(path, out asset)) return asset is Sprite && typeof(T) == typeof(Texture2D) ? ((Sprite)asset).texture as T : asset is GameObject && typeof(Component).IsAssignableFrom(typeof(T)) ? ((GameObject)asset).GetComponent(typeof(T)) as T : asset as T;
            string full = Path.Combine(Root, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
                if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(full) && !file.EndsWith(".meta"))
                    return FromFile(file, typeof(T)) as T;
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            foreach (KeyValuePair<string, Object> entry in added)
                if (entry.Key.StartsWith(path + "/") && entry.Value is T) list.Add((T)entry.Value);
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
                foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    T asset = file.EndsWith(".meta") ? null : FromFile(file, typeof(T)) as T;
                    if (asset != null) list.Add(asset);
                }
            return list.ToArray();
        }

        static Object FromFile(string file, Type type)
        {
            string extension = Path.GetExtension(file).ToLowerInvariant();
            if (extension != ".png" && extension != ".jpg" && extension != ".jpeg")
                return type.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(file) : null;
            if (!type.IsAssignableFrom(typeof(Texture2D)) && type != typeof(Sprite)) return null;
            Texture2D texture = new Texture2D(2, 2);
            if (!texture.LoadImage(File.ReadAllBytes(file))) return null;
            texture.name = Path.GetFileNameWithoutExtension(file);
            if (type != typeof(Sprite)) return texture;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            sprite.name = texture.name;
            return sprite;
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
