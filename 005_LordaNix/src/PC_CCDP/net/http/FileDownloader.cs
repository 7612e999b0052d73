/*
 * Downloads a URL over HTTP into a local file and reports success as a bool. DownloadResource and
 * Download use HttpWebRequest, with Download handing accepted content types to SaveBinaryFile,
 * which streams the body while reporting progress. DownloadRest and DownloadBin use RestSharp and
 * pipe the response body straight into the file. After writing, each method measures the file and
 * deletes it when it is empty, when a declared Content-Length does not match (HttpWebRequest
 * paths), or when the RestSharp request was not successful. A false return after those checks
 * leaves no file behind.
 */
using System;
using System.IO;
using System.Net;
using LordaNix.PC_CCDP.log;

namespace LordaNix.PC_CCDP.net.http
{
    /// <summary>
    /// HTTP下载文件
    /// </summary>
    public class FileDownloader
    {
       
        /// <summary>
        /// 下载服务XML
        /// </summary>
        public static bool  DownloadResource(String url,String path)
        {
            // Any exception ends here as a logged warning and a false result, including the
            // WebException that GetResponse throws for error status codes.
            try
            {

                // The as-cast yields null when the URL scheme does not produce an HttpWebRequest
                // (for example a file: URL), so such URLs return false rather than throwing.
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                if (request == null)
                {
                    return false;
                }
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                if (response == null)
                {
                    return false;
                }
                // Counts the bytes actually written, and is compared with the declared length once
                // the streams are closed.
                int readLength = 0;
                using (Stream resStream = response.GetResponseStream())
                {
                    if (resStream == null)
                        return false;
                
                    // 生成文件目录
                    var file = new FileInfo(path);
                    // Creates any missing parent directory first, because FileMode.Create below
                    // needs the directory to exist; any existing file at path is truncated.
                    if (!String.IsNullOrEmpty(file.DirectoryName) && !Directory.Exists(file.DirectoryName))
                    {
                        Directory.CreateDirectory(file.DirectoryName);
                    }

                    // 读取数据
                    byte[] buffer = new byte[1024];
                    using (var fs = new FileStream(path, FileMode.Create))
                    {
                        int i;
                        // Read returns 0 only at end of stream, so the loop copies the whole body
                        // in chunks of up to 1 KB.
                        while ((i = resStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            fs.Write(buffer, 0, i);
                            readLength += i;
                        }
                        fs.Close();
                    }
                }
                // 校验文件
                FileInfo fileInfo = new FileInfo(path);
                var fileLength = fileInfo.Length;
                // A zero-byte result is removed so the next call starts from nothing.
                if (fileLength <= 0)
                {
                    // 删除文件重新下载
                    File.Delete(path);
                    return false;
                }
                var httpFileLength = response.ContentLength;
                // 未声明长度(分块传输)时以读到的长度为准
                if (httpFileLength < 0)
                {
                    // ContentLength is -1 when the header is absent; for a 5000-byte chunked body
                    // the expected length becomes 5000 and the check below passes.
                    httpFileLength = readLength;
                }
                // For example, a response that declares 10240 bytes but ends after 8192 has its
                // file deleted and returns false.
                if (readLength != httpFileLength)
                {
                    File.Delete(path);
                }
                return readLength == httpFileLength;
                
            }
            catch (Exception ex)
            {
                PCLogger.warn(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// 下载服务XML
        /// </summary>
        public static bool Download(string url,string storePath,Action<long,long>progress, Action<string> fnError)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                var response = (HttpWebResponse)request.GetResponse();

                // The content-type checks are case-insensitive. Non-text types, text/xml and
                // text/plain are saved. Other text types, such as text/html, close the response
                // and fall through to false.
                if (!response.ContentType.ToLower().StartsWith("text/"))
                    return SaveBinaryFile(response, storePath,progress,fnError);

                if (response.ContentType.ToLower().StartsWith("text/xml"))
                    return SaveBinaryFile(response, storePath, progress, fnError);

                if (response.ContentType.ToLower().StartsWith("text/plain"))
                    return SaveBinaryFile(response, storePath, progress, fnError);
                response.Close();
            }
            catch (Exception ex)
            {
                // The stack trace and source are logged, not the message. The caller's error
                // callback receives the localized download-error text.
                PCLogger.warn(ex.StackTrace);
                PCLogger.warn(ex.Source);
                if (null != fnError)
                {
                    fnError(CCDPCommon.YTextMap.Get(CCDPCommon.YStrings.Tips.Incorrect.HttpDownloadError));
                }
            }

            return false;
        }

        /// <summary>
        /// 下载资源
        /// </summary>
        private static bool SaveBinaryFile(WebResponse response, string storePath,Action<long,long>progress, Action<string> fnError)
        {
            // A 200 KB read buffer, so each progress call covers up to 204800 bytes.
            var buffer = new byte[1024 * 200];
            FileStream outStream = null;
            try
            {
                if (File.Exists(storePath))
                {
                    File.Delete(storePath);
                }
                outStream = File.Create(storePath);
                Stream inStream = response.GetResponseStream();
                if (null == inStream)
                {
                    if (null != fnError)
                    {
                        fnError(CCDPCommon.YTextMap.Get(CCDPCommon.YStrings.Tips.Incorrect.HttpDownloadError));
                    }

                    return false;
                }

                // Each read waits at most one second. A stalled read throws, and the catch below
                // turns that into false.
                inStream.ReadTimeout = 1000; // 1秒
                int length;
                var file_len = response.ContentLength;
                long current_len = 0;
                // When the length is known, the loop stops once current_len reaches file_len. When
                // it is unknown (file_len of -1), the loop runs until Read returns 0.
                do
                {
                    length = inStream.Read(buffer, 0, buffer.Length);
                    if (length <= 0)
                    {
                        break;
                    }
                    outStream.Write(buffer, 0, length);
                    current_len += length;
                    if (progress != null)
                    {
                        // Progress receives (total, so far), and total may be -1. A 500000-byte
                        // body gives at least three calls, the last being (500000, 500000).
                        progress(file_len, current_len);
                    }
                } while ((file_len <= 0) || (current_len < file_len));
                outStream.Close();
                inStream.Close();

                // 校验文件
                FileInfo fileInfo = new FileInfo(storePath);
                var fileLength = fileInfo.Length;
                // The file is rejected if it is empty, or if a declared length exists and differs
                // from the size on disk.
                if (fileLength <= 0 || (file_len > 0 && fileLength != file_len))
                {
                    // 删除文件重新下载
                    File.Delete(storePath);

                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                PCLogger.warn(ex.StackTrace);
                PCLogger.warn(ex.Source);
            }
            finally
            {
                // Runs on every path, including early returns, so the response is always closed.
                // Closing an already-closed outStream again has no effect.
                if (null != outStream)
                {
                    outStream.Close();
                }
                response.Close();
            }

            return false;
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        public static bool DownloadRest(string url, string storePath,Action<long, long> progress, Action<string> fnError)
        {
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(storePath))
            {
                return false;
            }

            // 删除
            if (!PC_Update.tools.YTool.YFile.Delete(storePath))
            {
                return false;
            }

            try
            {
                var client = new RestSharp.RestClient(url);
                var request= new RestSharp.RestRequest(RestSharp.Method.GET);
                request.AddHeader("Accept", "*/*");
                
                bool ok;
                // File.OpenWrite does not truncate, which is why the old file is deleted first.
                // The ResponseWriter copies the body directly into the file instead of buffering
                // it in memory.
                using (FileStream writer = File.OpenWrite(storePath))
                {
                    request.ResponseWriter = responseStream => responseStream.CopyTo(writer);
                    // IsSuccessful captures the request's outcome before the file is closed and
                    // measured.
                    ok = client.Execute(request).IsSuccessful;
                }
                // 校验文件
                FileInfo fileInfo = new FileInfo(storePath);
                var fileLength = fileInfo.Length;
                // A failed request or an empty body both count as failure, and the file is
                // removed.
                if (!ok || fileLength <= 0)
                {
                    // 删除文件重新下载
                    File.Delete(storePath);

                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                PCLogger.warn(ex.StackTrace);
                PCLogger.warn(ex.Source);
                // The error callback is invoked only on exceptions. A failed status returns false
                // without calling it.
                if (null != fnError)
                {
                    fnError(CCDPCommon.YTextMap.Get(CCDPCommon.YStrings.Tips.Incorrect.HttpDownloadError));
                }
            }
            return false;
        }

        /// <summary>
        /// 下载文件
        /// fileName 下载的文件名称,如果没有，会直接使用storePath
        /// </summary>
        public static bool DownloadBin(string url, string storePath,string storeFileName)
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
                // With a file name, storePath is treated as a directory: "data" plus "a.bin" gives
                // "data\a.bin" on Windows. Without one, storePath itself is the file.
                if (!String.IsNullOrEmpty(storeFileName))
                {
                    _storePath = Path.Combine(storePath, storeFileName);
                }
                // OpenWrite keeps existing bytes, so without this delete a shorter new body would
                // leave the old file's tail in place.
                if (File.Exists(_storePath))
                {
                    File.Delete(_storePath);
                }
                
                bool ok;
                using (FileStream writer = File.OpenWrite(_storePath))
                {
                    request.ResponseWriter = responseStream => responseStream.CopyTo(writer);
                    ok = client.Execute(request).IsSuccessful;
                }

                // 校验文件
                FileInfo fileInfo = new FileInfo(_storePath);
                var fileLength = fileInfo.Length;
                if (!ok || fileLength <= 0)
                {
                    // 删除文件重新下载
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


    }
}
