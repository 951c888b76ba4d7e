using System;
using System.Collections;
using System.Collections.Generic;
using Framework.Utils;
using UnityEngine;

namespace FishRun
{
    /// <summary>
    /// Reads files bundled under StreamingAssets through WWW, one at a time in the order asked,
    /// and hands each file's bytes to its callback on the main thread. Use through
    /// SingletonMono&lt;AssetsLoader&gt;; it survives scene changes so a chain of loads is never cut.
    /// </summary>
    public class AssetsLoader : MonoBehaviour
    {
        private struct Request
        {
            public string Path;
            public Action<byte[]> OnDone;
        }

        private readonly Queue<Request> _requests = new Queue<Request>();
        private bool _loading;

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Queues a load. path is relative to StreamingAssets, e.g. "/Config/FishConfigTable.byte".
        /// onDone gets the bytes, or null (after an error in the log) if the file cannot be read.
        /// </summary>
        public void LoadBytes(string path, Action<byte[]> onDone)
        {
            _requests.Enqueue(new Request { Path = path, OnDone = onDone });
            if (!_loading)
            {
                _loading = true;
                StartCoroutine(LoadQueued());
            }
        }

        private IEnumerator LoadQueued()
        {
            while (_requests.Count > 0)
            {
                Request request = _requests.Dequeue();
                string url = StreamingAssetURL.m_streamingAssetURL + (request.Path ?? string.Empty).TrimStart('/');
                byte[] bytes = null;
                using (WWW www = new WWW(url))
                {
                    yield return www;
                    if (string.IsNullOrEmpty(www.error))
                    {
                        bytes = www.bytes;
                    }
                    else
                    {
                        Debug.LogErrorFormat("AssetsLoader: cannot read {0}: {1}", url, www.error);
                    }
                }
                if (request.OnDone != null)
                {
                    // A failing callback is logged and does not stop the loads queued after it.
                    try
                    {
                        request.OnDone(bytes);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            _loading = false;
        }
    }
}
