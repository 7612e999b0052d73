/*
 * Checks that an ECU text file's first line starts with DBECUFILEVER and reads such files row by
 * row. LineReader skips the header, comment and end-marker lines. Each kept line is split on
 * commas into Columns.ECU.ElementCount fields, and six code columns are upper-cased in place. The
 * callback then receives the line number together with the fields.
 */
using LordaNix.CCDPFileReader.Reader;
using System;
using System.IO;

namespace LordaNix.CCDPFileReader.ECU
{
    public class ECUReader
    {
        /// <summary>
        /// 判断是否是正确的ECU文件
        /// 文件第一行必须以"DBECUFILEVER"开始
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsValidEcuFile(string path)
        {
            string fline = LineReader.ReadLine(path, 1);
            if (!String.IsNullOrEmpty(fline))
            {
                // The comparison ignores case under the current culture, so a first line such as
                // dbEcuFileVer 2 is also accepted; a null or empty first line is rejected.
                if (fline.StartsWith("DBECUFILEVER", StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        #region Txt文件读取

        /// <summary>
        /// 读取ECU txt文件
        /// </summary>
        /// <param name="path"></param>
        public static void ReadTxt(string path, Action<int,string[]> proc)
        {
            // A null, empty or missing path returns without ever calling proc.
            if (String.IsNullOrEmpty(path))
            {
                return;
            }
            if (!File.Exists(path))
            {
                return;
            }

            // et is passed to Splitter.split and then required as the minimum field count, so rows
            // with fewer fields never reach proc.
            int et = Columns.ECU.ElementCount;

            ExcludeLineKey key = new ExcludeLineKey();
            key.Startwith.Add("DBECUFILEVER");
            key.Startwith.Add("//");
            key.Startwith.Add(">END");
            key.Startwith.Add("END");
            // >END is listed both as a prefix and as an exact match.
            key.SEquals.Add(">END");

            #region 索引
            /// 注意：添加需要转大写字段后，一定要添加到索引
            /// 需要转大写字段
            int o_pak_id = Columns.ECU.PosPakId;              // 物理flash ID
            int o_pak_pos = Columns.ECU.PosPakPos;            // 物理flash 地址
            int o_pro_id = Columns.ECU.PosPid;              // 诊断协议
            int o_sup_id = Columns.ECU.PosSupid;              // 诊断系统
            int o_type_id = Columns.ECU.PosType;             // 功能类型
            int o_group_id = Columns.ECU.PosGroup;            // 系列类型
            #endregion

            Reader.LineReader.ReadLine
            (
                path,
                key,
                (int lineNum, string line) =>
                {
                    string[] items = Splitter.split(line, ",", et);
                    if (proc != null && items.Length >= et)
                    {
                        proc(lineNum, ToUpper(items, o_pro_id, o_sup_id, o_type_id, o_group_id, o_pak_id, o_pak_pos));
                    }
                }
            );
        }

        /// <summary>
        /// Upper-cases the six code columns in the same array and returns that array; each position
        /// must be below ElementCount, which the length check in ReadTxt guarantees before this is
        /// called.
        /// </summary>
        private static string[] ToUpper(string[] items, int o_pro_id, int o_sup_id, int o_type_id, int o_group_id, int o_pak_id, int o_pak_pos)
        {
            items[o_pro_id] = items[o_pro_id].ToUpper();
            items[o_sup_id] = items[o_sup_id].ToUpper();
            items[o_type_id] = items[o_type_id].ToUpper();
            // The group column also has each tab replaced by a single space.
            items[o_group_id] = items[o_group_id].ToUpper().Replace("\t", " ");
            items[o_pak_id] = items[o_pak_id].ToUpper();
            items[o_pak_pos] = items[o_pak_pos].ToUpper();
            return items;
        }
        #endregion
    }
}
