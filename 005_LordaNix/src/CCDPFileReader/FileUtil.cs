/*
 * Thin wrappers over System.IO for existence checks and for a path's extension and file name; null
 * or whitespace paths return an empty string instead of building a FileInfo.
 */
namespace LordaNix.CCDPFileReader
{
    public class FileUtil
    {
        public static bool ExistFile(string path)
        {
            return System.IO.File.Exists(path);
        }
        public static bool ExistDir(string path)
        {
            return System.IO.Directory.Exists(path);
        }
        public static string FileExtension(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return "";
            }
            var fi = new System.IO.FileInfo(path);
            // Lowercased and keeps the dot, e.g. "Data.DB" gives ".db".
            return fi.Extension.ToLower();
        }
        public static string FileName(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return "";
            }
            var fi = new System.IO.FileInfo(path);
            return fi.Name;
        }
    }
}
