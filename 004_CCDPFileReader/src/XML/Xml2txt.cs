/*
 * Flattens the XMLReader tree into a UTF-8 text file with one line per node, in depth-first order.
 * Each line is "parentHash|value|attr|data". parentHash is the MD5, as 32 uppercase hex digits, of
 * the "+"-joined path of values from "XML" down to the parent. Nodes flagged N are written but not
 * descended into, and their first child's value fills the data field.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using CCDPFileReader.XML;

namespace CCDPFileReader.xml
{
    public class Xml2Txt
    {
        private static readonly MD5 Md5 = new MD5CryptoServiceProvider();

        public static bool ConvertXml2Txt(string xmlPath, string txtPath)
        {
            if (string.IsNullOrEmpty(xmlPath) || string.IsNullOrEmpty(txtPath))
            {
                return false;
            }

            var mXMLReader = new XMLReader();
            var root = mXMLReader.readXML(xmlPath);

            // Passing false replaces any existing file at txtPath.
            using (var writer = new StreamWriter(txtPath, false, Encoding.UTF8))
            {
                AddXmlNode(writer, root, "XML");
                writer.Flush();
                writer.Close();
            }

            return true;
        }

        private static void AddXmlNode(StreamWriter swriter, XMLNode node, string path)
        {
            if (node == null)
            {
                return;
            }

            // 将路径进行Hash
            var md5 = Hash(path);
            
            if (node.Child.Count <= 0)
            {
                return;
            }

            foreach (var child in node.Child)
            {
                var content = FormatNode(md5, child, node.Child.IndexOf(child));
                swriter.WriteLine(content);

                if (child.N)
                {
                    continue;
                }

                // Children of the root are keyed by Hash("XML") and children of a value A by
                // Hash("XML+A"). Identical value paths therefore share one key.
                var childPath = path + "+" + child.Value;
                AddXmlNode(swriter, child, childPath);
            }
        }

        private static string Hash(string value)
        {
            // 根结点的时候创建
            if (string.IsNullOrEmpty(value))
            {
                value = "MENU";
            }

            var bytes = Md5.ComputeHash(Encoding.UTF8.GetBytes(value));

            return BitConverter.ToString(bytes).Replace("-", "");
        }

        private static string FormatNode(string parentMd5, XMLNode child, int index)
        {
            if (child == null)
            {
                return "";
            }

            var attr = "";
            if (!string.IsNullOrEmpty(child.Attr))
            {
                attr = child.Attr;
            }

            var dataArray = "";
            // N is set only together with adding a child, so Child[0] exists whenever N is true.
            if (child.N && !string.IsNullOrEmpty(child.Child[0].Value))
            {
                dataArray = child.Child[0].Value;
            }

            return string.Format("{0}|{1}|{2}|{3}", parentMd5, child.Value, attr, dataArray);
        }
    }
}
