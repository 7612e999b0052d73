/*
 * Reads text files line by line after FileEncoder picks each file's encoding, in four ways. It can
 * fetch one numbered line, pass lines that survive ExcludeLineKey filters to a callback with their
 * line numbers, pass every line to a callback, or thread a tree node through a callback so each
 * line's result becomes the next line's context. Each call opens and closes its own file, and the
 * callback overloads return false on every path.
 */
using System;
using System.IO;
using LordaNix.CCDPFileReader.XML;

namespace LordaNix.CCDPFileReader.Reader {
    public class LineReader {

        /// <summary>
        /// 读取指定行数据
        /// </summary>
        /// <param name="path"></param>
        /// <param name="lineNum"></param>
        /// <returns></returns>
        public static string ReadLine(string path, int lineNum) {
            if (!FileUtil.ExistFile(path)) return null;
            using (StreamReader sr = new StreamReader(path, FileEncoder.GetEncoding(path))) {
                string line;
                while ((line = sr.ReadLine()) != null && (--lineNum) > 0) ;
                sr.Close();
                return line;
            }
        }
        /// <summary>
        /// 读取指定行数据
        /// </summary>
        /// <param name="path"></param>
        /// <param name="lineKeys">要排除的行文本</param>
        /// <param name="proc"></param>
        /// <returns></returns>
        public static bool ReadLine(string path, ExcludeLineKey lineKeys, Action<int, string> proc) {
            if (path == null || proc == null) {
                return false;
            }
            using (StreamReader sr = new StreamReader(path, FileEncoder.GetEncoding(path))) {
                // Every physical line is counted, excluded and blank ones included, so proc
                // receives the 1-based position of the line in the file.
                int lineNum = 0;
                while (!sr.EndOfStream) {
                    lineNum++;
                    string line = sr.ReadLine();
                    if (line == null) {
                        break;
                    }
                    if (CheckLine(line, lineKeys)) {
                        proc(lineNum, line);
                    }
                }
                sr.Close();
            }
            return false;
        }

        /// <summary>
        /// 逐行读取文件
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="proc">行处理Action</param>
        public static bool ReadLine(string path, Action<string> proc) {
            if (path == null || proc == null) {
                return false;
            }
            using (StreamReader reader = new StreamReader(path, FileEncoder.GetEncoding(path))) {
                string line;
                while (!reader.EndOfStream) {
                    line = reader.ReadLine();
                    if (line == null) {
                        break;
                    }
                    proc(line);
                }
                reader.Close();
            }
            return false;
        }

        public static bool ReadLine(string path, XMLNode root, Func<string, XMLNode,XMLNode> proc) {
            if (path == null || proc == null) {
                return false;
            }
            using (StreamReader reader = new StreamReader(path, FileEncoder.GetEncoding(path))) {
                // Starts at root; each proc result replaces current, so the node returned for one
                // line is the node passed with the next line.
                XMLNode current = root;
                int lineNum = 0;
                while (!reader.EndOfStream) {
                    string line = reader.ReadLine();
                    if (line == null) {
                        break;
                    }
                    current = proc(line, current);
                    lineNum++;
                }
                reader.Close();
            }
            return false;
        }

        /// <summary>
        /// 排除文本文件中不需要的行
        /// 排除条件：1、为空，2、全等于某字符串，3、以某字符串开头，4、包含某字符串
        /// </summary>
        /// <param name="line"></param>
        /// <param name="lineKeys"></param>
        /// <returns></returns>
        private static bool CheckLine(string line, ExcludeLineKey lineKeys) {
            // Returns true to keep a line; blank or whitespace-only lines are always dropped, even
            // when lineKeys is null.
            if (line == null || line.Trim() == "") {
                return false;
            }
            if (lineKeys != null) {
                if (lineKeys.SEquals.Count > 0) {
                    foreach (string item in lineKeys.SEquals) {
                        // Exact, case-sensitive match against the whole line.
                        if (line.Equals(item)) {
                            return false;
                        }
                    }
                }
                if (lineKeys.Startwith.Count > 0) {
                    // An empty string in Startwith or Contains matches every line and so drops all
                    // of them.
                    foreach (string item in lineKeys.Startwith) {
                        if (line.StartsWith(item)) {
                            return false;
                        }
                    }
                }
                if (lineKeys.Contains.Count > 0) {
                    foreach (string item in lineKeys.Contains) {
                        if (line.Contains(item)) {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
    }
}
