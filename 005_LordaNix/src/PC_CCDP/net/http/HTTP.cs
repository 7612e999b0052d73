/*
 * Fetches a named file from a fixed DevFileTmp folder on a given host and port and saves it to a
 * local path via RestSharp. The file is deleted again when the request fails or the body is empty.
 * Unzip wraps ZipHelper.UnZip.
 */
using LordaNix.PC_CCDP.zip;
using System;
using System.IO;

namespace LordaNix.PC_CCDP.net.http
{
    /// <summary>
    /// HTTP下载图纸,视频,音频等资源
    /// </summary>
    public class HTTP
    {
        /// <summary>
        /// 下载二进制文件
        /// </summary>
        public static bool DownloadBin(string host, int port, string filename, string storePath)
        {
            string url = ("http://" + host + ":" + port + "/CCDPWebServer/DevFileTmp/" + filename).Replace("\\", "/");
            // The parent directory is created here because File.OpenWrite in Download needs it to
            // exist.
            FileInfo fi = new FileInfo(storePath);
            if (!string.IsNullOrEmpty(fi.DirectoryName))
            {
                if (!Directory.Exists(fi.DirectoryName))
                {
                    Directory.CreateDirectory(fi.DirectoryName);
                }
            }
            
            // The empty storeFileName makes storePath the full target file path, and any existing
            // file is replaced.
            return Download(url, storePath,"",true);
        }


        /// <summary>
        /// 下载文件
        /// fileName 下载的文件名称,如果没有，会直接使用storePath
        /// </summary>
        private static bool Download(string url, string storePath,string storeFileName,bool deleteIfExist = true)
        {
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(storePath))
            {
                return false;
            }

            try
            {
                var client = new RestSharp.RestClient(url);
                var request = new RestSharp.RestRequest(RestSharp.Method.GET);
                request.AddHeader("Accept", "*/*");

                // 存储的路径
                string _storePath = storePath;
                if (!String.IsNullOrEmpty(storeFileName))
                {
                    _storePath = Path.Combine(storePath, storeFileName);
                }
                // 删除之前
                if (deleteIfExist && File.Exists(_storePath))
                {
                    File.Delete(_storePath);
                }
                bool ok;
                using (var writer = File.OpenWrite(_storePath))
                {
                    request.ResponseWriter = responseStream => responseStream.CopyTo(writer);
                    ok = client.Execute(request).IsSuccessful;
                }
                // 错误状态或空文件不算下载成功
                if (!ok || new FileInfo(_storePath).Length <= 0)
                {
                    File.Delete(_storePath);
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
            }
            // Exceptions are swallowed without logging and yield false.
            return false;
        }


       
        /// <summary>
        /// 解压缩文件
        /// </summary>
        private static void Unzip(string zippath, string htmlpath)
        {
            ZipHelper.UnZip(zippath, htmlpath);
        }


    }
}
