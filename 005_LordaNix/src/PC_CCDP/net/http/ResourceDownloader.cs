/*
 * Turns a local path under the web root into a server-relative resource and downloads it into that
 * same local path through FileDownloader.DownloadResource. The index page and version files are
 * fetched only when they are absent locally. The server host and port come from the cached
 * diagnosis-server settings. Some remote hosts are swapped for the first alternative host that
 * answers a ping.
 */
using System;
using LordaNix.PC_CCDP.common;
using PCLogger = LordaNix.PC_CCDP.log.PCLogger;

namespace LordaNix.PC_CCDP.net.http
{
    /// <summary>
    /// 诊断数据的下载服务
    /// </summary>
    public class ResourceDownloader
    {
        /// <summary>
        /// 从绝对路径下 得到相对路径
        /// </summary>
        public static string GetRelativeUrl(string path)
        {
            // For example, root "D:\web" and path "D:\web\js\a.js" become "/js/a.js". The
            // replacement is case-sensitive and removes every occurrence of root.
            var root = Resource.GetWebRoot();
            root = root.Replace("\\", "/");
            return path.Replace("\\", "/").Replace(root, "");
        }

        /// <summary>
        /// 下载资源
        /// </summary>
        public static bool DownloadResource(string localpath)
        {
            // The same local path serves as the download target, so the local folder layout
            // mirrors the server's.
            var relative = GetRelativeUrl(localpath);
            return Download(relative, localpath);
        }


        /// <summary>
        /// 下载主页
        /// </summary>
        public static bool DownloadIndexHtml()
        {
            var indexhtmlFile = Resource.GetWebIndexHtmlFile();
            // An existing index file is treated as current and never refreshed here.
            if (System.IO.File.Exists(indexhtmlFile))
            {
                return true;
            }

            // 下载文件
            return DownloadResource(indexhtmlFile);
        }

        /// <summary>
        /// 要求版本文件,IE的UI程序需
        /// </summary>
        public static bool DownloadResourceVersionFile(string path)
        {
            if (System.IO.File.Exists(path))
            {
                return true;
            }

            // 下载文件
            return DownloadResource(path);
        }

        /// <summary>
        /// 下载资源文件
        /// </summary>
        private static bool Download(String relative,string storePath)
        {
            if (String.IsNullOrEmpty(relative) || String.IsNullOrEmpty(storePath))
            {
                return false;
            }
            String host = YCache.Cache.DiagnosisServer.Host;
            int port = YCache.Cache.DiagnosisServer.Port;
            // Leading slashes left over from the root removal are stripped, so the resource joins
            // "/CCDPWebServer/" without a double slash.
            String resource = relative.TrimStart("/\\".ToCharArray());
            String url = "http://" + host + ":" + port + "/CCDPWebServer/" + resource;
            // 判断CDN付费服务是否可用
            if (!host.Contains("192.168.")  && YCache.Cache.bOSS)
            {
                if (YCache.Cache.Language == CCDPCommon.Lang.LanguageEng
                    && YPing.ping_host("www.diag-server.example",YCache.Cache.DiagnosisServer.Port))
                {
                    url = "http://cdn.mirror.example//CCDPWebServer/"+resource;  
                }
                else if (YPing.ping_host("cdn.diag-server.example",YCache.Cache.DiagnosisServer.Port))
                {
                    url = "http://cdn.diag-server.example//CCDPWebServer/" + resource;
                }
                else if (YPing.ping_host("www.diag-server.example", YCache.Cache.DiagnosisServer.Port))
                {
                    url = "http://www.diag-server.example:" + port + "/CCDPWebServer/" + resource;
                }
            }
            
            
            
            // Success means the file was written and matches the declared length.
            return PC_CCDP.net.http.FileDownloader.DownloadResource(url, storePath);
        }
      
    }
}
