using System.IO;

namespace Framework.Utils
{
    /// <summary>
    /// The game's MD5 hasher (MD5CryptoServiceProvider derives from it). Hashes are the standard
    /// 16-byte MD5 digests.
    /// </summary>
    public class MD5
    {
        /// <summary>Hashes the stream from its current position to its end.</summary>
        public byte[] ComputeHash(Stream inputStream)
        {
            return System.Security.Cryptography.MD5.HashData(inputStream);
        }
    }
}
