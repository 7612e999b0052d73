/*
 * Parses a static-page menu XML file into a tree of FileItems. LoadFromFile accepts a file or a
 * directory, requires exactly one root element whose type is static-page, and turns each menu
 * element into a top-level item indexed 1, 2, 3 and so on. ItemChildren then recurses through
 * child elements, giving each a dotted index and a Parent link. An element whose class is data is
 * not recursed: its first non-empty node child becomes a FileNode and is also written out as the
 * NodesXml string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace LordaNix.CCDPFileReader.cfg.staticpage
{
    public class Loader
    {
        /// <summary>
        /// A file whose root is valid but has no menu elements reports Ok through the callback and
        /// still returns null, so the callback alone does not signal success.
        /// </summary>
        public static List<FileItems> LoadFromFile(string xmlFile, Action<Common.ReturnStatus, string> action)
        {
            if (String.IsNullOrEmpty(xmlFile))
            {
                ExecuteAction(Common.ReturnStatus.Fail, "路径不存在", action);
                return null;
            }
            #region 目录支持
            // Directory mode tries the top-level *.xml files in the order GetFiles returns them,
            // without a callback, and returns the first list built. An empty directory returns
            // null silently. A directory where no file succeeds falls through to the File.Exists
            // check and reports the file-missing message.
            if (Directory.Exists(xmlFile))
            {
                string[] files = Directory.GetFiles(xmlFile, "*.xml", SearchOption.TopDirectoryOnly);
                if (files.Length > 0)
                {
                    foreach (string file in files)
                    {
                        List<FileItems> list = LoadFromFile(file, null);
                        if (list != null)
                        {
                            return list; // success 
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            #endregion
            if (!File.Exists(xmlFile))
            {
                ExecuteAction(Common.ReturnStatus.Fail, "文件不存在", action);
                return null;
            }
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(xmlFile);
                XmlNodeList rootList = doc.GetElementsByTagName(ItemMarks.MarkRoot);
                // GetElementsByTagName searches the whole document, so zero roots and several
                // roots at any depth both count as a format error.
                if (rootList.Count != 1)
                {
                    ExecuteAction(Common.ReturnStatus.Fail, "文件格式错误", action);
                    return null;
                }
                // The cast selects the XmlElement overload, so the attribute name type is looked
                // up case-sensitively while its value is compared ignoring case.
                string fileType = ElementAttribute((XmlElement)rootList[0], ItemMarks.AttrType);
                if (!ItemMarks.TypeStaticPage.Equals(fileType, StringComparison.CurrentCultureIgnoreCase))
                {
                    ExecuteAction(Common.ReturnStatus.Fail, "文件格式错误", action);
                    return null;
                }
                // Ok is sent before the menus are parsed, so an exception after this point sends a
                // Fail as well.
                ExecuteAction(Common.ReturnStatus.Ok, "Load file OK", action);

                // Menu elements are found at any depth, so a menu nested inside another menu also
                // becomes its own top-level item besides being its parent's child.
                XmlNodeList menuList = doc.GetElementsByTagName(ItemMarks.MarkMenu);
                if (menuList.Count > 0)
                {
                    List<FileItems> result = new List<FileItems>();
                    int nextIndex = 1;
                    foreach (XmlElement menu in menuList)
                    {
                        FileItems fit = new FileItems()
                        {
                            Name = ElementName(menu),
                            Attributes = ElementAttributes(menu),
                            Menu = true,
                            Index = String.Format("{0}", nextIndex++),
                            FilePath = xmlFile
                        };
                        ItemChildren(menu, fit);
                        result.Add(fit);
                    }
                    return result;
                }
            }
            catch (Exception e)
            {
                // Malformed XML and any exception during parsing are reported with the exception
                // message; the method then returns null, discarding the items built so far.
                ExecuteAction(Common.ReturnStatus.Fail, "加载配置文件失败：" + e.Message, action);
            }
            return null;
        }
        #region 基本函数
        private static void ExecuteAction(Common.ReturnStatus status,
            string description,
            Action<Common.ReturnStatus, string> action)
        {
            if (action != null)
            {
                action(status, description);
            }
        }
        /// <summary>
        /// 获取Xml文件中元素的name属性值
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private static string ElementName(XmlElement element)
        {
            return ElementAttribute(element, ItemMarks.AttrName);
        }
        /// <summary>
        /// 获取Xml文件中元素的指定属性，如果不存在，返回空串
        /// </summary>
        /// <param name="element"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private static string ElementAttribute(XmlElement element, string key)
        {
            if (element == null || String.IsNullOrEmpty(key))
            {
                return "";
            }
            if (!element.HasAttribute(key))
            {
                return "";
            }
            // Returns InnerXml, so entities such as &amp; stay escaped here. ElementAttributes
            // stores the unescaped Value instead.
            return element.Attributes[key].InnerXml;
        }
        /// <summary>
        /// 获取Xml文件中元素的text值
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private static string ElementText(XmlElement element)
        {
            if (element == null)
            {
                return "";
            }
            // InnerText joins the text of all descendants; the result is trimmed, and
            // whitespace-only text becomes an empty string.
            string text = element.InnerText;
            if (!String.IsNullOrEmpty(text))
            {
                return text.Trim();
            }
            return "";
        }
        /// <summary>
        /// 获取节点属性
        /// </summary>
        /// <param name="node"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        protected static string ElementAttribute(XmlNode node, string key)
        {
            // Unlike the XmlElement overload, this one scans the attributes and matches the name
            // ignoring case, returning the InnerXml of the first match or an empty string.
            if(node==null || String.IsNullOrEmpty(key))
            {
                return "";
            }
            XmlAttributeCollection collections = node.Attributes;
            if (collections == null)
            {
                return "";
            }
            for (int i = 0; i < collections.Count; i++)
            {
                if (collections[i].Name.Equals(key, StringComparison.CurrentCultureIgnoreCase))
                {
                    return collections[i].InnerXml;
                }
            }
            return "";
        }
        /// <summary>
        /// 获取元素属性
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private static Dictionary<string, string> ElementAttributes(XmlElement element)
        {
            // Always returns a dictionary, empty for a null element; keys use the default
            // case-sensitive comparer, so an attribute written Class is not found under class.
            Dictionary<string, string> items = new Dictionary<string, string>();
            if (element == null)
            {
                return items;
            }
            for (int i = 0; i < element.Attributes.Count; i++)
            {
                XmlAttribute item = element.Attributes[i];
                items[item.Name] = item.Value;
            }
            return items;
        }
        #endregion

        #region 解析菜单子项
        private static void ItemChildren(XmlElement element, FileItems fit)
        {
            if (element == null)
            {
                return;
            }
            XmlNodeList children = element.ChildNodes;
            // ChildNodes also counts text and comments; an element with no child nodes at all is a
            // leaf whose Children and Nodes stay null.
            if (children.Count == 0)
            {
                return;
            }
            string clazz = ElementAttribute(element, ItemMarks.AttrClass);
            // This is an exact, case-sensitive match, unlike Common.Compare elsewhere, so
            // class="Data" is recursed as an ordinary item.
            if (clazz == ItemMarks.ClassValueData)
            {
                // ItemNode returns null when no node child has content; the fit.Nodes accesses
                // below then throw, and LoadFromFile reports a load failure for the whole file.
                fit.Nodes = ItemNode(element);

                // Only the Text of each present field is written, in the fixed order address, ecu,
                // hdp, pub, functionId, lic, dev. Attributes are dropped and special characters
                // are escaped. Address 0xD3,0x7 and ecu E alone give
                // <node><address>0xD3,0x7</address><ecu>E</ecu></node>.
                System.IO.StringWriter sw = new System.IO.StringWriter();
                XmlTextWriter writer = new XmlTextWriter(sw);
                writer.Formatting = Formatting.None;

                writer.WriteStartElement("node");
                if (fit.Nodes.Address != null)
                {
                    writer.WriteStartElement("address");
                    writer.WriteString(fit.Nodes.Address.Text);
                    writer.WriteEndElement();
                }
                if (fit.Nodes.Ecu != null)
                {
                    writer.WriteStartElement("ecu");
                    writer.WriteString(fit.Nodes.Ecu.Text);
                    writer.WriteEndElement();
                }
                if (fit.Nodes.Hdp != null)
                {
                    writer.WriteStartElement("hdp");
                    writer.WriteString(fit.Nodes.Hdp.Text);
                    writer.WriteEndElement();
                }
                if (fit.Nodes.Pub != null)
                {
                    writer.WriteStartElement("pub");
                    writer.WriteString(fit.Nodes.Pub.Text);
                    writer.WriteEndElement();
                }
                if (fit.Nodes.FunctionId != null)
                {
                    writer.WriteStartElement("functionId");
                    writer.WriteString(fit.Nodes.FunctionId.Text);
                    writer.WriteEndElement();
                }
                if (fit.Nodes.License != null)
                {
                    writer.WriteStartElement("lic");
                    writer.WriteString(fit.Nodes.License.Text);
                    writer.WriteEndElement();
                }
                if (fit.Nodes.DevFile != null)
                {
                    writer.WriteStartElement("dev");
                    writer.WriteString(fit.Nodes.DevFile.Text);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                fit.NodesXml = sw.ToString();

                // Returning here means the children of a data element never become FileItems.
                return;
            }
            // Numbering restarts at 1 under each parent: the second element child of item 1 gets
            // 1.2, and that child's first child gets 1.2.1; Maker uses these strings as page file
            // names.
            int nextIndex = 1;
            // Comments and text among the children are skipped; only elements become items.
            foreach (XmlElement child in children.OfType<XmlElement>())
            {
                FileItems fitl = new FileItems()
                {
                    Name = ElementAttribute(child, ItemMarks.AttrName),
                    Attributes = ElementAttributes(child),
                    Menu = false,
                    Index = String.Format("{0}.{1}", fit.Index, nextIndex++),
                    Parent = fit,
                    FilePath = fit.FilePath
                };
                ItemChildren(child, fitl);
                // Children stays null for an element without element children, which Maker checks
                // before iterating.
                if (fit.Children == null)
                {
                    fit.Children = new List<FileItems>();
                }
                fit.Children.Add(fitl);
            }
        }
        /// <summary>
        /// 获取data类型节点对应的属性设置
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private static FileNode ItemNode(XmlElement element)
        {
            if (element == null)
            {
                return null;
            }
            XmlNodeList children = element.ChildNodes;
            if (children.Count == 0)
            {
                return null;
            }
            // Only the first node child (matched ignoring case) that has any child nodes,
            // whitespace text included, is parsed. Empty node elements are skipped and any later
            // ones are ignored.
            foreach (XmlElement child in children.OfType<XmlElement>())
            {
                if (child.Name.Equals(ItemMarks.MarkNode, StringComparison.CurrentCultureIgnoreCase))
                {
                    if (child.ChildNodes.Count > 0)
                    {
                        FileNode node = new FileNode()
                        {
                            Address = ParseItemNode(child, ItemMarks.MarkAddr),
                            Ecu = ParseItemNode(child, ItemMarks.MarkEcu),
                            Pub = ParseItemNode(child, ItemMarks.MarkPub),
                            Hdp = ParseItemNode(child, ItemMarks.MarkHdp),
                            FunctionId = ParseItemNode(child, ItemMarks.MarkFunctionId),
                            License = ParseItemNode(child, ItemMarks.MarkLicense),
                            DevFile = ParseItemNode(child, ItemMarks.MarkDevFile)
                        };
                        return node;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 解析具体项
        /// </summary>
        /// <param name="element"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private static ItemNode ParseItemNode(XmlElement element, string key)
        {
            if (element == null || String.IsNullOrEmpty(key))
            {
                return null;
            }
            // The first direct child element whose name matches key ignoring case gives the
            // ItemNode, with its trimmed text and its attributes; with no match the field stays
            // null.
            return element
                        .ChildNodes
                        .OfType<XmlElement>()
                        .Where(xC => Common.Compare(xC.Name, key))
                        .Select(xC => new ItemNode() { Text = ElementText(xC), Attributes = ElementAttributes(xC) })
                        .FirstOrDefault();
        }
        #endregion

        #region 老版本函数，不再使用了
        /// <summary>
        /// 载入菜单
        /// </summary>
        /// <param name="path"></param>
        /// <returns>载入内容</returns>
        public static List<FileItems> LoadFromMenuXml(string path)
        {
            // Unlike directory mode in LoadFromFile, this returns an empty list when no file
            // parses, and null only for a missing directory or one without *.xml files.
            List<FileItems> result = new List<FileItems>();
            if (!Directory.Exists(path))
            {
                return null;
            }
            string[] files = Directory.GetFiles(path, "*.xml", SearchOption.TopDirectoryOnly);
            if (files.Length == 0)
            {
                return null;
            }
            foreach (string file in files)
            {
                List<FileItems> list = LoadFromFile(file, null);
                if (list != null)
                {
                    foreach (FileItems fit in list)
                    {
                        result.Add(fit);
                    }
                    // Only the first file that yields a list contributes items.
                    break;
                }
            }
            return result;
        }

        #endregion
    }
}
