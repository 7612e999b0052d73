/*
 * Parses text lines holding tag pairs such as <0>..</0>, <1b>..</1b> and <N>..</N> into a tree of
 * XMLNode. A tag's number is its depth below a shared root. readXML passes the root and
 * procXmlLine to LineReader.ReadLine. procXmlLine handles every tag pair in a line: it finds the
 * parent of each numbered tag with up, and returns the last node it created or reused. N tags
 * leave the current node unchanged; they add a data child to it and set its N flag.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CCDPFileReader.Reader;

namespace CCDPFileReader.XML
{
    public class XMLNode
    {
        public XMLNode Parent
        {
            get; set;
        }
        public List<XMLNode> Child
        {
            get; set;
        }
        /// <summary>
        /// Depth of the node: -1 for the root, 0 for top-level tags, and int.MaxValue for N data
        /// nodes.
        /// </summary>
        public int Number
        {
            get; set;
        }
        /// <summary>
        /// Dotted path of 1-based sibling positions, e.g. "1.2" for the second child of the first
        /// top-level node. An N data node gets its parent's Mark plus ".N" or ".n".
        /// </summary>
        public string Mark
        {
            get; set;
        }
        public string Attr
        {
            get; set;
        }
        public string Value
        {
            get; set;
        }
        /// <summary>
        /// Set once the node has received an N data child. Xml2Txt then writes its first child's
        /// value and does not descend into it.
        /// </summary>
        public bool N
        {
            get; set;
        }

        public XMLNode()
        {
            Parent = null;
            Child = new List<XMLNode>();
            Number = -1;
            Mark = "";
            Attr = "";
            Value = "";
            N = false;
        }
    }

    public class XMLReader
    {
        /// <summary>
        /// Matches &lt;d&gt;text&lt;/d&gt;, &lt;db&gt;text&lt;/db&gt; or &lt;N&gt;text&lt;/N&gt;.
        /// Group 1 must repeat in the closing tag. Attributes are everything after the tag number
        /// up to the first "&gt;", and the value ends at the first matching closing tag.
        /// </summary>
        private Regex LinePattern = new Regex(@"<(\d+|[Nn])[bB]?(.*?)>(.*?)</\1[bB]?>");

        /// <summary>
        /// Kept for the life of the reader. up returns it whenever no matching parent is found, and
        /// readXML returns it.
        /// </summary>
        private XMLNode root = new XMLNode();

        public XMLNode readXML(string path)
        {
            LineReader.ReadLine(path, root, procXmlLine);

            return root;
        }

        /// <summary>
        /// Walks from node toward the root until a node's Number equals number; from a depth-3 node
        /// with number 1 it stops at the depth-1 ancestor. A number of -1 (tag 0), or running past
        /// the top, gives the root field. So a tag that skips levels, such as &lt;5&gt; right after
        /// &lt;1&gt;, hangs from the root.
        /// </summary>
        private XMLNode up(XMLNode node, int number)
        {
            if (number == -1 || node == null)
            {
                return root;
            }

            if (node.Number == number)
            {
                return node;
            }

            node = node.Parent;

            return up(node, number);
        }

        private XMLNode procXmlLine(string line, XMLNode root)
        {
            if (line == null || string.IsNullOrEmpty(line))
            {
                return root;
            }

            // Placement starts from the node passed in, not from the root field.
            XMLNode curDataItem = root;

            // For "<0>A</0><1>B</1><N>x</N>" on an empty tree, A becomes a root child with Mark
            // "1", B its child with Mark "1.1", and x a data child of B with Mark "1.1.N", which
            // flags B.
            for (Match m = LinePattern.Match(line); m.Success; m = m.NextMatch())
            {
                GroupCollection grp = m.Groups;
                string t_num = group(grp, 1);
                string t_attr = group(grp, 2);
                string t_val = group(grp, 3);

                if (t_num.StartsWith("N", StringComparison.CurrentCultureIgnoreCase))
                {
                    XMLNode dataItem = new XMLNode();
                    dataItem.Parent = curDataItem;
                    dataItem.Number = int.MaxValue;
                    dataItem.Mark = curDataItem.Mark + "." + t_num;
                    dataItem.Value = t_val;
                    curDataItem.Child.Add(dataItem);
                    curDataItem.N = true;
                    continue;
                }

                int num = number(t_num);
                // Digits too large for an int come back from number as -1, and the tag is skipped.
                if (num < 0)
                {
                    continue;
                }

                XMLNode upNode = up(curDataItem, num - 1);

                // The value comparison is exact and case-sensitive. Deeper tags are never merged,
                // so two <1>B</1> under one parent give two nodes.
                if (num == 0)
                {
                    XMLNode Exist = null;

                    if (upNode.Child.Count > 0)
                    {
                        foreach (var dt in upNode.Child)
                        {
                            if (dt.Value.Equals(t_val))
                            {
                                Exist = dt;
                                break;
                            }
                        }
                    }

                    // A repeated top-level value is not added again; the existing node becomes
                    // the current one.
                    if (Exist != null)
                    {
                        curDataItem = Exist;
                        continue;
                    }
                }

                XMLNode node = new XMLNode();
                node.Parent = upNode;
                node.Number = num;
                node.Value = t_val;
                // Position is counted before the Add, so it is 1-based: a third child of "2" gets
                // "2.3". The root's empty Mark gives top-level nodes plain "1", "2" and so on.
                node.Mark = (string.IsNullOrEmpty(upNode.Mark) ? "" : upNode.Mark + ".") + (upNode.Child.Count + 1);
                node.Attr = t_attr;
                upNode.Child.Add(node);

                curDataItem = node;
            }

            return curDataItem;
        }

        /// <summary>
        /// Trims CR, LF, tab and space from the captured text; any exception gives "".
        /// </summary>
        private string group(GroupCollection grp, int index)
        {
            try
            {
                return grp[index].ToString().Trim("\r\n\t ".ToCharArray());
            }
            catch (Exception ex)
            {
                // ignored
            }
            return "";
        }

        /// <summary>
        /// Convert.ToInt32 throws on text that is not a plain int, including overflow. That case
        /// maps to -1, which procXmlLine skips.
        /// </summary>
        private int number(string N_num)
        {
            try
            {
                return Convert.ToInt32(N_num);
            }
            catch (Exception ex)
            {
                // ignored
            }

            return -1;
        }

    }
}
