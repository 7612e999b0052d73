/*
 * Maps a license code to a readable module name taken from an XML list. LicenseModuleName makes
 * sure the list file is present, downloading it through ResourceDownloader when it is missing. It
 * then loads the file once into the static _mItems dictionary via LoadFromXml and returns the
 * Chinese or the English name, depending on YTextMap.IsChn. When the file cannot be obtained or
 * the code is not in the list, the license code itself is returned unchanged.
 */
using LordaNix.PC_CCDP.CCDPCommon;
using LordaNix.PC_CCDP.net.http;
using static PC_Update.tools.YTool;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace LordaNix.PC_CCDP.common
{
    /// <summary>
    /// 授权模块名称查询.
    /// </summary>
    public class LicenseFiles
    {
        /// <summary>
        /// Cache keyed by license code. It is filled on the first call that finds it null and
        /// reused afterwards, so later edits to the XML file are not seen by this class.
        /// </summary>
        private static Dictionary<string, XmlItem> _mItems;

        public static string LicenseModuleName(string license)
        {
            String xml = Resource.GetWebModuleListFile();

            if (!File.Exists(xml))
            {
                if (!ResourceDownloader.DownloadResource(xml))
                {
                    return license;
                }
            }

            // A load that returns null leaves the cache null, so the next call reads the file
            // again.
            if (_mItems == null)
            {
                _mItems = LoadFromXml(xml);
            }

            if (YMap.Contain(_mItems, license))
            {
                if (YTextMap.IsChn)
                {
                    return YMap.GetValue(_mItems, license, null).FunctionName;
                }
                return YMap.GetValue(_mItems, license, null).FunctionNameEn;
            }

            return license;
        }

        /// <summary>
        /// Expects item elements whose child elements each hold name, lic and name-en children.
        /// Every such child becomes one XmlItem keyed by its lic text, and for a repeated lic the
        /// first entry wins. Returns null for a null, empty or missing path, when no item element
        /// exists, or when loading or parsing throws.
        /// </summary>
        public static Dictionary<string, XmlItem> LoadFromXml(String path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            if (!File.Exists(path))
            {
                return null;
            }

            Dictionary<string, XmlItem> result = new Dictionary<string, XmlItem>();

            XmlDocument document = new XmlDocument();
            // With no resolver set, XmlDocument does not fetch external DTDs or entities that the
            // file references.
            document.XmlResolver = null;
            try
            {
                document.Load(path);

                XmlNodeList items = document.GetElementsByTagName("item");
                if (items.Count > 0)
                {
                    foreach (XmlElement item in items)
                    {
                        foreach (XmlElement element in item.ChildNodes)
                        {
                            XmlNodeList nodes = element.ChildNodes;
                            XmlItem entity = new XmlItem();
                            foreach (XmlElement node in nodes)
                            {
                                String name = ElementName(node);
                                if (name == "name")
                                {
                                    entity.FunctionName = ElementText(node);
                                }
                                else if (name == "lic")
                                {
                                    entity.FunctionLicense = ElementText(node);
                                }
                                else if (name == "name-en")
                                {
                                    entity.FunctionNameEn = ElementText(node);
                                }
                            }

                            if (!result.ContainsKey(entity.FunctionLicense))
                            {
                                result.Add(entity.FunctionLicense, entity);
                            }
                        }
                    }

                    return result;
                }
            }
            catch (Exception ex)
            {
                // The exception is only written to the console. The caller then gets null, and
                // LicenseModuleName keeps no cache from this attempt.
                Console.WriteLine(ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Returns the trimmed inner text, or "" for a null element or empty text, so missing
        /// values become empty strings rather than null.
        /// </summary>
        private static string ElementText(XmlElement element)
        {
            if (element == null)
            {
                return "";
            }
            String s = element.InnerText;
            if (!string.IsNullOrEmpty(s))
            {
                return s.Trim();
            }
            return "";
        }

        private static string ElementName(XmlElement element)
        {
            if (element == null)
            {
                return "";
            }
            String s = element.Name;
            if (!string.IsNullOrEmpty(s))
            {
                return s.Trim();
            }
            return "";
        }
    }

    /// <summary>
    /// One entry of the module list: a license code with its Chinese and English names. Any
    /// property whose element was absent stays null.
    /// </summary>
    public class XmlItem
    {
        public string FunctionLicense { get; set; }

        public string FunctionName { get; set; }

        public string FunctionNameEn { get; set; }
    }
}
