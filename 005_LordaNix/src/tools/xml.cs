/*
 * Builds button Items from a locally cached index.html. ParseIndexHtml downloads the file first
 * when it is missing and YCache.Cache.Online is set. It then cuts the text into <a>…</a> blocks
 * and turns each into an Item via ParseXml. Each Item takes its caption from the first span, its
 * picture from the first img, and its page path and Extra kind from the href, using three
 * precompiled case-insensitive regexes. Extra is 0 for an ordinary page, 1 for the ic entry, 2 for
 * a user-guide page and 3 for the store link.
 */
using LordaNix.tools;
using LordaNix.PC_CCDP.common;
using LordaNix.PC_CCDP.net.http;
using static PC_Update.tools.YTool;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LordaNix.tools
{
    public class xml
    {
        #region tools
        /// <summary>
        /// 文件资源的按钮版本 == 升级配置额外参数
        /// </summary>
        private const int ExtraIc = 1;
        private const int ExtraUserGuide = 2;
        private const int ExtraStore = 3;

        private const String PatternHref = @"href=[\""\'](http:\/\/|\.\/|\/)?\w+(\.\w+)*(\/\w+(\.\w+)?)*(\/|\?\w*=\w*(&\w*=\w*)*)?[\""\']";
        private static readonly Regex RegHref = new Regex(PatternHref, RegexOptions.IgnoreCase);
        private const String PatternSpan = @"(?is)<span[^>]*>(.*?)</span>";
        private static readonly Regex RegSpan = new Regex(PatternSpan, RegexOptions.IgnoreCase);
        private const String PatternImg = @"<img\b[^<>]*?\bsrc[\s\t\r\n]*=[\s\t\r\n]*[""']?[\s\t\r\n]*(?<imgUrl>[^\s\t\r\n""'<>]*)[^<>]*?/?[\s\t\r\n]*>";
        private static readonly Regex RegImage = new Regex(PatternImg, RegexOptions.IgnoreCase);
        /// <summary>
        /// index.html解析, 根据这个获下载具体联网资源
        /// </summary>
        /// <param name="items"></param>
        public static void ParseIndexHtml(ref List<Item> items)
        {
            // When the cache file is missing, offline mode or a failed download returns with items
            // untouched.
            String localCache = Resource.GetWebIndexHtmlFile();
            if (!System.IO.File.Exists(localCache))
            { //没有文件尝试下载
                if (!YCache.Cache.Online)
                {
                    return;
                }
                if (!ResourceDownloader.DownloadIndexHtml())
                { //没有联网，网络中断
                    return;
                }
            }
            using (System.IO.StreamReader localStream = new System.IO.StreamReader(localCache, Encoding.UTF8))
            {
                string content = localStream.ReadToEnd();
                while (true)
                {
                    // Each pass takes the first "<a" and the first "</a>" in the remaining text,
                    // includes the 4 characters of "</a>", and continues after them; the loop
                    // stops once either tag is missing.
                    int start = YString.IndexOf(content, "<a", true);
                    if (start == -1)
                    {
                        break;
                    }
                    int end = YString.IndexOf(content, "</a>", true);
                    if (end == -1)
                    {
                        break;
                    }
                    Item item = ParseXml(YString.Substring(content, start, end - start + 4));
                    items.Add(item);
                    content = YString.Substring(content, end + 4);
                }
            }
        }

        /// <summary>
        /// 按钮,从文本解析出按钮信息
        /// </summary>
        /// <param name="aItem"></param>
        /// <returns></returns>
        private static Item ParseXml(String aItem)
        {
            // nExtra starts at 0 because ParseXmlPath assigns extra only in the ic, user-guide and
            // store cases.
            int nExtra = 0;
            return new Item
            {
                ItemName = ParseItemName(aItem),//文件资源
                ItemImage = ParseImage(aItem),
                XmlPath = ParseXmlPath(aItem, ref nExtra),
                Extra = nExtra
            };
        }

        public static String ParseXmlPath(String aItem, ref int extra)
        {
            String xmlPath = "";
            // Only the first href match is used; its text is split on '=', so parts[1] is the
            // quoted value, e.g. "Business/abc1.html" with its quotes.
            var matches = RegHref.Matches(aItem).GetEnumerator();
            if (matches.MoveNext())
            {
                Match match = (Match)matches.Current;
                if (match != null)
                {
                    String[] parts = match.Value.Split("=".ToCharArray());
                    String hrefValue = YArray.AtItem(parts, 1);
                    // A null.html target marks the ic entry, with path "ic" and Extra 1.
                    if (YString.Contain(hrefValue, "null.html", true))
                    {
                        xmlPath = "ic";
                        extra = ExtraIc;
                    }
                    else
                    {
                        if (YString.Contain(match.ToString(), "https://", true) || YString.Contain(match.ToString(), "http://", true))
                        { //智能商店 需要解析key == yhstore
                            // A full URL carrying key=yhstore becomes a store entry. Characters
                            // found in the attribute name are trimmed from the match, then '=' and
                            // quotes, and the page-name logic and fallback are skipped.
                            if (YString.Contain(match.ToString(), "key=yhstore", true))
                            {
                                extra = ExtraStore;
                                String hrefName = YArray.AtItem(parts, 0);
                                xmlPath = match.ToString().Trim(hrefName.ToCharArray()).Trim('=').Trim('"');
                                goto Success;
                            }
                        }
                        // Worked example: the quoted "Business/abc1.html" loses Business/, the cut
                        // at "1.html" leaves a quote plus "abc", and the trim gives "abc" with
                        // Extra unchanged; a name containing userguide gets Extra 2.
                        hrefValue = hrefValue.Replace("Business/", "");
                        int sep = YString.IndexOf(hrefValue, "1.html", true);
                        String pageName = YString.Substring(hrefValue, 0, sep).Trim(" \t\r\n\\/\"".ToCharArray());
                        if (YString.Contain(pageName, "userguide", true))
                        {
                            extra = ExtraUserGuide;
                        }
                        xmlPath = pageName;
                    }
                }
            }
        Success:
            if (string.IsNullOrEmpty(xmlPath))
            {
                int start = YString.IndexOf(aItem, "href", true);
                if (start != -1)
                {
                    String mhref = YString.Substring(aItem, start);
                    int endPos = YString.IndexOf(mhref, ">", true);
                    String hrefValue = YArray.AtItem(YString.Substring(mhref, 0, endPos).Split("=".ToCharArray()), 1);
                    if (YString.Contain(hrefValue, "null.html", true))
                    {
                        xmlPath = "ic";
                        extra = ExtraIc;
                    }
                    else
                    {
                        hrefValue = hrefValue.Replace("Business/", "");
                        int sep = YString.IndexOf(hrefValue, "1.html", true);
                        String pageName = YString.Substring(hrefValue, 0, sep).Trim(" \t\r\n\\/\"".ToCharArray());
                        if (YString.Contain(pageName, "userguide", true))
                        {
                            extra = ExtraUserGuide;
                        }
                        xmlPath = pageName;
                    }
                }
            }
            return xmlPath;
        }
        /// <summary>
        /// 给出一个路径文件图片
        /// </summary>
        /// <param name="aItem"></param>
        /// <returns></returns>
        private static Image ParseImage(String aItem)
        {
            Image image = null;
            var matches = RegImage.Matches(aItem).GetEnumerator();
            if (matches.MoveNext())
            {
                Match match = (Match)matches.Current;
                if (match != null)
                {
                    // Takes the piece after the second '=' in the tag: for <img class="x"
                    // src="./images/index/a.png"> that is the quoted path plus '>', which the next
                    // line reduces to a.png.
                    String imagenName = YArray.AtItem(match.Value.Split("=".ToCharArray()), 2);
                    imagenName = imagenName.Replace("./images/index/", "").Replace(">", "").Trim(" \t\r\n\\/\"".ToCharArray());
                    String localImage = System.IO.Path.Combine(Resource.GetWebImage(), imagenName);
                    // The same local path under Resource.GetWebImage() is loaded with
                    // YImage.FromResource when online and with YImage.FromFile otherwise.
                    image = YCache.Cache.Online ? YImage.FromResource(localImage) : YImage.FromFile(localImage);
                }
            }
            return image;
        }
        /// <summary>
        /// 按钮名称解析
        /// </summary>
        /// <param name="aItem"></param>
        /// <returns></returns>
        private static String ParseItemName(String aItem)
        {
            String itemName = "";
            var matches = RegSpan.Matches(aItem).GetEnumerator();
            if (matches.MoveNext())
            {
                Match match = (Match)matches.Current;
                if (match != null)
                {
                    String mspan = match.Value;
                    int si = YString.IndexOf(mspan, ">", true);
                    int ei = YString.IndexOf(mspan, "</", true);
                    // The caption is the text between the first '>' and the first "</" of the
                    // first span, trimmed; <span class="t"> Go </span> gives "Go".
                    itemName = YString.Substring(mspan, si + 1, ei - si - 1).Trim(" \t\r\n".ToCharArray());
                }
            }
            return itemName;
        }
        /// <summary>
        /// 按钮描述
        /// </summary>
        public class Item
        {
            public String ItemName { get; set; }
            public Image ItemImage { get; set; }
            public String XmlPath { get; set; }
            public int Extra { get; set; }
        }
        #endregion

    }
}
