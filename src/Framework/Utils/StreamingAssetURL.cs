using UnityEngine;

namespace Framework.Utils
{
    /// <summary>
    /// Where bundled and downloaded files live. Both end with '/', so a relative name can be
    /// appended directly.
    /// </summary>
    public static class StreamingAssetURL
    {
        /// <summary>
        /// StreamingAssets as a URL for WWW: on Android the path is already a jar URL, elsewhere
        /// it gets the file:// scheme.
        /// </summary>
        public static string m_streamingAssetURL
        {
            get
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    return Application.streamingAssetsPath + "/";
                }
                return "file://" + Application.streamingAssetsPath + "/";
            }
        }

        /// <summary>
        /// The writable folder (persistent data) as a plain path, for File and Directory calls.
        /// </summary>
        public static string m_writeURL
        {
            get { return Application.persistentDataPath + "/"; }
        }
    }
}
