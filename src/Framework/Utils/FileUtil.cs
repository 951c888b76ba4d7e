using System.IO;
using System.Text;

namespace Framework.Utils
{
    /// <summary>
    /// File helpers for the config download check.
    /// </summary>
    public static class FileUtil
    {
        /// <summary>
        /// MD5 of the file's bytes as 32 lower-case hex digits, the form cloud storage's hash is
        /// compared in after lower-casing. Throws if the file cannot be read.
        /// </summary>
        public static string GetMD5HashFromFile(string path)
        {
            byte[] hash;
            using (FileStream file = File.OpenRead(path))
            {
                hash = new MD5CryptoServiceProvider().ComputeHash(file);
            }
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
