/*
 * Collects shared constants: sex codes, user role codes, the key names used to read configuration
 * values, a business service type code and help source types. The values live as static fields on
 * nested classes, so callers read them as YConstan.Role.RoleAdmin and the like. The instance
 * constructors create objects that hold no state. The Configure and Business fields are plain
 * static, not readonly, so they can be reassigned at run time.
 */
namespace LordaNix.PC_CCDP.common
{
    /// <summary>
    /// 全局静态变量.
    /// </summary>
    public class YConstan
    {
        /// <summary>
        /// 性别.
        /// </summary>
        public static readonly int SexMan = 1; // 男
        public static readonly int SexWoman = 2; // 女
        /// <summary>
        /// Unknown is 0, so an int left at its default value reads as SexUnknown.
        /// </summary>
        public static readonly int SexUnknown = 0; // 未知

        /// <summary>
        /// 角色 RoleAdmin = 0,管理员 RoleNormal = 1,普通用户 RoleSaleman = 2,销售顾问 RoleTechnicalSupport = 3,技术支持.
        /// </summary>
        public class Role
        {
            public Role()
            {
            }

            public static readonly int RoleAdmin = 0;
            public static readonly int RoleNormal = 1;
            public static readonly int RoleSalesman = 2;
            public static readonly int RoleTechnicalSupport = 3;
        }

        /// <summary>
        /// 配置文件属性.
        /// </summary>
        public class Configure
        {
            public Configure()
            {
            }

            public static string HttpHost = "HttpHost";
            public static string HttpPort = "HttpPort";
            public static string HttpName = "HttpName";

            public static string TechHost = "TechHost";
            public static string TechPort = "TechPort";

            public static string DeviceId = "DeviceId";
            public static string DeviceName = "DeviceName";

            public static string LangName = "Language";

            public static string StartDebug = "StartDebug";
            /// <summary>
            /// The field name and the key text differ here: OSS holds the key "Net2".
            /// </summary>
            public static string OSS = "Net2";
            public static string AutoCheckUp = "AutoCheckUp";   // 自动检查app更新.
        }

        /// <summary>
        /// 业务类型.
        /// </summary>
        public class Business
        {
            public Business()
            {
            }

            public static int SrvTypeAntiSteel = 1011;
        }

        public class BusinessHelp
        {
            /// <summary>
            /// These values are declared const, unlike the other fields. They are therefore
            /// compiled into callers and can be used as switch case labels.
            /// </summary>
            public const int HelpTypeFromN = 0;
            public const int HelpTypeFromPicture = 1;
            public BusinessHelp()
            {
            }
        }
    }
}
