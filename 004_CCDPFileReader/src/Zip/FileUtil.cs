/*
 * Thin wrappers over System.IO.Path, plus writing bytes to a file and collecting database file
 * paths under a folder. Failures in those last two are caught: the write returns false and the
 * search leaves an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CCDPFileReader.Zip
{
    public class FileUtil
    {
        public static bool IsDir(string path)
        {
            if (Directory.Exists(path))
            {
                return true;
            }

            return false;
        }

        public static string ChangeExtension(string path, string newExtension)
        {
            return Path.ChangeExtension(path, newExtension);
        }

        /// <summary>
        /// Returns "" for a bare file name and null for a root.
        /// </summary>
        public static string Parent(string path)
        {
            return Path.GetDirectoryName(path);
        }

        /// <summary>
        /// Keeps the dot and the original case, unlike CCDPFileReader.FileUtil.FileExtension, which
        /// lowercases.
        /// </summary>
        public static string Extension(string path)
        {
            return Path.GetExtension(path);
        }

        public static string GetFileName(string path)
        {
            return Path.GetFileName(path);
        }

        public static string FileNameNoExtension(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }

        /// <summary>
        ///     将文件流转为二进制数据写入文件
        /// </summary>
        /// <param name="fileContent">文件内容</param>
        /// <param name="savePath">保存路径，需要解压到得目录,不存在会自动创建</param>
        /// <param name="filePath">文件路径(e.g. D/test/test.txt)</param>
        /// <returns></returns>
        public static bool WriteBinaryFile(byte[] fileContent, string savePath, string filePath)
        {
            // Creates savePath if missing, then writes to filePath as given, replacing any file
            // there; filePath is not joined to savePath. Any exception, such as a null
            // fileContent, gives false.
            try
            {
                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }

                using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    var binaryWriter = new BinaryWriter(fileStream);

                    binaryWriter.Write(fileContent);

                    binaryWriter.Close();
                    fileStream.Close();
                }

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Appends the full path of each *.db file in path and all its subfolders. On any exception
        /// the caller's variable is replaced by a new empty list, dropping entries it already held.
        /// </summary>
        public static void GetSqliteFile( string path, ref List<string> sqlFile )
        {
            try
            {
                var dir = new DirectoryInfo(path);
                sqlFile.AddRange(dir.GetFiles("*.db", SearchOption.AllDirectories).Select(file => file.FullName).ToArray());
            }catch(System.Exception ex  )
            {
                sqlFile = new List<string>();
            }
        }
    } 
}
