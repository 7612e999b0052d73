/*
 * Builds an XMLNode tree from a menu file one text line at a time, matching numbered tags such as
 * <1>…</1> with a regex instead of an XML parser. A numbered tag is placed under the nearest
 * earlier node one level up, and an N tag attaches to the node placed last. The tree root is kept
 * in a field, so a second readXML on the same reader adds to the same tree.
 */
using LordaNix.CCDPFileReader.Reader;
using System;
using System.Text.RegularExpressions;

namespace LordaNix.CCDPFileReader.XML
{
    /// <summary>
    /// Menu.XML的文件读取
    /// </summary>
    public class XMLReader
    {
        ////此正则不识别<N3>、<N5>、<N8>三种写法的最后一个字符，因为他们分别与<N3b>、<N5B>、<N8B>的前四个与第一个字母“b”或“B”相同，暂时没有办法标记出来,后期需要注意一下兼容问题。
        private Regex LinePattern = new Regex("<(\\d+|[Nn])[bB]?(.*?)>(.*?)</\\1[bB]?>");//<N>、<N1>或者<N1b>、<N1B>这样的结构匹配最终结果是<1N>除去<1B>、<1b>中的最后一个字符，
        private XMLNode root = new XMLNode();
        public XMLNode readXML(string path)
        {
            LineReader.ReadLine(path, root, procXmlLine);
            return root;
        }

        /// <summary>
        /// 从node向上遍历查找
        /// </summary>
        /// <param name="node"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        private XMLNode up(XMLNode node, int number)
        {
            // A level-0 entry asks for level -1 and gets the root; a walk that passes the top
            // without finding the level also ends at the root.
            if (number == -1) return root;
            if (node == null) return root;
            if (node.Number == number) return node;
            node = node.Parent;
            return up(node, number);
        }

        private XMLNode procXmlLine(string line, XMLNode root)
        {
            // Here root is the node returned for the previous line, not the tree root field; a
            // line without any tag returns it unchanged.
            if (line == null || string.IsNullOrEmpty(line)) return root;
            XMLNode current = root;
            for (var match = LinePattern.Match(line); match.Success; match = match.NextMatch())
            {
                var grp = match.Groups;
                string N = group(grp, 1);
                string attr = group(grp, 2);
                string content = group(grp, 3);
                // An N tag adds a child to the current node without moving current; int.MaxValue
                // keeps up() from ever stopping on it, and its Mark ends in ".N" or ".n" as
                // written.
                if (N.StartsWith("N", StringComparison.CurrentCultureIgnoreCase))
                {
                    XMLNode newNode = new XMLNode();
                    newNode.Parent = current;
                    newNode.Number = int.MaxValue;
                    newNode.Mark = current.Mark + "." + N;
                    newNode.Value = content;
                    current.Child.Add(newNode);
                    current.N = true;
                    continue;
                }
                // Digits too large for int make number return -1, so that match is ignored.
                int num = number(N);
                if (num >= 0)
                {
                    // Example: with current at a level-2 node, <1>x</1> walks up to its level-0
                    // ancestor and adds x as that ancestor's next child.
                    XMLNode parent = up(current, num - 1);
                    // A level-0 entry whose value already exists at top level is not added again;
                    // the existing entry becomes the current node.
                    if (num == 0 && parent.Child.Count > 0)
                    {
                        XMLNode exsits = null;
                        foreach (var item in parent.Child)
                        {
                            if (item.Value.Equals(content))
                            {
                                exsits = item;
                                break;
                            }
                        }
                        if (exsits != null) { current = exsits; continue; }
                    }
                    XMLNode newNode = new XMLNode();
                    newNode.Parent = parent;
                    newNode.Number = num;
                    newNode.Value = content;
                    // The Mark is the parent's Mark plus the 1-based child position: the second
                    // top-level node is "2" and its first child "2.1". N children count toward
                    // that position.
                    newNode.Mark = (string.IsNullOrEmpty(parent.Mark) ? "" : parent.Mark + ".") + (parent.Child.Count + 1);
                    newNode.Attr = attr;
                    parent.Child.Add(newNode);
                    current = newNode;
                }
            }
            return current;
        }

        private string group(GroupCollection grp, int index)
        {
            try
            {
                // Any exception is turned into an empty string.
                return grp[index].ToString().Trim("\r\n\t ".ToCharArray());
            }
            catch (Exception)
            {
            }
            return "";
        }

        private int number(string N_num)
        {
            try
            {
                return Convert.ToInt32(N_num);
            }
            catch (Exception)
            {
            }
            return -1;
        }
    }
}
