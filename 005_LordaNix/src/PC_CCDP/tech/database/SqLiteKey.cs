/*
 * Groups fixed string names used as database keys: TecMy for the technician's own profile fields,
 * TecKeyVal for the key and value column names of a key-value store, and SqliteField for the time
 * zone and message silence settings. All values are static readonly, so they are read without
 * creating instances of these classes.
 */
namespace LordaNix.PC_CCDP.tech.database
{
    /// <summary>
    /// 数据库键值
    /// </summary>
    public class SqLiteKey
    {

        public SqLiteKey()
        {

        }
        /// <summary>
        /// 技师自身内容库键值
        /// </summary>
        public class TecMy
        {
            public TecMy()
            {

            }
            /// <summary>
            /// The stored name for the Id field is "KId", not "Id".
            /// </summary>
            public static readonly string KeyId = "KId";

            public static readonly string KeyNickName = "NickName";

            public static readonly string KeyIcon = "Icon";

            public static readonly string KeyTempToken = "TempToken";

            public static readonly string KeyRongToken = "RongToken";

            public static readonly string KeyRole = "Role";

            public static readonly string UnionId = "UnionId";
            //角色数组
            public static readonly string RoleIds = "RoleIds";
            //服务端ID
            public static readonly string SellServerId = "SellServerId";
        }

        public class TecKeyVal
        {
            public TecKeyVal()
            {

            }
            /// <summary>
            /// 键值库中键名称
            /// </summary>
            public static readonly string KeyKey = "sKey";
            /// <summary>
            /// 键值对中数据
            /// </summary>
            public static readonly string KeyVal = "sVal";
        }
    }



    /// <summary>
    /// 其他数据域名
    /// </summary>
    public class SqliteField
    {
        public SqliteField()
        {

        }
        /// <summary>
        /// 存储时区
        /// </summary>
        public static readonly string KeyZone = "kZone";
        /// <summary>
        /// 消息静默
        /// </summary>
        public static readonly string KeySilence = "kSilence";
    }
}
