/*
 * Wraps System.IO existence checks and FileInfo lookups, returning "" for a blank path instead of
 * building a FileInfo.
 */
using System;
using System.IO;
namespace CCDPFileReader
{
    public class FileUtil
    {
        public static bool ExistFile(string path)
        {
            return File.Exists(path);
        }

        public static bool ExistDir(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// Returns the extension with its dot, lowercased, so "dir/Data.XML" gives ".xml". A name
        /// without a dot gives "".
        /// </summary>
        public static string FileExtension(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return "";
            }

            FileInfo file = new FileInfo(path);

            return file.Extension.ToLower();
        }

        public static string FileName(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return "";
            }

            return new FileInfo(path).Name;
        }
    }
}
