using System;
using System.IO;
using CCDPFileReader.XML;

namespace CCDPFileReader.Reader
{
    public class LineReader
    {
        /// <summary>
        /// 逐行读取文件，跳过空行和 lineKeys 排除的行
        /// </summary>
        public static bool ReadLine(string path, ExcludeLineKey lineKeys, Action<int, string> proc)
        {
            // Every line is counted, including skipped ones, so lineNum matches the line's
            // position in the file.
            int lineNum = 0;
            return ReadLine(path, (string line) =>
            {
                lineNum++;
                if (CheckLine(line, lineKeys))
                {
                    proc(lineNum, line);
                }
            });
        }

        /// <summary>
        /// 逐行读取文件
        /// </summary>
        public static bool ReadLine(string path, Action<string> proc)
        {
            if (path == null || proc == null)
            {
                return false;
            }
            // The whole file is read once beforehand to choose the encoding.
            using (StreamReader reader = new StreamReader(path, FileEncoder.GetEncoding(path)))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    proc(line);
                }
            }
            return false;
        }

        /// <summary>
        /// proc returns the node the next line attaches under.
        /// </summary>
        public static bool ReadLine(string path, XMLNode root, Func<string, XMLNode, XMLNode> proc)
        {
            // current carries across calls, so each line sees the node the previous line returned.
            // A null proc returns false without opening the file.
            XMLNode current = root;
            return proc != null && ReadLine(path, (string line) => { current = proc(line, current); });
        }

        /// <summary>
        /// 排除条件：1、为空，2、全等于某字符串，3、以某字符串开头，4、包含某字符串
        /// </summary>
        private static bool CheckLine(string line, ExcludeLineKey lineKeys)
        {
            // Whitespace-only lines are always skipped, even when lineKeys is null.
            if (line.Trim() == "")
            {
                return false;
            }
            if (lineKeys != null)
            {
                // Matching is ordinal and case-sensitive. All three lists must be non-null once
                // lineKeys is given.
                if (lineKeys.SEquals.Exists(item => line.Equals(item)) ||
                    lineKeys.Startwith.Exists(item => line.StartsWith(item)) ||
                    lineKeys.Contains.Exists(item => line.Contains(item)))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
