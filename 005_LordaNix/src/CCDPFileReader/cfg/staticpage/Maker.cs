/*
 * Generates static HTML pages from the FileItems tree built by Loader. For each top-level item,
 * Make derives RelativeDirectory and a ../ prefix from the item's dir attribute. It writes one
 * page per non-data item by filling the main template with one class-template fragment per child,
 * then copies the img files, the template's res folder and the menu XML into
 * PagePath/RelativeDirectory. TemplatePath, PagePath and MenuXml must be set before Make; Prefix,
 * RelativeDirectory and RelativeDirectoryLevel are shared state that Make rewrites per item and
 * the private generators read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LordaNix.CCDPFileReader.cfg.staticpage
{
    public class Maker
    {
        public string MenuXml { get; set; }
        public string TemplatePath { get; set; }
        public string PagePath { get; set; }
        public List<FileItems> Items { get; set; }
        /// <summary>
        /// Set from the first top-level item's Name when empty and kept for the rest of the run;
        /// every generated link carries it as the entry value.
        /// </summary>
        public string Prefix { get; set; }
        public string RelativeDirectory { get; set; }
        /// <summary>
        /// One ../ more than the depth of RelativeDirectory; used to reach index.html and the main
        /// page from a generated page.
        /// </summary>
        public string RelativeDirectoryLevel { get; set; }
        /// <summary>
        /// Receives messages about templates that could not be loaded.
        /// </summary>
        public Action<string> Action { get; set; }
        /// <summary>
        /// 开始解析文件
        /// </summary>
        /// <returns></returns>
        public bool Make()
        {
            // Returns false only for a null list; template failures go to Action and still end in
            // true, while I/O exceptions propagate.
            if (Items == null)
            {
                return false;
            }

            foreach (FileItems item in Items)
            {
                if (String.IsNullOrEmpty(Prefix))
                {
                    Prefix = item.Name;
                }
                RelativeDirectory = item.Attr(ItemMarks.AttrDirectory);
                if (String.IsNullOrEmpty(RelativeDirectory))
                {
                    // Without a dir attribute, pages go straight into PagePath and the prefix is a
                    // single ../.
                    RelativeDirectory = "";
                    RelativeDirectoryLevel = "../";
                }
                else
                {
                    // Example: dir a/b/ trims to a/b and splits into 2 parts, giving ../../ plus
                    // one more, so ../../../; a//b counts 3 parts because empty segments are kept.
                    int level = RelativeDirectory.Trim("/\\".ToCharArray()).Split("/\\".ToCharArray()).Length;
                    RelativeDirectoryLevel = "";
                    while (level-- > 0)
                    {
                        RelativeDirectoryLevel += "../";
                    }
                    RelativeDirectoryLevel += "../";
                }
                // These four steps read the RelativeDirectory set above, so they must run inside
                // the same iteration.
                MakeHtml(item); // 遍历解析主菜单
                CopyImage(item); // 遍历复制图标相关资源
                SynchronizeTemplateResource(); // 同步模板资源信息
                // 复制MENUXML 
                CopyMenuXml();
            }
            return true;
        }
        /// <summary>
        /// 复制MenuXML文件，用于提供主程序读取
        /// </summary>
        public void CopyMenuXml()
        {
            string fullpath = MenuXml;
            FileInfo fi = new FileInfo(fullpath);
            // The same menu file is copied into PagePath/RelativeDirectory for every top-level
            // item, replacing any earlier copy.
            string itemPath = Path.Combine(PagePath, RelativeDirectory).Replace("\\", "/");
            Directory.CreateDirectory(itemPath);
            XCopy(fullpath, "", fi.Name, itemPath);
        }
        /// <summary>
        /// 同步模板使用到的资源
        /// </summary>
        /// <returns></returns>
        public bool SynchronizeTemplateResource()
        {
            string resPath = Path.Combine(TemplatePath, "res"); // 获取资源目录地址
            string templatePath = TemplatePath.Replace("\\", "/").TrimEnd('/');
            resPath = resPath.Replace("\\", "/");
            if (Directory.Exists(resPath))
            {
                string itemPath = Path.Combine(PagePath, RelativeDirectory).Replace("\\", "/");
                string[] all = Directory.GetFiles(resPath, "*.*", SearchOption.AllDirectories);
                if (all.Length == 0)
                {
                    return true;
                }
                foreach (string one in all)
                {
                    string fileName = new FileInfo(one).Name;
                    // Strips the template path and the file name to leave the subfolder:
                    // TemplatePath C:/t and file C:/t/res/css/a.css give /res/css/, so the file
                    // lands at itemPath/res/css/a.css.
                    string relativeName = one.Replace("\\", "/").Replace(templatePath, "").Replace(fileName, "");
                    XCopy(one, relativeName, fileName, itemPath);
                }
            }
            return true;
        }
        #region
        /// <summary>
        /// 生成HTML文件
        /// </summary>
        /// <param name="item"></param>
        private void MakeHtml(FileItems item)
        {
            if (item == null)
            {
                return;
            }
            // The dictionary is indexed directly, so an item without a class attribute throws
            // KeyNotFoundException out of Make.
            string clazz = item.Attributes[ItemMarks.AttrClass];
            if (Common.Compare(clazz, ItemMarks.ClassValueImageText))
            {
                MakeImageText(item);
            }
            else if (Common.Compare(clazz, ItemMarks.ClassValueImage))
            {
                MakeImage(item);
            }
            else if (Common.Compare(clazz, ItemMarks.ClassValueText))
            {
                MakeText(item);
            }
            else if (Common.Compare(clazz, ItemMarks.ClassValueTextImage))
            {
                MakeTextImage(item);
            }
            else if (Common.Compare(clazz, ItemMarks.ClassValueData))
            {// 数据 do nothing
            }
            else
            {
                // Any other class value is used as a template name and loaded from TemplatePath as
                // value.html.
                MakeFromClass(item, clazz);
            }
            // 执行下层目录
            if (item.Children != null)
            {
                // Pages are written depth-first, each parent before its children.
                foreach (FileItems itemChild in item.Children)
                {
                    MakeHtml(itemChild);
                }
            }
        }
        /// <summary>
        /// 生成图文结合的html
        /// </summary>
        /// <param name="item"></param>
        private void MakeImageText(FileItems item)
        {
            ReplaceDynamicPlacehold(item, ItemMarks.ClassValueImageText);
        }
        /// <summary>
        /// 图片
        /// </summary>
        /// <param name="item"></param>
        private void MakeImage(FileItems item)
        {
            ReplaceDynamicPlacehold(item, ItemMarks.ClassValueImage);
        }
        /// <summary>
        /// 文本
        /// </summary>
        /// <param name="item"></param>
        private void MakeText(FileItems item)
        {
            ReplaceDynamicPlacehold(item, ItemMarks.ClassValueText);
        }
        private void MakeTextImage(FileItems item)
        {
            ReplaceDynamicPlacehold(item, ItemMarks.ClassValueTextImage);
        }
        protected void MakeData(FileItems item)
        {

        }
        /// <summary>
        /// 指定的class值填充
        /// </summary>
        /// <param name="item"></param>
        /// <param name="clazz"></param>
        private void MakeFromClass(FileItems item, string clazz)
        {
            ReplaceDynamicPlacehold(item, clazz);
        }
        private void ReplaceDynamicPlacehold(FileItems item, string clzName)
        {
            // Both templates are read from disk again for every page.
            string main = LoadMainHtml();
            if (String.IsNullOrEmpty(main))
            {
                // On a missing or empty template only a message is sent; no page is written, and
                // MakeHtml still visits the children.
                ShowAction("加载" + Common.TemplateFileName.MainTemplate + "模板失败");
                return;
            }
            // 替换成实际的值
            string template = LoadClassNameHtml(clzName);
            if (String.IsNullOrEmpty(template))
            {
                ShowAction("加载" + clzName + ".html" + "模板失败");
                return;
            }
            StringBuilder sb = new StringBuilder();
            // 具体替值
            if (item.Children != null)
            {
                foreach (FileItems itemChild in item.Children)
                {// 遍历子集
                    string oneContent = template;
                    // A data child links to index.html with key=business, this page's file as
                    // upper, and the child's address, ecu and pub texts. All three must be present
                    // or a NullReferenceException is thrown. The child's name also fills the
                    // redirect placeholder.
                    if (Common.Compare(itemChild.Attributes[ItemMarks.AttrClass], ItemMarks.ClassValueData))
                    {
                        oneContent = oneContent.Replace(Common.TemplateKey.KeyRedirect, itemChild.Name);
                        string url = Common.LinkerKey.MakeParameters(RelativeDirectoryLevel,
                            Common.LinkerKey.KeyBusiness,
                            Prefix,
                            Linker(item),
                            itemChild.Nodes.Address.Text,
                            itemChild.Nodes.Ecu.Text,
                            itemChild.Nodes.Pub.Text);
                        oneContent = oneContent.Replace(Common.TemplateKey.KeyLink, url);
                    }
                    else
                    {
                        // Other children link to their own page: index 1.2 gives
                        // 1.2.html?key=static&entry= followed by Prefix.
                        oneContent = oneContent.Replace(Common.TemplateKey.KeyRedirect, "");
                        oneContent = oneContent.Replace(Common.TemplateKey.KeyLink,
                            Common.LinkerKey.AddParameters(Linker(itemChild),
                            Common.LinkerKey.KeyStatic,
                            Prefix));

                    }
                    /// 设置显示的文本
                    oneContent = oneContent.Replace(Common.TemplateKey.KeyText, itemChild.Name);
                    if (itemChild.Attributes.ContainsKey(ItemMarks.AttrImg))
                    {
                        // The img attribute is inserted as written; CopyImage places the file at
                        // the same relative path under the output folder.
                        oneContent = oneContent.Replace(Common.TemplateKey.KeyImage, itemChild.Attributes[ItemMarks.AttrImg]);
                    }
                    else
                    {
                        oneContent = oneContent.Replace(Common.TemplateKey.KeyImage, "");
                    }

                    // Fragments are concatenated in child order to fill the content placeholder.
                    sb.Append(oneContent);
                }
            }
            // 最终替换
            main = main.Replace(Common.TemplateKey.KeyContent, sb.ToString()); // 内容
            main = main.Replace(Common.TemplateKey.KeyTitle, item.Name);
            if (item.Parent != null)
            {
                main = main.Replace(Common.TemplateKey.KeyBack,
                    Common.LinkerKey.AddParameters(Linker(item.Parent), Common.LinkerKey.KeyStatic, Prefix));
            }
            else
            {
                // Top-level items go back to the main page: level ../ gives
                // ../../index-ACDP-II.html?key=main.
                main = main.Replace(Common.TemplateKey.KeyBack, Common.LinkerKey.MakeMainPage(RelativeDirectoryLevel));
            }
            // The page is written to PagePath/RelativeDirectory/<Index>.html, such as 1.2.html for
            // item 1.2.
            WriteToHtml(Path.Combine(PagePath, Path.Combine(RelativeDirectory, Linker(item))), main);
        }
        private string Linker(FileItems item)
        {
            return item.Index + ".html";
        }
        private void ShowAction(string description)
        {
            if (Action != null)
            {
                Action(description);
            }
        }
        #endregion
        #region 读取模板
        private string LoadMainHtml()
        {
            return LoadFromHtml(Path.Combine(TemplatePath, Common.TemplateFileName.MainTemplate));
        }
        private string LoadClassNameHtml(string className)
        {
            return LoadFromHtml(Path.Combine(TemplatePath, className + ".html"));
        }
        private static string LoadFromHtml(string html)
        {
            // Returns an empty string for a missing file, which callers treat as a load failure;
            // files are read as UTF-8.
            if (String.IsNullOrEmpty(html))
            {
                return "";
            }
            if (!File.Exists(html))
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            using (StreamReader sr = new StreamReader(html, Encoding.UTF8))
            {
                sb.Append(sr.ReadToEnd());
                sr.Close();
            }
            return sb.ToString();
        }
        #endregion

        #region
        private static void WriteToHtml(string file, string content)
        {
            if (String.IsNullOrEmpty(file) || String.IsNullOrEmpty(content))
            {
                return;
            }
            // An existing file is deleted first and its directory is created if needed;
            // StreamWriter(string) writes UTF-8, and WriteLine adds a trailing newline.
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            FileInfo fi = new FileInfo(file);
            string dir = fi.DirectoryName;
            if (!String.IsNullOrEmpty(dir))
            {
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
            }
            using (StreamWriter sw = new StreamWriter(file))
            {
                sw.WriteLine(content);
                sw.Close();
            }
        }
        #endregion
        #region 复制图片到图片目录
        private void CopyImage(FileItems item)
        {
            if (item.Attributes.ContainsKey(ItemMarks.AttrImg))
            {
                string img = item.Attributes[ItemMarks.AttrImg];
                if (!String.IsNullOrEmpty(img))
                {
                    string path = item.FilePath;
                    if (!String.IsNullOrEmpty(path))
                    {
                        FileInfo fi = new FileInfo(path);
                        string dir = fi.DirectoryName;
                        if (String.IsNullOrEmpty(dir))
                        {
                            return;
                        }
                        // img is resolved relative to the directory of the menu XML the item came
                        // from.
                        string itemPath = Path.Combine(dir, img);
                        itemPath = itemPath.Replace("\\", "/");
                        FileInfo fiImg = new FileInfo(itemPath);
                        // relative name ..//adv-gt/a.png
                        string relativeName = img.Replace("\\", "/").Replace(fiImg.Name, "");
                        if (!relativeName.StartsWith("/"))
                        {
                            relativeName = "/" + relativeName;
                        }
                        if (File.Exists(itemPath))
                        {
                            XCopy(itemPath, relativeName, fiImg.Name, Path.Combine(PagePath, RelativeDirectory));
                        }
                    }
                }
            }
            // Recurses over the whole subtree, data items included.
            if (item.Children != null)
            {
                foreach (FileItems child in item.Children)
                {
                    CopyImage(child);
                }
            }
        }
        #endregion
        #region
        /// <summary>
        /// 复制文件
        /// </summary>
        /// <param name="src"></param>
        /// <param name="relativepath"></param>
        /// <param name="filename"></param>
        /// <param name="dst"></param>
        private void XCopy(string src, string relativepath, string filename, string dst)
        {
            // Does nothing when the source, the destination or the file name is empty.
            if (String.IsNullOrEmpty(src) || String.IsNullOrEmpty(dst) || String.IsNullOrEmpty(filename))
            {
                return;
            }
            String dir;
            if (!String.IsNullOrEmpty(relativepath))
            {
                // dst and relativepath are joined by plain concatenation, so relativepath needs a
                // leading separator, as CopyImage and the res copy provide.
                dir = dst + relativepath;
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
            }
            else
            {
                dir = dst;
            }
            String file = Path.Combine(dir, filename);
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            File.Copy(src, file, true);
        }
        #endregion
    }
}
