/*
 * Holds the column-name constants for three record layouts. The XML and System groups each expose
 * their keys as one list, built once in a static constructor in a fixed order. ECU pairs each key
 * with a zero-based position and a fixed field count.
 */
using System.Collections.Generic;

namespace CCDPFileReader
{
    public  class Columns
    {
        public  class XML
        {
            public const string KEY_PARENT  = "parent";
            public const string KEY_ITEM    = "item";
            public const string KEY_ATTR    = "attr";
            public const string KEY_N       = "N";

            /// <summary>
            /// Filled by the static constructor before any member of XML is first used. The
            /// property hands out this same list, so an Add or Remove by any caller changes it for
            /// every later reader.
            /// </summary>
            private static List<string> mColumns = null;

            static XML()
            {
                mColumns = new List<string>();
                mColumns.Add(KEY_PARENT);
                mColumns.Add(KEY_ITEM);
                mColumns.Add(KEY_ATTR);
                mColumns.Add(KEY_N);
            }

            public static List<string> Columns
            {
                get
                {
                    return mColumns; 
                }
            }
        }


        public class ECU
        {
            /// <summary>
            /// Each Pos constant is the zero-based index of the field whose Key constant has the
            /// same suffix. For example, PosName 4 goes with KeyName "name".
            /// </summary>
            public const int PosIndex       = 0;
            public const int PosAppId       = 1;
            public const int PosType        = 2;
            public const int PosGroup       = 3;
            public const int PosName        = 4;
            public const int PosDanwei      = 5;
            public const int PosSupid       = 6;
            public const int PosPid         = 7;
            public const int PosPakId       = 8;
            public const int PosDiagId      = 9;
            public const int PosPakPos      = 10;
            public const int PosFomula      = 11;
            public const int PosFomulaName  = 12;

            public const string KeyIndex        = "index";
            public const string KeyAppId        = "appid";
            public const string KeyType         = "type";
            public const string KeyGroup        = "group";
            public const string KeyName         = "name";
            public const string KeyDanwei       = "danwei";
            public const string KeySupid        = "supid";
            public const string KeyPid          = "pid";
            public const string KeyPakId        = "pakid";
            public const string KeyDiagId       = "diagid";
            public const string KeyPakPos       = "pakpos";
            public const string KeyFomula       = "fomula";
            public const string KeyFomulaName   = "fomulaname";

            /// <summary>
            /// Equals the number of Pos constants, 0 through 12, so a row of this layout has 13
            /// fields. Adding a field means raising this value as well.
            /// </summary>
            private const int MElementCount = 13;

            public static int ElementCount
            {
                get { return MElementCount; }
            }

        }


        public class System
        {
            public const string KEY_INDEX           = "idx";
            public const string KEY_SYSTEMNAME      = "systemname";
            public const string KEY_SYSTEMID        = "systemid";
            public const string KEY_NODEADDRESS     = "nodeaddress";

            public static List<string> Columns
            {
                get
                {
                    return mColumns; 
                }
            }

            /// <summary>
            /// Declared after the property but set by the static constructor, which runs before
            /// Columns can be read. The list order is idx, systemname, systemid, nodeaddress.
            /// </summary>
            private static List<string> mColumns = null;

            static System()
            {
                mColumns = new List<string>();
                mColumns.Add(KEY_INDEX);
                mColumns.Add(KEY_SYSTEMNAME);
                mColumns.Add(KEY_SYSTEMID);
                mColumns.Add(KEY_NODEADDRESS);
            }

            
        }

    }
}
