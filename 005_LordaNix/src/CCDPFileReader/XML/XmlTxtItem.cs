/*
 * Loads a text file written by Xml2Txt back into a dictionary that maps each parent hash to its
 * child entries in file order. Each entry keeps the value, attribute and N field of one line. The
 * dictionary belongs to the reader, so repeated ReadXml calls add to it.
 */
using LordaNix.CCDPFileReader.Reader;
using System.Collections.Generic;

namespace LordaNix.CCDPFileReader.xml {
    public class XmlTxtItem {
        public string Name {
            get;
            set;
        }
        public string Attr {
            get;
            set;
        }

        public string N {
            get;
            set;
        }
    }

    public class XmlTxtReader {
        private readonly Dictionary<string, List<XmlTxtItem>> _xmlDatas = new Dictionary<string, List<XmlTxtItem>>();

        public Dictionary<string, List<XmlTxtItem>> ReadXml(string path) {
            LineReader.ReadLine(path, ProcXmlLine);
            return _xmlDatas;
        }

        private void ProcXmlLine(string line) {
            if (string.IsNullOrEmpty(line)) {
                return;
            }
            // Lines must split into at least 4 parts on the "|" separators Xml2Txt writes, or the
            // index access below throws.
            string[] items = Splitter.split(line, "|", 4);
            // The first field is the hash key; Splitter.split removes its spaces and converts
            // full-width characters, and any later field equal to "0" comes back empty.
            string key = items[0];
            XmlTxtItem item = new XmlTxtItem() {
                Name = items[1],
                Attr = items[2],
                N = items[3]
            };
            // Lines sharing a parent hash are appended to one list, keeping the order in which the
            // children were written.
            if (_xmlDatas.ContainsKey(key)) {
                _xmlDatas[key].Add(item);
            } else {
                _xmlDatas.Add(key, new List<XmlTxtItem>() { item });
            }
        }
    }
}
