/*
 * Deletes the files named in a list file, then deletes the list file itself. DeleteFirmwareFiles
 * reads the list as UTF-8, one line at a time. It joins each non-empty line to the device path
 * from Resource, normalizes the separators and zero-padded numeric folder names through Replace,
 * and deletes each resulting file that exists. Nothing happens when the list file is absent.
 */
using static PC_Update.tools.YTool;
using System;
using System.IO;
using System.Text;

namespace LordaNix.PC_CCDP.common
{
    /// <summary>
    /// 某个软件的固件文件删除.
    /// </summary>
    public class FirmwareFiles
    {
        public static void DeleteFirmwareFiles()
        {
            String filename = Resource.GetWebFirmwareFile();
            if (!File.Exists(filename))
            {
                return;
            }

            String dev = Resource.GetDevFromDevPath();
            using (var sr = new StreamReader(filename, Encoding.UTF8))
            {
                while (true)
                {
                    // Read line from file.
                    var line = sr.ReadLine();
                    if (line == null)
                    {
                        break;
                    }

                    if (string.IsNullOrEmpty(line))
                    {
                        continue;
                    }

                    string file = Path.Combine(dev, line);
                    // Backslashes become forward slashes first, so that the folder patterns below,
                    // which are written with '/', also match paths that were joined with Windows
                    // separators.
                    file = file.Replace("\\", "/");
                    // Zero-padded numeric folders collapse to a single digit, four-digit forms
                    // first and two-digit forms after. For example, "dev/0003/a.bin" becomes
                    // "dev/3/a.bin" and "dev/02/a.bin" becomes "dev/2/a.bin".
                    file = Replace(file, "/0004/", "/4/");
                    file = Replace(file, "/0003/", "/3/");
                    file = Replace(file, "/0002/", "/2/");
                    file = Replace(file, "/0001/", "/1/");
                    file = Replace(file, "/04/", "/4/");
                    file = Replace(file, "/03/", "/3/");
                    file = Replace(file, "/02/", "/2/");
                    file = Replace(file, "/01/", "/1/");
                    if (File.Exists(file))
                    {
                        YFile.Delete(file);
                    }
                }
                sr.Close();
            }

            // The list file is removed only after the loop has handled every listed entry.
            YFile.Delete(filename);
        }

        /// <summary>
        /// 将s中的old替换为neW.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="old"></param>
        /// <param name="neW"></param>
        /// <returns></returns>
        private static string Replace(string s, string old, string neW)
        {
            // Returns an empty string, not s, when either s or old is null or empty.
            if (string.IsNullOrEmpty(s) || string.IsNullOrEmpty(old))
            {
                return string.Empty;
            }

            if (s.Contains(old))
            {
                return s.Replace(old, neW);
            }

            return s;
        }
    }
}
