/*
 * Builds picture and file endpoints from the cached technician-server host and port. It downloads
 * a technician's picture into StorePath and posts picture uploads. DownloadPicture always returns
 * a usable path: the cached or newly fetched file, or the default technician.jpg in StorePath when
 * the name is empty, resolves outside StorePath, or the download is too small. UploadPicture sends
 * a multipart POST asynchronously and reports the server's answer through its callback.
 */
using System;
using System.IO;
using System.Net;
using LordaNix.PC_CCDP.json;
using JsonObject = LordaNix.PC_CCDP.json.JsonObject;
using JsonArray = LordaNix.PC_CCDP.json.JsonArray;
using LordaNix.PC_CCDP.common;
using RestSharp;


namespace LordaNix.PC_CCDP.net.http
{
    /// <summary>
    /// 技师头像文件下载和上传类
    /// </summary>
    public class TechnicianHttp
    {

        /// <summary>
        /// 图片下载的基本路径地址,服务器WEB端的绝对路径
        /// </summary>
        public static String IMG_ADDRESS => "http://" + YCache.Cache.TechnicianServer.Host + ":" + YCache.Cache.TechnicianServer.Port + "/file/ccdp/file.get?fn=";

        /// <summary>
        /// 图片文件上传的绝对路径
        /// </summary>
        public static String IMG_UPLOAD => "http://" + YCache.Cache.TechnicianServer.Host + ":" + YCache.Cache.TechnicianServer.Port + "/file/ccdp/upload-icon.post";

        /// <summary>
        /// 一般文件上传的绝对路径
        /// </summary>
        public static String FILE_UPLOAD => "http://" + YCache.Cache.TechnicianServer.Host + ":" + YCache.Cache.TechnicianServer.Port + "/file/ccdp/upload-file.post";

        /// <summary>
        /// 存取储存的路径
        /// </summary>
        public static string StorePath = Resource.TechnicianPath;


        /// <summary>
        /// 下载技师的头像,先判断本地是否存在，存在直接返回路径，不存在则下载
        /// </summary>
        /// <param name="host">服务器IP地址或二级域名地址</param>
        /// <param name="port">端口号</param>
        /// <param name="filename">文件名称</param>
        /// <returns>返回存取的路径</returns>
        public static string DownloadPicture(string host,int port,string filename)
        {

            // The fallback path is returned without checking that technician.jpg exists.
            if (String.IsNullOrEmpty(filename))
            {
                return Path.Combine(StorePath, "technician.jpg");
            }

            // 存储的路径
            var savepath = Path.Combine(StorePath, filename);
            // A name containing ".." or a rooted path resolves outside StorePath (Path.Combine
            // returns a rooted second argument as-is), and gets the default picture.
            if (!IsUnderStorePath(savepath))
            {
                return Path.Combine(StorePath, "technician.jpg");
            }

            // 判断路径是否存在，存在直接 返回路径
            if (File.Exists(savepath))
            {
                // 校验文件
                FileInfo fileInfo = new FileInfo(savepath);
                var fileLength = fileInfo.Length;
                // Cached files under 1024 bytes are treated as incomplete. For example, an
                // 800-byte file is deleted and fetched again.
                if (fileLength >= 1024)
                {
                    return savepath;
                }
                // 删除文件
                File.Delete(savepath);

            }

            // The type value is sent as a query parameter alongside the file name.
            var type = 1; // 表示下载技师的头像
            var url = IMG_ADDRESS + filename + "&type=" + type;
            
            var client = new RestSharp.RestClient(url);
            var request = new RestSharp.RestRequest(RestSharp.Method.GET);
            request.AddHeader("Accept", "*/*");

            // Request and I/O exceptions are not caught in this method and propagate to the
            // caller.
            using (var writer = File.OpenWrite(savepath))
            {
                request.ResponseWriter = responseStream => responseStream.CopyTo(writer);
                client.DownloadData(request);
            }

            // 校验文件
            FileInfo fileInfo2 = new FileInfo(savepath);
            var fileLength2 = fileInfo2.Length;
            // The same 1024-byte threshold applies to fresh downloads, so an error page or empty
            // body falls back to the default picture.
            if (fileLength2 < 1024)
            {
                File.Delete(savepath);
                return Path.Combine(StorePath, "technician.jpg");
            }
            return savepath;
        }

        /// <summary>
        /// 判断路径是否位于存储目录之内
        /// </summary>
        private static bool IsUnderStorePath(string path)
        {
            try
            {
                // An empty StorePath resolves to the current directory.
                var root = Path.GetFullPath(String.IsNullOrEmpty(StorePath) ? "." : StorePath);
                // The trailing separator keeps a sibling such as "tech2" from matching root
                // "tech": "C:\tech2\a.jpg" does not start with "C:\tech\".
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    root += Path.DirectorySeparatorChar;
                }
                var full = Path.GetFullPath(path);
                // The prefix test ignores case. Invalid path characters make GetFullPath throw,
                // which yields false.
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// 上传技师头像文件
        /// </summary>
        /// <param name="pictureName">文件名称</param>
        /// <param name="picturePath">要上传的文件（绝对）路径</param>
        /// <param name="uid">技师UID</param>
        /// <param name="proc">上传图片后的回调函数，表示成功与否和文字描述信息</param>
        public static bool UploadPicture(string pictureName,string picturePath,int uid,Action<bool,string>proc)
        {
            
            // The endpoint is read from the cache at call time, so host or port changes apply to
            // the next upload.
            var client = new RestSharp.RestClient(IMG_UPLOAD);
            var request = new RestSharp.RestRequest(RestSharp.Method.POST);
            request.AddHeader("Accept", "*/*");
            // 文件名称
            request.AddFile("file", picturePath);       // 文件
            request.AddParameter("imgName",pictureName); // 名称
            request.AddParameter("id", uid);            // Uid
            request.AddParameter("type", 1);            // 文件类型1-Uid图片

            // ExecuteAsync returns at once, so the true below only means the request was started.
            // The real outcome reaches proc later.
            var asyncHandle = client.ExecuteAsync(request,response =>
            {
                // Status 200 passes the JSON "message" field to proc as success. Any other status
                // passes the raw response body as failure.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    JsonObject json = new JsonObject(response.Content);
                    String error_text = json.Get("message");
                    // 表示上传成功
                    if(proc!=null)
                        proc(true, error_text);
                    Console.WriteLine("上传成功...\n" + response.Content);
                }
                else
                {
                    if (proc != null)
                        proc(false, response.Content);
                    Console.WriteLine($"出错啦:{response.Content}");
                }
            });

            return true;
        }
    }
}
