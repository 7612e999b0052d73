/*
 * Splits text lines into cleaned fields. split handles delimited data lines with a cleanup rule
 * per field, ToDbc maps full-width characters to half-width ones, and splitXml cuts a line at
 * closing numbered tags. The static constructor fills the tag list that splitXml relies on before
 * any member is used.
 */
using System;
using System.Collections.Generic;

namespace LordaNix.CCDPFileReader.Reader {
    /// <summary>
    /// 字符串分割器
    /// </summary>
    public class Splitter {
        static Splitter() {
            xml_separator = new List<string>();
            xml_separator.Add("</N>");
            // Builds 94 closing tags: "</N>" plus "</i>", "</iB>" and "</ib>" for each i from 0 to
            // 30.
            for (int i = 0; i < 31; i++) {
                xml_separator.Add("</" + Convert.ToString(i) + ">");
                xml_separator.Add("</" + Convert.ToString(i) + "B>");
                xml_separator.Add("</" + Convert.ToString(i) + "b>");
            }
        }
        /// <summary>
        /// 基础的分割方法，遇到空行则返回null
        /// 第一项转为半角并去掉空格，其余各项去掉首尾空白，
        /// 值为“0”的项置为“”
        /// </summary>
        /// <param name="line"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        public static string[] split(string line, string separator = ",", int count = -1) {

            if (line == null || line.Trim() == "") {
                return null;
            }
            string[] datas = null;
            if (count <= 0)
            {
                // Every character of separator acts as a delimiter on its own.
                datas = line.Split(separator.ToCharArray());
            }
            else
            {
                // With a limit, escaped commas "\," are hidden behind "|||" during the split and
                // restored to "," afterwards, so they stay inside one field; the last field keeps
                // any remaining separators.
                line = line.Replace("\\,", "|||");
                datas = line.Split(separator.ToCharArray(), count);
            }
            if (datas != null) {
                for (int i = 0; i < datas.Length; i++)  {
                    if (i == 0) {
                        // Example: "Ａ B,0, x" gives ["AB", "", "x"]: the first field is converted
                        // and loses all spaces, later fields are trimmed and a lone "0" becomes
                        // empty.
                        datas[i] = ToDbc(datas[i]).Replace(" ", "").Replace("|||", ",");
                    } else {
                        datas[i] = datas[i].Trim().Replace("|||", ",");
                        if ("0".Equals(datas[i])) {
                            datas[i] = "";
                        }
                    }
                }
            }
            return datas;
        }
        public static string ToDbc(string input) {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; ++i) {
                if (c[i] == 12288) {
                    c[i] = (char)32;

                } else if (c[i] > 65280 && c[i] < 65375) {
                    c[i] = (char)(c[i] - 65248);
                }
            }
            return new string(c);
        }

        private static List<string> xml_separator;
        public static string[] splitXml(string line) {
            if (line == null || line.Trim() == "") {
                return null;
            }
            // Empty pieces are dropped before trimming, so a piece made only of CR, LF, tab or
            // space still comes back as an empty string.
            string[] result = line.Split(xml_separator.ToArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < result.Length; i++) {
                if (result[i] != "") {
                    result[i] = result[i].Trim("\r\n\t ".ToCharArray());
                }
            }
            return result;
        }
    }
}
