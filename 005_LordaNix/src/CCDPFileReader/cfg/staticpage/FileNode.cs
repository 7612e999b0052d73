using System.Collections.Generic;

namespace LordaNix.CCDPFileReader.cfg.staticpage
{
    /// <summary>
    /// 节点内容解析
    ///  <address type="">0xD3,0x7</address>
    ///  <ecu type="static">ADVANCED GT-I_V3</ecu>
    ///  <pub type="static">adv-gt3.i</pub>
    ///  <hdp type="static">C2C Advanced</hdp>
    ///  <functionId type="static">6</functionId>
    ///  <lic type="static">1</lic>
    /// </summary>
    public class FileNode
    {
        /// <summary>
        /// 网络地址
        /// </summary>
        public ItemNode Address;
        /// <summary>
        /// ECU文件
        /// </summary>
        public ItemNode Ecu;
        /// <summary>
        /// 公共方法文件
        /// </summary>
        public ItemNode Pub;
        /// <summary>
        /// 诊断系统
        /// </summary>
        public ItemNode Hdp;
        /// <summary>
        /// 功能ID
        /// </summary>
        public ItemNode FunctionId;
        /// <summary>
        /// 授权标记
        /// </summary>
        public ItemNode License;
        /// <summary>
        /// 使用的开发用ECU文件
        /// </summary>
        public ItemNode DevFile;
    }
    /// <summary>
    /// item 具体内容
    /// </summary>
    public class ItemNode
    {
        /// <summary>
        /// 节点
        /// </summary>
        public string Text;
        /// <summary>
        /// 节点属性
        /// </summary>
        public Dictionary<string, string> Attributes;
    }
}
