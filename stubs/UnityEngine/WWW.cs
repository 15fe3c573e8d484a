// Stand-in for the Unity engine (UnityEngine.WWW): a file:// URL (or a plain path) reads the file; any other URL ends with an error (no network here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        readonly byte[] data;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            // The file is read at once in the constructor, so the request is finished before any
            // yield; Unity's WWW loads over later frames.
            string path = LocalPath(url);
            if (path == null) error = "Cannot resolve destination host";
            else if (!File.Exists(path)) error = "Cannot open file: " + path;
            else data = File.ReadAllBytes(path);
        }

        internal static string LocalPath(string url)
        {
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                return Uri.UnescapeDataString(url.Substring(7));
            return url.Contains("://") ? null : url;
        }

        public string url { get; private set; }

        public string error { get; private set; }

        public bool isDone { get { return true; } }

        public override bool keepWaiting { get { return false; } }

        public byte[] bytes { get { return data ?? new byte[0]; } }

        public string text
        {
            get
            {
                if (data == null) return "";
                using (StreamReader reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true)) return reader.ReadToEnd();
            }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                if (data != null) t.LoadImage(data);
                return t;
            }
        }

        public AudioClip GetAudioClipCompressed()
        {
            return data == null ? null : new AudioClip { name = Path.GetFileNameWithoutExtension(LocalPath(url)) };
        }
    }
}
