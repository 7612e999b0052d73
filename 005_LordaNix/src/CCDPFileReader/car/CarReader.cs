/*
 * Validates CAR text files by a case-insensitive CARFILEVER prefix on the first line, and passes
 * every other kept row to a callback as an array of comma-split fields.
 */
using LordaNix.CCDPFileReader.Reader;
using System;

namespace LordaNix.CCDPFileReader.car
{
    public class CarReader
    {
        /// <summary>
        /// 判断是否是正确的CAR文件
        /// 文件第一行必须以"CARFILEVER"开始
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsValidTxtFile(string path)
        {
            string fline = LineReader.ReadLine(path, 1);
            if (!String.IsNullOrEmpty(fline))
            {
                if (fline.StartsWith("CARFILEVER", StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 读取Car文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="proc"></param>
        public static void ReadTxt(string path, Action<string[]> proc) 
        {
            ExcludeLineKey key = new ExcludeLineKey();
            key.Startwith.Add("CARFILEVER");
            key.Startwith.Add("//");
            // Any line containing N/A or N\A is dropped whole, not just blanked in that field.
            key.Contains.Add("N/A");
            key.Contains.Add("N\\A");
            key.SEquals.Add(">END");
            Reader.LineReader.ReadLine
            (
                path,
                key,
                (int lineNum, string line) =>
                {
                    // Unlike the ECU reader, -1 is passed and no field count is checked, so proc
                    // can receive rows of any length; the line number is discarded.
                    string[] items = Splitter.split(line, ",", -1);
                    if (proc != null)
                    {
                        proc(items);
                    }
                }
            );
        }
    }
}
