// Stand-in for Firebase Storage (Firebase.Storage.FirebaseStorage, StorageReference, StorageMetadata): references build their path; an upload fails, as there is no network here.
using System;
using System.Threading.Tasks;

namespace Firebase.Storage
{
    public class StorageMetadata
    {
    }

    public class StorageReference
    {
        private readonly string _path;

        internal StorageReference(string path)
        {
            _path = path;
        }

        public StorageReference Child(string pathString)
        {
            return new StorageReference(_path.TrimEnd('/') + "/" + pathString.TrimStart('/'));
        }

        public Task<StorageMetadata> PutBytesAsync(byte[] bytes)
        {
            return Task.FromException<StorageMetadata>(new InvalidOperationException("Upload of " + bytes.Length + " bytes to " + _path + " failed: no network"));
        }
    }

    public class FirebaseStorage
    {
        private static FirebaseStorage _defaultInstance;

        public static FirebaseStorage DefaultInstance
        {
            get { return _defaultInstance ?? (_defaultInstance = new FirebaseStorage()); }
        }

        public StorageReference GetReferenceFromUrl(string fullUrl)
        {
            // Any string is taken as the path here; Firebase throws for a URL that does not name a
            // storage bucket.
            return new StorageReference(fullUrl);
        }
    }
}
