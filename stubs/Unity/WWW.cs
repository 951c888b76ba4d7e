// Stand-in for the Unity engine (headless): WWW, reading "file://" URLs and plain paths from disk at construction
// (it is done at once; a coroutine that yields it still resumes on a later frame). Other schemes give an error.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly string _url;
        private byte[] _bytes;
        private string _error;
        private bool _disposed;

        public WWW(string url)
        {
            _url = url;
            Fetch();
        }

        public string url => _url;
        public bool isDone => true;
        public float progress => 1f;

        // Null on success, like Unity.
        public string error => _error;

        public byte[] bytes
        {
            get
            {
                CheckDisposed();
                return _bytes ?? new byte[0];
            }
        }

        // The bytes as UTF-8, without a byte-order mark.
        public string text => TextAsset.DecodeUtf8(bytes);

        public ThreadPriority threadPriority { get; set; } = ThreadPriority.Normal;

        public override bool keepWaiting => !isDone;

        public void Dispose()
        {
            _disposed = true;
            _bytes = null;
        }

        private void CheckDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("WWW", "WWW class has already been disposed.");
            }
        }

        private void Fetch()
        {
            if (string.IsNullOrEmpty(_url))
            {
                _error = "URL is empty";
                return;
            }
            string path = _url;
            if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                path = Uri.UnescapeDataString(path.Substring("file://".Length));
                // "file:///C:/x" style or "file:////abs" both name an absolute path
                while (path.StartsWith("//", StringComparison.Ordinal))
                {
                    path = path.Substring(1);
                }
            }
            else if (path.Contains("://"))
            {
                _error = "Unsupported URL scheme (the headless player reads only local files): " + _url;
                return;
            }
            try
            {
                _bytes = File.ReadAllBytes(path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                _error = "Couldn't open file " + path + ": " + e.Message;
            }
        }
    }
}
