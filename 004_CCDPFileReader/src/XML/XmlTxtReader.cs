/*
 * Rebuilds, from the text Xml2Txt writes, a lookup from parent hash to that parent's child
 * records, in file order. LineReader.ReadLine feeds each line to ProcXmlLine, which adds one
 * XmlTxtItem under the line's first field.
 */
using System.Collections.Generic;
using CCDPFileReader.Reader;

namespace CCDPFileReader.xml
{
    public class XmlTxtItem
    {
        public string Name { get; set; }

        public string Attr { get; set; }

        public string N { get; set; }
    }

    /// <summary>
    /// Groups records by parent hash. Lines are split on "|" into four fields, as Xml2Txt writes
    /// them.
    /// </summary>
    public class XmlTxtReader
    {
        /// <summary>
        /// Kept across calls, so reading a second file with the same reader adds to the earlier
        /// groups.
        /// </summary>
        private readonly Dictionary<string, List<XmlTxtItem>> _xmlDatas =
            new Dictionary<string, List<XmlTxtItem>>();

        public Dictionary<string, List<XmlTxtItem>> ReadXml(string path)
        {
            // 读取文件，调用ProcXmlLine逐行处理文件
            LineReader.ReadLine(path, ProcXmlLine);

            return _xmlDatas;
        }

        private void ProcXmlLine(string line)
        {
            if (string.IsNullOrEmpty(line))
            {
                return;
            }

            string[] items = Splitter.split(line, "|", 4);

            string key = items[0];

            // Name, Attr and N take the value, attr and data fields that Xml2Txt.FormatNode
            // writes.
            XmlTxtItem addItem = new XmlTxtItem
            {
                Name = items[1],
                Attr = items[2],
                N = items[3]
            };

            if (_xmlDatas.ContainsKey(key))
            {
                _xmlDatas[key].Add(addItem);
            }
            else
            {
                _xmlDatas.Add(key, new List<XmlTxtItem>() { addItem });
            }
        }
    }
}
