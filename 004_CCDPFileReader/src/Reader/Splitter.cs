namespace CCDPFileReader.Reader
{
    /// <summary>
    /// 字符串分割器
    /// </summary>
    public class Splitter
    {
        /// <summary>
        /// 遇到空行则返回null。第一项转为半角并去掉空格，其余各项去掉首尾空白，值为“0”的项置为“”。
        /// With a count, "\," stays one field as "," and the last field keeps the rest of the line.
        /// </summary>
        public static string[] split(string line, string separator = ",", int count = -1)
        {
            if (line == null || line.Trim() == "")
            {
                return null;
            }
            string[] datas;
            // Without a count, every character of separator splits on its own, and "\," gets no
            // special treatment.
            if (count <= 0)
            {
                datas = line.Split(separator.ToCharArray());
            }
            else
            {
                // Example: "a\, b,c, 0" with count 2 gives "a,b" and "c, 0". Any literal "|||" in
                // the line also comes out as ",".
                line = line.Replace("\\,", "|||");
                datas = line.Split(separator.ToCharArray(), count);
            }
            for (int i = 0; i < datas.Length; i++)
            {
                if (i == 0)
                {
                    datas[i] = ToDbc(datas[i]).Replace(" ", "").Replace("|||", ",");
                }
                else
                {
                    datas[i] = datas[i].Trim().Replace("|||", ",");
                    // Only an exact "0" after trimming is cleared. "00" and "0.0" stay.
                    if ("0".Equals(datas[i]))
                    {
                        datas[i] = "";
                    }
                }
            }
            return datas;
        }

        private static string ToDbc(string input)
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; ++i)
            {
                // 12288 is U+3000, the ideographic space.
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                }
                else if (c[i] > 65280 && c[i] < 65375)
                {
                    // Full-width U+FF01..U+FF5E map to ASCII U+0021..U+007E. For example, 65313
                    // ('Ａ') minus 65248 gives 65 ('A').
                    c[i] = (char)(c[i] - 65248);
                }
            }
            return new string(c);
        }
    }
}
