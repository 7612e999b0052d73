/*
 * Flattens the tree from XMLReader into a UTF-8 text file, writing one line per node depth-first
 * as "parentHash|value|attr|nvalue". The hash is the MD5 of the parent's path, built as "XML"
 * followed by "+value" for each ancestor, so XmlTxtReader can group a node's children under that
 * key.
 */
using LordaNix.CCDPFileReader.Reader;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace LordaNix.CCDPFileReader.xml {
    /// <summary>
    /// XML文件转文本文件
    /// </summary>
    public class Xml2Txt {
        public static bool ConvertXml2Txt(string xmlPath, string txtPath) {
            if (string.IsNullOrEmpty(xmlPath) || string.IsNullOrEmpty(txtPath)) {
                return false;
            }
            XML.XMLReader r = new XML.XMLReader();
            XML.XMLNode root = r.readXML(xmlPath);
            using (StreamWriter txtWriter = new StreamWriter(txtPath, false, Encoding.UTF8)) {
                AddXmlNode(txtWriter, root, "XML");
                txtWriter.Flush();
                txtWriter.Close();
            }
            return true;
        }

        /// <summary>
        /// One MD5 instance is shared by every conversion through this static field.
        /// </summary>
        private static readonly MD5 Md5 = new MD5CryptoServiceProvider();

        private static void AddXmlNode(StreamWriter swriter, XML.XMLNode node, string path) {
            if (node == null) {
                return;
            }
            string md5 = Hash(path);
            if (node.Child.Count > 0) {
                for (int i = 0; i < node.Child.Count; i++) {
                    XML.XMLNode item = node.Child[i];
                    string line = FormatNode(md5, item, i);
                    swriter.WriteLine(line);
                    // Nodes flagged N are not descended into; FormatNode writes their first
                    // child's value in the fourth field instead.
                    if (!item.N) {
                        // Example: the children of top-level node "A" are keyed by the hash of
                        // "XML+A".
                        string childPath = path + "+" + item.Value;
                        AddXmlNode(swriter, item, childPath);
                    }
                }
            }
        }

        private static string Hash(string value) {
            if (string.IsNullOrEmpty(value)) {
                value = "MENU";//根节点值
            }
            // The digest is written as 32 uppercase hex characters with the dashes removed.
            return BitConverter.ToString(Md5.ComputeHash(Encoding.UTF8.GetBytes(value))).Replace("-", "");
        }

        private static string FormatNode(string parentMd5, XML.XMLNode child, int index) {
            if (child == null) {
                return "";
            }
            string attr = "";
            if (!string.IsNullOrEmpty(child.Attr)) {
                attr = child.Attr;
            }
            string nvalue = "";
            // child.N means at least one child exists, so Child[0] can be read.
            if (child.N && !string.IsNullOrEmpty(child.Child[0].Value)) {
                nvalue = child.Child[0].Value;
            }
            return string.Format("{0}|{1}|{2}|{3}", parentMd5, child.Value, attr, nvalue);
        }
    }
}
