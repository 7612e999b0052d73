using System;
using System.Collections.Generic;

namespace LordaNix.CCDPFileReader.cfg.staticpage
{
    /// <summary>
    /// 静态页面下使用的文件节点信息
    /// </summary>
    public class FileItems
    {
        /// <summary>
        /// 索引信息
        /// </summary>
        public string Index;
        /// <summary>
        /// 界面节点名称
        /// </summary>
        public string Name;
        /// <summary>
        /// XML元素属性
        /// </summary>
        public Dictionary<string, string> Attributes;
        /// <summary>
        /// 是否是菜单
        /// </summary>
        public bool Menu;
        /// <summary>
        /// 子节点信息
        /// </summary>
        public List<FileItems> Children;
        /// <summary>
        /// 数据节点
        /// </summary>
        public FileNode Nodes;
        /// <summary>
        /// 节点数据XML串
        /// </summary>
        public string NodesXml;
        /// <summary>
        /// 父级节点
        /// </summary>
        public FileItems Parent;
        /// <summary>
        /// 加载文件路径
        /// </summary>
        public string FilePath;
        /// <summary>
        /// 访问属性
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string Attr(string key)
        {
            if (Attributes == null)
            {
                return "";
            }
            if (!Attributes.ContainsKey(key))
            {
                return "";
            }
            return Attributes[key];
        }
        /// <summary>
        /// 是否可见
        /// </summary>
        public bool Visible { get; set; }
    }
}
