/*
 * Path helpers that forward to System.IO.Path, plus two disk operations: writing a byte array to a
 * file and collecting .db file paths under a folder. Both disk operations swallow exceptions and
 * report failure through a false return or an emptied list rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LordaNix.CCDPFileReader.Zip
{
    public class FileUtil
    {
        public static bool IsDir(string path)
        {
            if (System.IO.Directory.Exists(path))
            {
                return true;
            }
            return false;
        }
        public static string ChangeExtension(string path, string newExtension)
        {
            return System.IO.Path.ChangeExtension(path, newExtension);
        }
        public static string Parent(string path)
        {
            return System.IO.Path.GetDirectoryName(path);
        }
        public static string Extension(string path)
        {
            return System.IO.Path.GetExtension(path);
        }
        public static string GetFileName(string path)
        {
            return System.IO.Path.GetFileName(path);
        }
        public static string FileNameNoExtension(string path)
        {
            return System.IO.Path.GetFileNameWithoutExtension(path);
        }
        /// <summary>
        /// 写入文件
        /// </summary>
        /// <param name="fileContent">文件字节流</param>
        /// <param name="savePath">存储路径</param>
        /// <param name="filePath">文件路径</param>
        /// <returns>成功状态</returns>
        public static bool WriteBinaryFile(byte[] fileContent, string savePath, string filePath)
        {
            try
            {
                // Only savePath is created; filePath is opened independently of it, so its own
                // directory must already exist or the write fails and false is returned.
                if (!Directory.Exists(@savePath))
                {
                    Directory.CreateDirectory(@savePath);
                }
                // FileMode.Create truncates an existing file, so the new bytes replace any old
                // content.
                using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    BinaryWriter bw = new BinaryWriter(fs);
                    bw.Write(fileContent);
                    bw.Close();
                    fs.Close();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public static void GetSqliteFile(string path, ref List<string> sqlFile)
        {
            try
            {
                var dir = new DirectoryInfo(path);
                // Appends the full path of every .db file in path and all its subfolders to
                // whatever the list already holds.
                sqlFile.AddRange(dir.GetFiles("*.db",
                        SearchOption.AllDirectories).Select(file => file.FullName));
            }
            catch (Exception)
            {
                // On any failure the caller's list is replaced by a new empty one, discarding the
                // entries it held before the call.
                sqlFile = new List<string>();
            }
        }
    }
}
