/*
 * Models one node of the menu tree that XMLReader builds. Each node links to its parent and
 * ordered children and carries a level number, a dotted position mark, an attribute string and a
 * content value. GetXmlNodeInfo splits the first child's comma-separated value into address, ecu
 * and pub parts, writes them to the shared DeviceManager.Manager and returns them together.
 */
using LordaNix.PC_CCDP.device;
using static PC_Update.tools.YTool;
using System.Collections.Generic;

namespace LordaNix.CCDPFileReader.XML
{
    /// <summary>
    /// Menu.XML的一个节点
    /// </summary>
    public class XMLNode
    {
        /// <summary>
        /// 一级节点的父节点默认为null
        /// </summary>
        public XMLNode Parent { get; set; }

        /// <summary>
        /// 可能为空，为空时在Mark中会置为“.1.2.3.4”这样的格式
        /// </summary>
        public List<XMLNode> Child { get; set; }
        /// <summary>
        /// 可能为空
        /// </summary>
        public int Number { get; set; }
        /// <summary>
        /// 一定存在
        /// </summary>
        public string Mark { get; set; }
        /// <summary>
        /// 可能为空
        /// </summary>
        public string Attr { get; set; }
        /// <summary>
        /// 可能为空
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// 是否有N节点
        /// </summary>
        public bool N { get; set; }
        public string MenuTitle { get; set; }
        public XMLNode()
        {
            Parent = null;
            Child = new List<XMLNode>();
            // -1 marks a node without a level, such as the tree root; XMLReader.up returns the
            // root for -1.
            Number = -1;
            Mark = "";
            Attr = "";
            Value = "";
            N = false;
        }

        public XMLNodeInfo GetXmlNodeInfo()
        {
            // Child must hold at least one node or this throws; for a value "A, B ,C" address is
            // "A", ecu "B" and pub "C" after trimming.
            string value = Child[0].Value;
            string[] datas = value.Split(",".ToCharArray());
            string address = YArray.AtItem(datas, 0, "").Trim();
            string ecu = YArray.AtItem(datas, 1, "").Trim();
            string pub = YArray.AtItem(datas, 2, "").Trim();
            // Every call overwrites the shared manager state before the info object is built.
            DeviceManager.Manager.NodeAddress = address;
            DeviceManager.Manager.NodePubFile = pub;
            DeviceManager.Manager.NodeEcuFile = ecu;
            return new XMLNodeInfo
            {
                value = value,
                datas = datas,
                address = address,
                ecu = ecu,
                pub = pub
            };
        }
    }

    public class XMLNodeInfo {
        public string value;
        public string[] datas;
        public string address;
        public string ecu;
        public string pub;
    }
}
