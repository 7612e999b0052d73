/*
 * Keeps one shared set of diagnosis resources in memory. It holds a parsed car type XML tree,
 * public and ECU text tables keyed by supid, a tips table, and help tables cached per path.
 * SetResource, SetCarTypeResource and SetIcProgResource load files and replace the state each one
 * covers; the queries read only what has been loaded, except QueryHelp, which loads on demand. A
 * file missing from local disk is downloaded through ResourceDownloader only while
 * YCache.Cache.Online is true. Text lookups try the ECU table before the public table and read
 * entries out by fixed column positions.
 */
using LordaNix.CCDPFileReader.ECU;
using LordaNix.CCDPFileReader.XML;
using LordaNix.PC_CCDP.common;
using LordaNix.PC_CCDP.net.http;
using static PC_Update.tools.YTool;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace LordaNix.PC_CCDP.device
{
    /// <summary>
    /// 诊断资源文件.
    /// </summary>
    public class DiagnosisResource
    {
        /// <summary>
        /// The single shared instance. The constructor is private, so all code goes through
        /// MResource or the Resource property, which returns the same object.
        /// </summary>
        public static DiagnosisResource MResource = new DiagnosisResource();

        private DiagnosisResource()
        {
            // The maps start empty rather than null, so text and help queries made before any load
            // return empty results instead of throwing.
            _mPub = new Dictionary<string, string[]>();
            _mEcu = new Dictionary<string, string[]>();
            _mTips = new Dictionary<string, string[]>();

            _mHelps = new Dictionary<string, Dictionary<string, string[]>>();
        }

        /// <summary>
        /// 获取诊断资源.
        /// </summary>
        public DiagnosisResource Resource => MResource;

        /// <summary>
        /// 车型资源文件.
        /// </summary>
        private XMLNode _mXmlNode;

        /// <summary>
        /// 公共资源文件.
        /// </summary>
        private Dictionary<string, string[]> _mPub;

        /// <summary>
        /// 电控资源文件.
        /// </summary>
        private Dictionary<string, string[]> _mEcu;

        /// <summary>
        /// tips资源文件.
        /// </summary>
        private Dictionary<string, string[]> _mTips;

        /// <summary>
        /// 帮助资源文件.
        /// </summary>
        private Dictionary<string, Dictionary<string, string[]>> _mHelps;

        /// <summary>
        /// 设置车型资源文件.
        /// </summary>
        /// <param name="carType">车型资源路径.</param>
        public void SetCarTypeResource(string carType)
        {
            // Only the XML tree is replaced here; the public, ECU and tips tables from an earlier
            // SetResource stay as they were.
            _mXmlNode = null;
            LoadXml(carType);
        }

        /// <summary>
        /// 设置帮助资源文件.
        /// </summary>
        /// <param name="help">帮助资源路径.</param>
        public void SetHelpResource(string help)
        {
            LoadHelp(help);
        }

        /// <summary>
        /// 设置资源文件.
        /// </summary>
        /// <param name="carType">车型资源路径.</param>
        /// <param name="pub">公共资源路径.</param>
        /// <param name="ecu">电控资源路径.</param>
        public void SetResource(string carType, string pub, string ecu)
        {
            _mXmlNode = null;
            LoadXml(carType);

            // LoadTxt returns an empty dictionary rather than null when a file cannot be found or
            // downloaded, so each Load call here replaces its table. After SetResource, every
            // table therefore holds only the new car type's entries, and possibly none.
            _mPub?.Clear();
            LoadPub(carType, pub);

            _mEcu?.Clear();
            LoadEcu(carType, ecu);

            _mTips?.Clear();
            LoadTips(carType);
        }

        /// <summary>
        /// 加载防盗匹配文件.
        /// </summary>
        /// <param name="path">防盗匹配目录.</param>
        /// <param name="pub">公共文件名.</param>
        /// <param name="ecu">电控文件名.</param>
        public void SetIcProgResource(string path, string pub, string ecu)
        {
            // Unlike SetResource, path is used as given rather than under the diagnosis folder,
            // and the XML tree and tips table are left untouched.
            _mPub?.Clear();
            _mPub = LoadIc(path, pub);

            _mEcu?.Clear();
            _mEcu = LoadIc(path, ecu);
        }

        /// <summary>
        /// 查询车型.
        /// </summary>
        /// <param name="parents"></param>
        /// <returns>属性</returns>
        public XMLNode QueryCarType(List<string> parents)
        {
            // Stays null until a car type XML has been loaded successfully.
            if (_mXmlNode == null)
            {
                return null;
            }
            // QueryXmlNode removes one leading entry from parents for each level it visits,
            // including a failing level, so the caller's list comes back shortened. After a full
            // match the list is empty.
            return QueryXmlNode(_mXmlNode, parents);
        }

        /// <summary>
        /// 查询电控/公共资源.
        /// </summary>
        /// <param name="supids"> supids列表. </param>
        /// <returns> supid-item. </returns>
        public Dictionary<string, string[]> QueryTxt(List<string> supids)
        {
            // ECU entries take precedence, because a supid found in _mEcu is never looked up in
            // _mPub. For example, with [A, B, C], A in both tables and B only in the public table,
            // A comes from the ECU table, B comes from the public table, and C is absent from the
            // result.
            Dictionary<string, string[]> result = new Dictionary<string, string[]>();
            List<string> notFounds = new List<string>();
            // The list is prefilled with every supid because the inner QueryTxt leaves it
            // untouched when the ECU map is null. In that case, every supid goes on to the public
            // lookup.
            notFounds.AddRange(supids);

            Dictionary<string, string[]> founds = QueryTxt(_mEcu, supids, ref notFounds);
            foreach (var found in founds)
            {
                if (!result.ContainsKey(found.Key))
                {
                    result.Add(found.Key, found.Value);
                }
            }

            if (notFounds.Count > 0)
            {
                // The second not-found list is discarded, so a missing supid shows only by its
                // absence from the result.
                List<string> notFoundInPub = new List<string>();
                founds = QueryTxt(_mPub, notFounds, ref notFoundInPub);
                foreach (var found in founds)
                {
                    if (!result.ContainsKey(found.Key))
                    {
                        result.Add(found.Key, found.Value);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 查询指定supid的条目名称.
        /// </summary>
        /// <param name="supid"> supid. </param>
        /// <returns> 条目名称，没有找到则返回""; </returns>
        public string QueryNameFromSupid(string supid)
        {
            // Column 4 of the row is the name, and any literal backslash-n sequences in it become
            // newlines. The result is also "" when the supid is in neither table.
            Dictionary<string, string[]> result = QueryTxt(new List<string>() { supid });
            if (result != null && result.ContainsKey(supid))
            {
                return ReplaceLineMark(YArray.AtItem(result[supid], 4, ""));
            }

            return "";
        }

        /// <summary>
        /// 查询指定supid的条目.
        /// </summary>
        /// <param name="supid"> supid. </param>
        /// <returns> supid条目，没有找到则返回null; </returns>
        public AntistealTxt QueryFromSupid(string supid)
        {
            Dictionary<string, string[]> result = QueryTxt(new List<string>() { supid });
            if (result != null && result.ContainsKey(supid))
            {
                // Column positions in a row are 2 for type, 4 for name, 6 for supid, 11 for
                // formula and 12 for formula name, each with "" as the fallback passed to
                // YArray.AtItem. The name here is returned raw, without the line-mark replacement
                // that QueryNameFromSupid applies.
                return new AntistealTxt()
                {
                    Type = YArray.AtItem(result[supid], 2, ""),
                    Name = YArray.AtItem(result[supid], 4, ""),
                    Supid = YArray.AtItem(result[supid], 6, ""),
                    Formula = YArray.AtItem(result[supid], 11, ""),
                    FormulaName = YArray.AtItem(result[supid], 12, ""),
                };
            }

            return null;
        }

        /// <summary>
        /// 查询指定supids的条目名称.
        /// </summary>
        /// <param name="supids"> supid. </param>
        /// <returns> 条目名称，没有找到则返回空的List集合; </returns>
        public Dictionary<string, string> QueryNameFromSupid(List<string> supids)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            Dictionary<string, string[]> founds = QueryTxt(supids);
            if (founds != null && founds.Count > 0)
            {
                // Iterating the requested list rather than founds keeps the requested keys only
                // and skips supids that are repeated in the request.
                foreach (string supid in supids)
                {
                    if (founds.ContainsKey(supid) && !result.ContainsKey(supid))
                    {
                        result.Add(supid, ReplaceLineMark(YArray.AtItem(founds[supid], 4, "")));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 查询指定supids的条目.
        /// </summary>
        /// <param name="supids"> supid. </param>
        /// <returns> supid条目，没有找到则返回空的List集合; </returns>
        public Dictionary<string, AntistealTxt> QueryFromSupid(List<string> supids)
        {
            Dictionary<string, AntistealTxt> result = new Dictionary<string, AntistealTxt>();

            Dictionary<string, string[]> founds = QueryTxt(supids);
            if (founds != null && founds.Count > 0)
            {
                foreach (string supid in supids)
                {
                    if (founds.ContainsKey(supid) && !result.ContainsKey(supid))
                    {
                        result.Add(supid, new AntistealTxt()
                        {
                            Type = YArray.AtItem(founds[supid], 2, ""),
                            Name = YArray.AtItem(founds[supid], 4, ""),
                            Supid = YArray.AtItem(founds[supid], 6, ""),
                            Formula = YArray.AtItem(founds[supid], 11, ""),
                            FormulaName = YArray.AtItem(founds[supid], 12, ""),
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 将资源文件行分隔符进行替换.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private static string ReplaceLineMark(string s)
        {
            // Text rows store line breaks as the two characters backslash and n, and these become
            // real newline characters. Null or empty input gives "".
            if (string.IsNullOrEmpty(s))
            {
                return "";
            }
            if (YString.Contain(s, "\\n", true))
            {
                return s.Replace("\\n", "\n");
            }
            return s;
        }

        /// <summary>
        /// 查询帮助文件.
        /// </summary>
        /// <param name="help">帮助文件路径.</param>
        /// <returns> shortcut， 文件名-Item。</returns>
        public Dictionary<string, string[]> QueryHelp(string help)
        {
            // The help table is loaded on first use for each path. LoadTxt yields an empty
            // dictionary instead of null for a file that cannot be obtained, so that empty result
            // is cached as well and the same path is not tried again.
            if (!_mHelps.ContainsKey(help))
            {
                LoadHelp(help);
            }

            if (_mHelps.ContainsKey(help))
            {
                // This returns the cached dictionary itself, so any change a caller makes to it
                // shows up in later calls.
                return _mHelps[help];
            }
            return new Dictionary<string, string[]>();
        }

        /// <summary>
        /// 加载车型资源文件.
        /// </summary>
        /// <param name="carType">车型资源路径.</param>
        /// <returns> true, false. </returns>
        private bool LoadXml(string carType)
        {
            if (string.IsNullOrEmpty(carType))
            {
                return false;
            }

            // The tree is cleared again here, so a failed load leaves no tree from an earlier car
            // type.
            _mXmlNode = null;

            // 从缓存文件中加载.
            string cache = Path.Combine(Path.Combine(LordaNix.PC_CCDP.common.Resource.GetWebDiagnosisPath(), carType), "car-II.xml");
            if (!File.Exists(cache))
            {
                // When offline, a missing file fails at once with no download attempt. When
                // online, a failed download also returns false and leaves the tree null.
                if (YCache.Cache.Online)
                {
                    if (!ResourceDownloader.DownloadResource(cache))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            XMLReader xmlReader = new XMLReader();
            _mXmlNode = xmlReader.readXML(cache);
            return true;
        }

        /// <summary>
        /// 加载公共资源文件.
        /// </summary>
        /// <param name="carType">车型资源路径.</param>
        /// <param name="pub">文件名.</param>
        /// <returns> true, false. </returns>
        private bool LoadPub(string carType, string pub)
        {
            Dictionary<string, string[]> map = LoadTxt(carType, pub);
            if (map == null)
            {
                return false;
            }

            _mPub = map;
            return true;
        }

        /// <summary>
        /// 加载电控资源文件.
        /// </summary>
        /// <param name="carType">车型资源路径.</param>
        /// <param name="ecu">文件名.</param>
        /// <returns> true, false. </returns>
        private bool LoadEcu(string carType, string ecu)
        {
            Dictionary<string, string[]> map = LoadTxt(carType, ecu);
            if (map == null)
            {
                return false;
            }

            _mEcu = map;
            return true;
        }

        /// <summary>
        /// 加载tips资源文件.
        /// </summary>
        /// <param name="carType">车型资源路径.</param>
        /// <returns> true, false. </returns>
        private bool LoadTips(string carType)
        {
            // Tips always come from "tips.txt" in the car type folder.
            Dictionary<string, string[]> map = LoadTxt(carType, "tips.txt");
            if (map == null)
            {
                return false;
            }

            _mTips = map;
            return true;
        }

        /// <summary>
        /// 加载帮助资源文件.
        /// </summary>
        /// <param name="help">帮助文件目录.</param>
        /// <returns> true, false. </returns>
        private bool LoadHelp(string help)
        {
            // Once a path is in _mHelps it is never reloaded, so a changed help file is not read
            // again by this instance.
            if (_mHelps.ContainsKey(help))
            {
                return true;
            }

            Dictionary<string, string[]> map = LoadTxt(help, "");
            if (map == null)
            {
                return false;
            }

            _mHelps.Add(help, map);
            return true;
        }

        /// <summary>
        /// 加载ic-prog目录.
        /// </summary>
        /// <param name="path">电控资源路径.</param>
        /// <param name="file">文件名.</param>
        /// <returns> </returns>
        private Dictionary<string, string[]> LoadIc(string path, string file)
        {
            Dictionary<string, string[]> map = new Dictionary<string, string[]>();

            // 从缓存文件中加载.
            string cache = Path.Combine(path, file);
            if (!File.Exists(cache))
            {
                if (YCache.Cache.Online)
                {
                    if (!ResourceDownloader.DownloadResource(cache))
                    {
                        return map;
                    }
                }
                else
                {
                    return map;
                }
            }

            // Rows are keyed by column 6, the supid, and for a repeated supid only the first row
            // is kept.
            ECUReader.ReadTxt(cache, (line, items) =>
            {
                string supid = YArray.AtItem(items, 6, "");
                if (!map.ContainsKey(supid))
                {
                    map.Add(supid, items);
                }
            });

            return map;
        }

        /// <summary>
        /// 加载资源文件.
        /// </summary>
        /// <param name="carType">属性</param>
        /// <param name="file">属性</param>
        /// <returns> </returns>
        private Dictionary<string, string[]> LoadTxt(string carType, string file)
        {
            Dictionary<string, string[]> map = new Dictionary<string, string[]>();

            string path = Path.Combine(LordaNix.PC_CCDP.common.Resource.GetWebDiagnosisPath(), carType);
            // With an empty file name, the joined folder path is itself used as the file to read;
            // LoadHelp relies on this to read a help file.
            string cache = string.IsNullOrEmpty(file) ? path : Path.Combine(path, file);

            if (!File.Exists(cache))
            {
                if (YCache.Cache.Online)
                {
                    if (!ResourceDownloader.DownloadResource(cache))
                    {
                        return map;
                    }
                }
                else
                {
                    return map;
                }
            }

            // Keying works as in LoadIc: column 6, first row wins. A row whose key lookup yields
            // the "" fallback is stored under the empty key.
            ECUReader.ReadTxt(cache, (line, items) =>
            {
                string supid = YArray.AtItem(items, 6, "");
                if (!map.ContainsKey(supid))
                {
                    map.Add(supid, items);
                }
            });

            return map;
        }

        /// <summary>
        /// 查询XML节点.
        /// </summary>
        /// <param name="node"> xmlNode. </param>
        /// <param name="parents"> parents. </param>
        /// <returns> If this node is not but, try to find the node where it belongs. </returns>
        private XMLNode QueryXmlNode(XMLNode node, List<string> parents)
        {
            if (node == null)
            {
                return null;
            }

            // An empty path list ends the walk and returns the node reached so far, which is the
            // root itself when the list was empty from the start.
            if (parents == null || parents.Count == 0)
            {
                return node;
            }

            // For example, parents ["A", "B"] first finds the root's child whose Value matches
            // "A", drops "A", and then looks for "B" under that child. A failed step yields null,
            // and the walk ends at the next call.
            string parent = YList.GetString(parents, 0, "");
            XMLNode foundNode = QueryXmlNode(node, parent);
            parents.RemoveAt(0);

            return QueryXmlNode(foundNode, parents);
        }

        /// <summary>
        /// 查询XML节点.
        /// </summary>
        /// <param name="node"> 属性. </param>
        /// <param name="itemName"> 属性. </param>
        /// <returns> 属性. </returns>
        private XMLNode QueryXmlNode(XMLNode node, string itemName)
        {
            // 查找节点.
            if (node == null)
            {
                return null;
            }

            // A blank name matches the current node, so that path level is skipped rather than
            // failing.
            if (string.IsNullOrWhiteSpace(itemName))
            {
                return node;
            }

            if (node.Child == null)
            {
                return null;
            }

            foreach (XMLNode child in node.Child)
            {
                // The first child whose Value matches wins, and later siblings with the same value
                // are never reached.
                if (YString.Compare(child.Value, itemName, true))
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// 查询电控资源文件.
        /// </summary>
        /// <param name="txt"> 电控/公共资源. </param>
        /// <param name="supids"> supid列表. </param>
        /// <param name="notFound"> 未查找到的supid列表. </param>
        /// <returns> supid-item. </returns>
        private Dictionary<string, string[]> QueryTxt(Dictionary<string, string[]> txt, List<string> supids, ref List<string> notFound)
        {
            Dictionary<string, string[]> result = new Dictionary<string, string[]>();
            // A null table returns early without clearing notFound, and QueryTxt(List) depends on
            // this to send every supid on to the public table.
            if (txt == null)
            {
                return result;
            }

            // The list is cleared and refilled so that it reflects only this call; the caller's
            // list object is reused, not replaced.
            notFound.Clear();

            foreach (string supid in supids)
            {
                if (txt.ContainsKey(supid))
                {
                    // This check guards against a supid that is repeated in the request.
                    if (!result.ContainsKey(supid))
                    {
                        result.Add(supid, txt[supid]);
                    }
                }
                else
                {
                    notFound.Add(supid);
                }
            }

            return result;
        }
    }
}
