/*
 * Collects shared pieces of the static-page generator. These are a culture-aware string comparison
 * that treats null or empty as unequal, a status enum for load callbacks and the template file
 * names. It also holds the placeholder tokens Maker replaces in templates and builders for the
 * query-string links written into generated pages.
 */
using System;

namespace LordaNix.CCDPFileReader.cfg.staticpage
{
    public class Common
    {
        #region 公用基本函数
        /// <summary>
        /// 字符串比较
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="ingore"></param>
        /// <returns></returns>
        public static bool Compare(string a, string b, bool ingore = true)
        {
            // Either side null or empty yields false, so two empty strings never compare equal.
            if (String.IsNullOrEmpty(a) || String.IsNullOrEmpty(b))
            {
                return false;
            }
            // ingore defaults to true, making the comparison case-insensitive under the current
            // culture.
            return a.Equals(b, ingore ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture);
        }
        #endregion

        #region 枚举类
        public enum ReturnStatus
        {
            Ok,
            Fail
        }
        #endregion
        #region 模板相关
        /// <summary>
        /// 模板文件名
        /// </summary>
        public class TemplateFileName
        {
            /// <summary>
            /// 主模板文件名
            /// </summary>
            public static string MainTemplate = "template.html";
            /// <summary>
            /// 图片+文字模板名
            /// </summary>
            public static string ImageTextTemplate = "image-text.html";
            /// <summary>
            /// 文本模板名
            /// </summary>
            public static string TextTemplate = "text.html";
            /// <summary>
            /// 文本+图模板名
            /// </summary>
            public static string TextImageTemplate = "text-image.html";
            /// <summary>
            /// 数据模板名
            /// </summary>
            public static string DataTemplate = "data.html";
        }
        /// <summary>
        /// 模板Key
        /// </summary>
        public class TemplateKey
        {
            /// <summary>
            /// 页面标题关键字
            /// </summary>
            public static string KeyTitle = "{YHTitle}";
            /// <summary>
            /// 页面内容关键字
            /// </summary>
            public static string KeyContent = "{YHContent}";
            /// <summary>
            /// Replaced in the main template by the back link: the parent's page or, for top-level
            /// items, the main page.
            /// </summary>
            public static string KeyBack = "{YHBack}";
            /// <summary>
            /// 图片地址关键字
            /// </summary>
            public static string KeyImage = "{YHImage}";
            /// <summary>
            /// 链接地址关键字
            /// </summary>
            public static string KeyLink = "{YHLink}";
            /// <summary>
            /// 文本关键字
            /// </summary>
            public static string KeyText = "{YHText}";
            /// <summary>
            /// 重定向数据模块
            /// </summary>
            public static string KeyRedirect = "{YHRedirect}";
        }
        /// <summary>
        /// Query-parameter names and fixed page names used to build links between generated pages.
        /// </summary>
        public class LinkerKey
        {
            public static string KeyIndex = "index.html";
            public static string KeyUpper = "upper";
            public static string KeyKey = "key";
            public static string KeyEntry = "entry";
            public static string NodeAddress = "nodeaddress";
            public static string EcuFileName = "dbfilename";
            public static string PubFileName = "publicfilename";
            public static string KeyStatic = "static";
            public static string KeyBusiness = "business";
            public static string KeyApp = "app";
            public static string KeyMain = "main";
            public static string MainPage = "index-ACDP-II.html";
            public static string MakeParameters(string relative,
                string key,
                string entryName,
                string upperUrl,
                string addr,
                string ecu,
                string pub)
            {
                // Values are concatenated as given, without URL encoding; relative ../, key
                // business, entry ADV, upper 1.html, addr 0xD3,0x7, ecu E and pub P give
                // ../index.html?key=business&entry=ADV&upper=1.html&nodeaddress=0xD3,0x7&dbfilename=E&publicfilename=P.
                return relative + KeyIndex + "?"
                          + KeyKey + "=" + key + "&"
                          + KeyEntry + "=" + entryName
                          + "&" + KeyUpper + "=" + upperUrl
                          + "&" + NodeAddress + "=" + addr
                          + "&" + EcuFileName + "=" + ecu
                          + "&" + PubFileName + "=" + pub;
            }
            public static string AddParameters(string url, string key, string entryName)
            {
                // Always starts a new query with ?, so url must not already carry one; 1.2.html
                // with static and ADV gives 1.2.html?key=static&entry=ADV.
                return url + "?" + KeyKey + "=" + key + "&" + KeyEntry + "=" + entryName;
            }
            public static string MakeMainPage(string relative)
            {
                // Goes one level above relative: with ../ the result is
                // ../../index-ACDP-II.html?key=main.
                return relative + "../" + MainPage + "?" + KeyKey + "=" + KeyMain;
            }
        }
        #endregion
    }
}
