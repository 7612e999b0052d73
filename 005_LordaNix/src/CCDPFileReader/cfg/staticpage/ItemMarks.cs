/*
 * Names the XML elements, attributes and attribute values that Loader reads from a menu file and
 * that Maker compares against when choosing a template.
 */
namespace LordaNix.CCDPFileReader.cfg.staticpage
{
    /// <summary>
    /// 文件中使用到的标记
    /// </summary>
    public class ItemMarks
    {
        public static string MarkRoot = "root";
        public static string MarkMenu = "menu";
        public static string MarkItem = "item";
        public static string MarkNode = "node";
        public static string MarkAddr = "address";
        public static string MarkEcu = "ecu";
        public static string MarkPub = "pub";
        public static string MarkHdp = "hdp";
        /// <summary>
        /// These field element names are matched ignoring case among the children of a node
        /// element.
        /// </summary>
        public static string MarkFunctionId = "functionId";
        public static string MarkLicense = "lic";
        public static string MarkDevFile = "dev";
        public static string AttrDirectory = "dir";    // 菜单目录
        public static string AttrName = "name";
        public static string AttrClass = "class";
        public static string AttrImg = "img";
        public static string AttrHelp = "help";
        public static string AttrType = "type";
        public static string AttrEntry = "entry";
        public static string AttrPrivate = "private";
        /// <summary>
        /// The root element's type attribute must equal this, ignoring case, or Loader rejects the
        /// file.
        /// </summary>
        public static string TypeStaticPage = "static-page";
        /// <summary>
        /// Class values; every one except data is also the base name of a template file, loaded as
        /// the value plus .html.
        /// </summary>
        public static string ClassValueImageText = "image-text";
        public static string ClassValueImage = "image";
        public static string ClassValueText = "text";
        public static string ClassValueTextImage = "text-image";
        public static string ClassValueData = "data";
        public static string ValueTrue = "true";
        public static string ValueFalse = "false";
    }
}
