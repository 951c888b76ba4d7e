// Stand-in for the Aliyun OSS .NET SDK client: a bucket is a folder under FISHRUN_OSS_ROOT (default <temp>/oss), objects are files.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Aliyun.OSS
{
    public class PutObjectResult
    {
        public string ETag { get; internal set; }
    }

    public class ObjectMetadata
    {
        public string ETag { get; internal set; }
        public long ContentLength { get; internal set; }
        public DateTime LastModified { get; internal set; }
    }

    public class OssObject : IDisposable
    {
        public string BucketName { get; internal set; }
        public string Key { get; internal set; }
        public Stream Content { get; internal set; }
        public ObjectMetadata Metadata { get; internal set; }

        public void Dispose()
        {
            Content?.Dispose();
        }
    }

    public class OssClient
    {
        /// <summary>
        /// The endpoint and credentials are ignored, so nothing is ever signed or sent, unlike the
        /// SDK's client, which sends every request to that endpoint.
        /// </summary>
        public OssClient(string endpoint, string accessKeyId, string accessKeySecret)
        {
        }

        public static string RootDirectory
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("FISHRUN_OSS_ROOT");
                return string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "oss") : root;
            }
        }

        public PutObjectResult PutObject(string bucketName, string key, Stream content)
        {
            string path = ObjectPath(bucketName, key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream fs = File.Create(path))
            {
                content.CopyTo(fs);
            }
            return new PutObjectResult { ETag = ComputeETag(path) };
        }

        public PutObjectResult PutObject(string bucketName, string key, string fileToUpload)
        {
            using (FileStream fs = File.OpenRead(fileToUpload))
            {
                return PutObject(bucketName, key, fs);
            }
        }

        public IAsyncResult BeginPutObject(string bucketName, string key, Stream content, AsyncCallback callback, object state)
        {
            return Begin(() => PutObject(bucketName, key, content), callback, state);
        }

        public PutObjectResult EndPutObject(IAsyncResult asyncResult)
        {
            return ((Task<PutObjectResult>)asyncResult).GetAwaiter().GetResult();
        }

        public OssObject GetObject(string bucketName, string key)
        {
            // A missing object throws FileNotFoundException here, whereas the SDK throws
            // OssException with the NoSuchKey error code.
            string path = ExistingObjectPath(bucketName, key);
            // The whole object is read into memory up front, whereas the SDK's Content is the
            // response stream from the service.
            return new OssObject
            {
                BucketName = bucketName,
                Key = key,
                Content = new MemoryStream(File.ReadAllBytes(path)),
                Metadata = GetObjectMetadata(bucketName, key)
            };
        }

        public IAsyncResult BeginGetObject(string bucketName, string key, AsyncCallback callback, object state)
        {
            return Begin(() => GetObject(bucketName, key), callback, state);
        }

        public OssObject EndGetObject(IAsyncResult asyncResult)
        {
            return ((Task<OssObject>)asyncResult).GetAwaiter().GetResult();
        }

        // ETag is the upper-case MD5 hex of the content, as OSS gives for a simple upload.
        public ObjectMetadata GetObjectMetadata(string bucketName, string key)
        {
            string path = ExistingObjectPath(bucketName, key);
            var info = new FileInfo(path);
            return new ObjectMetadata
            {
                ETag = ComputeETag(path),
                ContentLength = info.Length,
                LastModified = info.LastWriteTimeUtc
            };
        }

        // Runs the call on the thread pool; the callback gets the task, whose AsyncState is state.
        private static IAsyncResult Begin<T>(Func<T> work, AsyncCallback callback, object state)
        {
            Task<T> task = Task.Factory.StartNew(_ => work(), state);
            if (callback != null)
            {
                task.ContinueWith(t => callback(t));
            }
            return task;
        }

        private static string ComputeETag(string path)
        {
            using (FileStream fs = File.OpenRead(path))
            {
                return Convert.ToHexString(MD5.HashData(fs));
            }
        }

        private static string ExistingObjectPath(string bucketName, string key)
        {
            string path = ObjectPath(bucketName, key);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("NoSuchKey: " + bucketName + "/" + key, path);
            }
            return path;
        }

        private static string ObjectPath(string bucketName, string key)
        {
            if (string.IsNullOrEmpty(bucketName) || string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("Bucket and key must not be empty.");
            }
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                bucketName = bucketName.Replace(c, '_');
            }
            string bucketDir = Path.GetFullPath(Path.Combine(RootDirectory, bucketName));
            string path = Path.GetFullPath(Path.Combine(bucketDir, key.TrimStart('/')));
            if (!path.StartsWith(bucketDir + Path.DirectorySeparatorChar, StringComparison.Ordinal))
            {
                throw new ArgumentException("Key leaves the bucket: " + key);
            }
            return path;
        }
    }
}
