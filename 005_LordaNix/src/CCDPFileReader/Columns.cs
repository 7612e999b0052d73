/*
 * Holds the column names and field positions used to read the reader's tables. XML and System each
 * expose four key strings twice: as constants, and, through a static constructor, as a shared list
 * in declaration order. ECU gives thirteen field positions alongside matching key names. The
 * Columns properties return the same static list instances on every call, so a caller that adds to
 * or removes from them changes them for every later reader.
 */
using System.Collections.Generic;
namespace LordaNix.CCDPFileReader
{
    /// <summary>
    /// 数据库表头相关
    /// </summary>
    public class Columns
    {
        public class XML
        {
            public const string KEY_PARENT = "parent";
            public const string KEY_ITEM = "item";
            public const string KEY_ATTR = "attr";
            public const string KEY_N = "N";
            /// <summary>
            /// Filled once by the static constructor in the order parent, item, attr, N, which is
            /// the order callers see through Columns.
            /// </summary>
            private static List<string> mColumns;
            static XML()
            {
                mColumns = new List<string>();
                mColumns.Add(KEY_PARENT);
                mColumns.Add(KEY_ITEM);
                mColumns.Add(KEY_ATTR);
                mColumns.Add(KEY_N);
            }
            public static List<string> Columns { get { return mColumns; } }
        }
        public class System
        {
            public const string KEY_INDEX = "idx";
            public const string KEY_SYSTEMNAME = "systemname";
            public const string KEY_SYSTEMID = "systemid";
            public const string KEY_NODEADDRESS = "nodeaddress";
            /// <summary>
            /// Built by the static constructor in the order idx, systemname, systemid, nodeaddress,
            /// which is the order callers see through Columns.
            /// </summary>
            private static List<string> mColumns;
            static System()
            {
                mColumns = new List<string>();
                mColumns.Add(KEY_INDEX);
                mColumns.Add(KEY_SYSTEMNAME);
                mColumns.Add(KEY_SYSTEMID);
                mColumns.Add(KEY_NODEADDRESS);
            }
            public static List<string> Columns { get { return mColumns; } }
        }
        public class ECU
        {
            /// <summary>
            /// Positions run from 0 for PosIndex to 12 for PosFomulaName, each offset from
            /// PosIndex, so changing PosIndex shifts every position together.
            /// </summary>
            public const int PosIndex = 0;
            public const int PosAppId = PosIndex + 1;
            public const int PosType = PosIndex + 2;
            public const int PosGroup = PosIndex + 3;
            public const int PosName = PosIndex + 4;
            public const int PosDanwei = PosIndex + 5;
            public const int PosSupid = PosIndex + 6;
            public const int PosPid = PosIndex + 7;
            public const int PosPakId = PosIndex + 8;
            public const int PosDiagId = PosIndex + 9;
            public const int PosPakPos = PosIndex + 10;
            public const int PosFomula = PosIndex + 11;
            public const int PosFomulaName = PosIndex + 12;
            public const string KeyIndex = "index";
            public const string KeyAppId = "appid";
            public const string KeyType = "type";
            public const string KeyGroup = "group";
            public const string KeyName = "name";
            public const string KeyDanwei = "danwei";
            public const string KeySupid = "supid";
            public const string KeyPid = "pid";
            public const string KeyPakId = "pakid";
            public const string KeyDiagId = "diagid";
            public const string KeyPakPos = "pakpos";
            public const string KeyFomula = "fomula";
            public const string KeyFomulaName = "fomulaname";
            /// <summary>
            /// Equals PosFomulaName + 1, the number of positions above; adding a field needs this
            /// count raised as well as new Pos and Key constants.
            /// </summary>
            private const int MElementCount = 13;
            public static int ElementCount { get { return MElementCount; } }
        }
    }
}
