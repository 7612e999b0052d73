/*
 * Provides line counting, line splitting and pixel-width word wrapping, with text measured through
 * TextRenderer. SplitLinesWithWidth first breaks text at line separators, keeps narrow paragraphs
 * whole and passes wider ones to SplitLongString. SplitLongString starts from a length found by
 * FindPositionWithWidth and grows or shrinks the candidate until it is the longest prefix that
 * fits. If the cut would split a run of ASCII letters, it backs up to a space or non-letter. Every
 * width comes from MeasureSize, which measures without padding and returns zero for empty text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace ValtaNo
{
    /// <summary>
    /// 测试结果存储类
    /// </summary>
    public class MeasureResult
    {
        public string Line { get; set; }

        public Size LineSize { get; set; }
    }

    /// <summary>
    /// 工具类
    /// </summary>
    public class Tools
    {
        /// <summary>
        /// 原样返回字符串
        /// </summary>
        /// <param name="s">源字符串</param>
        /// <returns>源字符串</returns>
        public static string TrimString(string s)
        {
            // Returns the argument unchanged, null included.
            return s;
        }

        /// <summary>
        /// （仅限windows平台）统计数据量，统计'\r\n'
        /// </summary>
        /// <param name="str">要统计行数的字符串</param>
        /// <returns>段落的总行数</returns>
        public static int CountLines(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                // Null or empty text has zero separators.
                return 0;
            }

            // 统一行分隔符
            string s = str.Replace("\r\n", "\n");
            // After the replace, each remaining '\r' or '\n' is one break, so the result counts
            // separators: "a\r\nb\nc" gives 2, and text without breaks gives 0.
            char[] chLines = "\r\n".ToCharArray();
            int count = 0;
            int start = 0;
            do
            {
                int i = s.IndexOfAny(chLines, start);
                if (i == -1)
                {
                    break;
                }
                else
                {
                    count++;
                    // The search resumes after the separator; a separator as the last character
                    // ends the loop because start reaches the length.
                    start = i + 1;
                }

            } while (start < s.Length);

            return count;
        }

        /// <summary>
        /// 将段落分割成行，'\r\n'
        /// </summary>
        /// <param name="str">待分割的段落</param>
        /// <returns>将段落分割成行的字符串数组，字符串数组不包含分隔符</returns>
        public static string[] SplitLines(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return new string[0];
            }
            // Replacing "\r\n" first stops it from yielding an empty entry between '\r' and '\n'.
            // Lone '\r' and '\n' still split, so "a\r\n\r\nb" gives "a", "", "b".
            return str.Replace("\r\n", "\n").Split("\r\n".ToCharArray());
        }

        /// <summary>
        /// （gdi渲染）测量一行文字的高度
        /// </summary>
        /// <param name="graphics">渲染接口</param>
        /// <param name="font">渲染字体</param>
        /// <returns>字体高度</returns>
        public static int MeasureLineHeight(Graphics graphics, Font font)
        {
            // Measures a CJK character together with a Latin letter so the height covers both
            // scripts.
            return Tools.MeasureSize(graphics, font, "中A").Height;
        }

        /// <summary>
        /// （gdi渲染）将文字按照指定宽度进行换行
        /// </summary>
        /// <param name="graphics">渲染接口</param>
        /// <param name="font">渲染字体</param>
        /// <param name="str">原始字符串，字符串中的换行符会被识别</param>
        /// <param name="width">指定宽度</param>
        /// <returns>按照指定宽度换行后的字符串列表</returns>
        public static List<string> SplitLinesWithWidth(Graphics graphics, Font font, string str, int width)
        {
            if (string.IsNullOrEmpty(str))
            {
                // Empty input yields one empty row, so callers always get at least one row.
                return new List<string> { "" };
            }

            var list = new List<string>();
            var lines = Tools.SplitLines(str);
            foreach (var item in lines)
            {
                if (string.IsNullOrEmpty(item))
                {
                    // Blank paragraphs are kept as empty rows.
                    list.Add("");
                    continue;
                }

                var size = Tools.MeasureSize(graphics, font, item);
                // Only text strictly narrower than width stays whole; text exactly width wide goes
                // to SplitLongString.
                if (size.Width < width)
                {
                    list.Add(item);
                    continue;
                }

                list.AddRange(SplitLongString(graphics, font, item, width));
            }

            return list;
        }

        private static List<string> SplitLongString(IDeviceContext graphics, Font font, string longStr, int width)
        {
            var size = Tools.MeasureSize(graphics, font, longStr);
            if (size.Width < width)
            {
                return new List<string> { longStr };
            }

            var list = new List<string>();
            int n = longStr.Length;
            // The guessed length is reused as the starting length for every row of this paragraph.
            int guessLen = Tools.FindPositionWithWidth(graphics, font, longStr, width);
            int len = guessLen;
            int start = 0;
            while (true)
            {
                int index = Math.Min(len, n - start);
                string ss = longStr.Substring(start, index);
                size = Tools.MeasureSize(graphics, font, ss);
                // While the candidate fits, it grows by one character. Once the length passes the
                // whole string's length, the fitting remainder becomes the last row.
                if (size.Width < width)
                {
                    len++;
                    if (len <= n)
                    {
                        continue;
                    }
                    else
                    {
                        ss = longStr.Substring(start, index);
                        if (ss.StartsWith(" ") && IsLetter(ss, 1))
                        {
                            ss = ss.Substring(1);
                        }
                        list.Add(ss);
                        break;
                    }
                }

                // At least one character goes on each line, even one wider than the width.
                len = Math.Max(len, 2);
                // The candidate failed, so the row is one character shorter. If that is still too
                // wide, the length backs off by three and the loop retries.
                int cutLen = Math.Min(len - 1, n - start);
                ss = longStr.Substring(start, cutLen);
                size = Tools.MeasureSize(graphics, font, ss);
                if (size.Width > width && cutLen > 1)
                {
                    len -= 3;
                    continue;
                }

                // A cut between two ASCII letters would split a word, so the cut moves back to the
                // last whitespace or non-letter, which then starts the next row. For "hello world"
                // cut at "hello wor", this gives "hello" and then "world".
                if (IsLetter(ss, ss.Length - 1) && IsLetter(longStr, start + cutLen))
                {
                    int i = 0;
                    for (int j = ss.Length - 1; j >= 0; j--)
                    {
                        if (char.IsWhiteSpace(ss, j) || !IsLetter(ss, j))
                        {
                            i = j;
                            break;
                        }
                    }
                    // An i of 0 means no break point was found after the first character, so the
                    // hard cut is kept.
                    if (i > 0)
                    {
                        ss = longStr.Substring(start, i);
                        // One leading space before a letter is dropped, which removes the space
                        // left behind by a word-boundary cut.
                        if (ss.StartsWith(" ") && IsLetter(ss, 1))
                        {
                            ss = ss.Substring(1);
                        }
                        list.Add(ss);
                        start += i;
                        len = guessLen;
                        if (start >= n)
                        {
                            break;
                        }
                        continue;
                    }
                    else
                    {
                        if (ss.StartsWith(" ") && IsLetter(ss, 1))
                        {
                            ss = ss.Substring(1);
                        }
                        list.Add(ss);
                        start += Math.Min(len - 1, n - start);
                        len = guessLen;
                        if (start >= n)
                        {
                            break;
                        }
                        continue;
                    }
                }
                else
                {
                    if (ss.StartsWith(" ") && IsLetter(ss, 1))
                    {
                        ss = ss.Substring(1);
                    }
                    list.Add(ss);
                    start += Math.Min(len - 1, n - start);
                    len = guessLen;
                    if (start >= n)
                    {
                        break;
                    }
                    continue;
                }
            }

            return list;
        }

        private static bool IsLetter(char c)
        {
            // Only ASCII letters count, so CJK and all other characters allow a break anywhere.
            return (c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z');
        }

        private static bool IsLetter(string s, int index)
        {
            // Empty or out-of-range input counts as a non-letter, so the string's end never blocks
            // a cut.
            if (string.IsNullOrEmpty(s) || index < 0 || index >= s.Length)
            {
                return false;
            }

            return IsLetter(s[index]);
        }

        /// <summary>
        /// 用二分法寻找单个宽度
        /// </summary>
        private static int FindPositionWithWidth(IDeviceContext graphics, Font font, string s, int width)
        {
            if (string.IsNullOrEmpty(s))
            {
                return 0;
            }

            int n = s.Length;
            string tempStr;
            Size size;
            do
            {
                // Halves the length until the prefix fits or reaches zero. For 40 characters where
                // about 12 fit, 20 is too wide, so 10 is returned.
                n = n / 2;
                tempStr = s.Substring(0, n);
                size = Tools.MeasureSize(graphics, font, tempStr);
            } while (n > 0 && size.Width > width);

            return n;
        }

        /// <summary>
        /// （gdi渲染）测量指定字体和指定文本的大小
        /// </summary>
        /// <param name="graphics">渲染接口</param>
        /// <param name="font">指定字体</param>
        /// <param name="text">指定文本</param>
        /// <returns>指定字体和指定文本的大小</returns>
        public static Size MeasureSize(IDeviceContext graphics, Font font, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return new Size(0, 0);
            }

            // NoPadding drops TextRenderer's default side padding, and the text is measured as a
            // single line.
            return TextRenderer.MeasureText(graphics, text, font, new Size(0, 0), TextFormatFlags.NoPadding);
        }
    }
}
