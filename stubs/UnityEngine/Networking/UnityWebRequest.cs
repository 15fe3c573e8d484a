// Stand-in for the Unity engine (UnityEngine.Networking.UnityWebRequest): a file:// URL reads the file; any other URL ends with an error (no network here).
using System.IO;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Send reads the file at once and returns an operation that is already done, unlike Unity's
    /// asynchronous request. On failure, error is set and downloadHandler holds empty data.
    /// </summary>
    public class UnityWebRequest
    {
        readonly string url;

        UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

        public string error { get; private set; }

        public DownloadHandler downloadHandler { get; private set; }

        public AsyncOperation Send()
        {
            string path = WWW.LocalPath(url);
            if (path == null) error = "Cannot resolve destination host";
            else if (!File.Exists(path)) error = "Cannot open file: " + path;
            else downloadHandler = new DownloadHandler(File.ReadAllBytes(path));
            if (downloadHandler == null) downloadHandler = new DownloadHandler(new byte[0]);
            return new AsyncOperation { isDone = true };
        }
    }

    public class DownloadHandler
    {
        readonly byte[] bytes;

        internal DownloadHandler(byte[] data) { bytes = data; }

        public string text
        {
            get
            {
                using (StreamReader reader = new StreamReader(new MemoryStream(bytes), true)) return reader.ReadToEnd();
            }
        }
    }
}
