/*
 * Builds HTTP calls to the diagnosis server set in the shared Cache: web-resource version checks,
 * zip and binary downloads, and queries for authorization data and license files. Most URLs start
 * from Cache.DiagnosisServer host and port. When the host is not on the local network and
 * Cache.bOSS is set, several methods ping public hosts with YPing and switch to the first one that
 * answers. Queries are form POSTs whose replies come back asynchronously through an Action<bool,
 * string> after ResponseHelper.DecodeXmlResult unwraps them. HasNewVersionZip returns the
 * JsonObject that DownloadVersionZip and DownloadVersionZip2 then read.
 */
using LordaNix.PC_CCDP.common;
using static LordaNix.PC_CCDP.common.YCache;
using LordaNix.PC_CCDP.CCDPCommon;
using LordaNix.PC_CCDP.json;
using JsonObject = LordaNix.PC_CCDP.json.JsonObject;
using JsonArray = LordaNix.PC_CCDP.json.JsonArray;
using LordaNix.PC_CCDP.log;
using static PC_Update.tools.YTool;
using LordaNix.PC_CCDP.zip;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace LordaNix.PC_CCDP.net.http
{
    /// <summary>
    /// Stateless static helpers: every URL is rebuilt from Cache on each call, so changes to
    /// Cache.DiagnosisServer, Cache.bOSS or Cache.Language apply to the next request.
    /// </summary>
    public class DiagnosisClient {
        #region 属性
        /// <summary>
        /// Values sent in the ServerType form field: "10" by QueryAuthorizedInformation and "9" by
        /// QueryAuthorizedFile. These fields are public and writable, so changing one affects all
        /// later calls.
        /// </summary>
        public static string ServerTypeQueryAuthorizeInformation = "10";
        public static string ServerTypeQueryAuthorizeFile = "9";
        #endregion

        #region 获取授权服务，授权文件下载URL
        public static string GetContext() {
            var domain = Cache.DiagnosisServer.Host;
            var port = Cache.DiagnosisServer.Port;
            var path = "http://" + domain + ":" + port + "/CCDPWebServer/CCDP_Web/" + (YTextMap.IsChn ? "zh-cn" : "en");
            return path;
        }

        public static string GetIndexUrl() {
            return GetContext() + "/index-ACDP-II.html";
        }
        #endregion

        #region 版本更新
        /// <summary>
        /// Posts request type "3000" with an empty DataType and the JSON {"lang": lang} sent as
        /// plain text. The reply is Base64-decoded twice and passed to fn later. A true return only
        /// means the request was started; an exception while starting it is logged and gives false.
        /// </summary>
        public static bool QueryResourceVersions(string lang, Action<bool, string> fn)
        {
			JsonObject json = new  JsonObject();
			json.Put("lang", lang);
            try {
                Post("3000", "", json.ToString(),true, fn);
                return true;
            }
            catch (Exception ex) {
                PCLogger.warn(ex.Message);
            }
            return false;
        }
        #endregion

        #region 文件下载
        /**
         * 下载001.ver文件
         * -------------
         */
        public static bool DownloadVerFile(string releativeUrl, string storePath) {
            // No progress or error callbacks; Download resolves the relative URL and chooses the
            // host.
            return Download(releativeUrl, storePath, null, null);
        }
        /**
         * 下载二进制数据文件
         * -------------
         */
        public static bool DownloadBin(string filename, string storePath) {
            // Builds its own URL under DevFileTmp instead of going through Download, but uses the
            // same host order as DownloadRest.
            var domain = Cache.DiagnosisServer.Host;
            var port = Cache.DiagnosisServer.Port;
            var path = "http://" + domain + ":" + port + "/CCDPWebServer/DevFileTmp/" + filename;
            // Probe order on a public host with bOSS set: English UI and a reachable www host
            // select a separate CDN, otherwise the first reachable of the cdn and www hosts. If
            // none answers, the configured host is kept. Each ping blocks the caller.
            if (!domain.Contains("192.168.") && Cache.bOSS) {
                if (Cache.Language== Lang.LanguageEng && YPing.ping_host("www.diag-portal.example", Cache.DiagnosisServer.Port)) {
                    path = "http://cdn.parts-store.example//CCDPWebServer/DevFileTmp/" + filename;
                } else if (YPing.ping_host("cdn.diag-portal.example", Cache.DiagnosisServer.Port)) {
                    path = "http://cdn.diag-portal.example//CCDPWebServer/DevFileTmp/" + filename;
                } else if (YPing.ping_host("www.diag-portal.example", Cache.DiagnosisServer.Port)) {
                    path = "http://www.diag-portal.example:" + port + "/CCDPWebServer/DevFileTmp/" + filename;
                }
            }
            // Backslashes in the name become URL slashes, so "a\b.bin" is requested as
            // ".../DevFileTmp/a/b.bin".
            path = path.Replace("\\", "/");
            var fi = new FileInfo(storePath);
            // Creates the target folder first; the check is skipped when the path has no directory
            // part.
            if (!String.IsNullOrEmpty(fi.DirectoryName) && !Directory.Exists(fi.DirectoryName)) {
                Directory.CreateDirectory(fi.DirectoryName);
            }
            return FileDownloader.DownloadBin(path, storePath, "");
        }
        public static bool DownloadServerSetting() {
            var lang = YTextMap.IsChn ? "zh-cn" : "en";
            var path = "CCDP_Web/" + lang + "/setting/serverlist.xml";
            // The old server list is deleted before the download, so an old copy is not left
            // behind if the download does not write a new one.
            YFile.Delete(Resource.GetWebServerListFile());
            // The path is relative to /CCDPWebServer/ and is fetched by DownloadRest with no
            // callbacks.
            return DownloadRest(path, Resource.GetWebServerListFile(), null, null);
        }
        public static bool HasNewVersionZip(string version, ref string retVersion, out JsonObject json)
        {
            
            // A synchronous GET: the caller waits for the whole reply. Get sends these entries as
            // request parameters to the version page on the configured host.
            var result = Get(new Dictionary<string, string>()
            {
                {"WebVersion", version},
                {"zip","zip"},
                {"lang",YTextMap.IsChn ? "cn" : "en"},
                {"deviceId", YCacheFunction.Device.GetDeviceId()},
                { "deviceName", YCacheFunction.Device.GetDeviceName()},
                {"appVersion", Cache.AppVersion},
                { "appType", "pc"}
            }
            );
            // The response body is parsed directly; the JsonObject is returned through json even
            // when no newer version is reported.
            json = new JsonObject(result);

            var mainVersion = json.Get("MainVersion");
            if (!string.IsNullOrEmpty(mainVersion))
            {
                retVersion = mainVersion;
                return ResponseHelper.CompareVersion(mainVersion, version) > 0;
            }
            //如果未指定版本号，则升级到最新版本
            return true;
        }

        /// <summary>
        /// Downloads each entry of "versions" in order, then unzips it and records its version. The
        /// first failed download returns false at once; earlier entries stay unzipped. A missing or
        /// empty array returns true.
        /// </summary>
        public static bool DownloadVersionZip(JsonObject json, Action<string> callback, Action<string> fnError)
        {
            if (json == null)
                return false;

            var storePath = Resource.GetWebZip();
            var jarray = json.GetArray("versions");
            if (jarray != null && jarray.Length() > 0)
            {
                for (var i = 0; i < jarray.Length(); i++)
                {
                    var jver = jarray.GetObject(i);
                    var path = jver.Get("path");
                    // FileInfo is used only for the file name: a path "web/1.2.3.4.zip" is saved
                    // as "1.2.3.4.zip" under the zip folder.
                    var fi = new FileInfo(path);
                    Callback(callback, String.Format(YTextMap.Get(YStrings.Fmt.FmtDownloadZip), fi.Name, "0%"));

                    var zipPath =  Path.Combine(storePath, fi.Name);
                    if (!Download(path, zipPath, (total, current) =>
                    {
                        // Progress as a percentage. For example, 500 of 2000 bytes gives 25, shown
                        // as "25.00%".
                        var per = current * 100f / total;
                        Callback(callback, String.Format(YTextMap.Get(YStrings.Fmt.FmtDownloadZip), fi.Name,
                            per.ToString("F2") + "%"));
                    }, fnError))
                    {
                        return false;
                    }

                    Callback(callback, String.Format(YTextMap.Get(YStrings.Fmt.FmtUnZip), fi.Name));
                    // Unzips into the web server folder before the next entry is fetched, so later
                    // zips can overwrite files from earlier ones.
                    ZipHelper.UnZip0(zipPath, Resource.GetWebServerPath());
                    Callback(callback, String.Format(YTextMap.Get(YStrings.Fmt.FmtUnZip), fi.Name));
                    var version = fi.Name;
                    var index = YString.IndexOf(version, ".zip", true);
                    if (index != -1)
                    {
                        version = version.Substring(0, index);
                    }
                    Cache.ResourceVersion = version;
                }
            }
            return true;
        }

        /// <summary>
        /// Same flow as DownloadVersionZip, but each entry gets one retry, and callback receives a
        /// float percentage next to the message.
        /// </summary>
        public static bool DownloadVersionZip2(JsonObject json, Action<float, string> callback, Action<string> fnError)
        {
            if (json == null)
                return false;

            var storePath = Resource.GetWebZip();
            var jarray = json.GetArray("versions");
            if (jarray != null && jarray.Length() > 0)
            {
                for (var i = 0; i < jarray.Length(); i++)
                {
                    var jver = jarray.GetObject(i);
                    if (!InnerDownloadVersionZip(storePath, jver, callback, fnError))
                    {
                        // Second and last attempt for this entry; a second failure stops the loop
                        // and returns false.
                        if (!InnerDownloadVersionZip(storePath, jver, callback, fnError))//重复一次
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Download's own return value is ignored. Success means the file exists and its length
        /// equals the server's FileSize. For example, FileSize 1048576 with 1000000 bytes on disk
        /// returns false, and nothing is unzipped.
        /// </summary>
        private static bool InnerDownloadVersionZip(string storePath, JsonObject jver, Action<float, string> callback, Action<string> fnError)
        {
            var path = jver.Get("path");
            var sz = jver.GetInt("FileSize");
            var fi = new FileInfo(path);
            var _msgPer = String.Format(YTextMap.Get(YStrings.Fmt.FmtDownloadZip), fi.Name, "");
            Callback2(callback,0,_msgPer);

            var zipPath = Path.Combine(storePath, fi.Name);
            Download(path, zipPath, (total, current) =>
            {
                var per = current * 100f / total;
                Callback2(callback, per, String.Format(YTextMap.Get(YStrings.Fmt.FmtDownloadZip), fi.Name,""));
            }, fnError);

            //检查文件是否下载成功
            var fi2 = new FileInfo(zipPath);
            if(!fi2.Exists || fi2.Length!= sz)
            {
                return false;
            }

            // Percentage is 0 before unzipping and 100 after, so the unzip step shows as its own
            // progress phase.
            Callback2(callback, 0, String.Format(YTextMap.Get(YStrings.Fmt.FmtUnZip), fi.Name));
            ZipHelper.UnZip0(zipPath, Resource.GetWebServerPath());
            Callback2(callback, 100, String.Format(YTextMap.Get(YStrings.Fmt.FmtUnZip), fi.Name));
            var version = fi.Name;
            var index = YString.IndexOf(version, ".zip", true);
            if (index != -1)
            {
                version = version.Substring(0, index);
            }
            Cache.ResourceVersion = version;

            return true;
        }


        public static void QueryAuthorizedInformation(string deviceId, Action<bool, string> result) {
            // An empty deviceId returns without calling result, so the caller gets no callback at
            // all.
            if (string.IsNullOrEmpty(deviceId)) return;

            var serverType = ServerTypeQueryAuthorizeInformation;
            var json = new JsonObject();
            json.Put("deviceId", deviceId);
            // The JSON is Base64-encoded here, and twiceBase64 makes Post decode the reply twice.
            var dataPack = YString.ToBase64(json.ToString());
            Post(serverType, "0", dataPack, true, result);
        }
        /// <summary>
        /// Unlike QueryAuthorizedInformation, this sends deviceId in the query string of a
        /// getModuleFunctionIds URL and has no form fields.
        /// </summary>
        public static void QueryAuthorizedInformation2(string deviceId, Action<bool, string> result) {
            if (string.IsNullOrEmpty(deviceId)) return;

            var domain = Cache.DiagnosisServer.Host;
            var port = Cache.DiagnosisServer.Port;
            var path = "http://" + domain + ":" + port + "/CCDPWebServer/CCDP2Server.aspx";
            if (!domain.Contains("192.168.")) {
                if (Cache.bOSS) {
                    port = 10001;
                    if (YPing.ping_host("www.diag-portal.example", Cache.DiagnosisServer.Port)) {
                        path = "http://www.diag-portal.example:" + port + "/CCDPWebServer/CCDP2Server.aspx";
                    }
                }
            }
            // This host check decides the final URL: a fixed host when the configured host
            // contains "112" or "ccdp", otherwise the configured host and port.
            if (Cache.DiagnosisServer.Host.ToString().Contains("112"))
            {
                path = "http://203.0.113.24:10001/ccdp/programgroup.do?method=getModuleFunctionIds&deviceId=" + deviceId;
            }
            else if (Cache.DiagnosisServer.Host.ToString().Contains("ccdp"))
            {
                path = "http://diag-portal.example:10001/ccdp/programgroup.do?method=getModuleFunctionIds&deviceId=" + deviceId;
            }
            else
            {
                path = "http://" + domain + ":" + Cache.DiagnosisServer.Port + "/ccdp/programgroup.do?method=getModuleFunctionIds&deviceId=" + deviceId;
            }

            var client = new RestClient(path);
            var request = new RestRequest(Method.POST);
            request.AddHeader("Accept", "*/*");
            client.ExecuteAsync(request, (IRestResponse response) => {
                if (response.StatusCode == HttpStatusCode.OK) {
                    var content = response.Content;
                    var status = false;
                    // The reply is not Base64-decoded, and success is reported for any HTTP 200
                    // reply, whatever CodeType the envelope holds.
                    var msg = ResponseHelper.DecodeXmlResult(content, ref status);
                    status = true;
                    CallAction(status, msg, result);
                }
                else {
                    // Any non-200 status, including a failed connection, gives false and the
                    // localized download-error text.
                    CallAction(false, YTextMap.Get(YStrings.Tips.Incorrect.HttpDownloadError), result);
                }
            });
        }

        /**
         * 获取授权文件
         */
        public static void QueryAuthorizedFile(string deviceId, Action<bool, string> result) {
            // Same payload as QueryAuthorizedInformation, with ServerType "9" and sent through
            // Post2.
            if (string.IsNullOrEmpty(deviceId)) return;

            var serverType = ServerTypeQueryAuthorizeFile;
            var json = new JsonObject();
            json.Put("deviceId", deviceId);
            var dataPack = YString.ToBase64(json.ToString());
            Post2(serverType, "0", dataPack, true, result);
        }

        // 下载授权文件
        public static bool DownloadLicense(string deviceId, string functionId, string relativePath, Action<long, long> fnProgress = null, Action<string> fnError = null) {
            // The file is named functionId + ".lic". If relativePath contains deviceId, it goes
            // into a per-device subfolder. For example, deviceId "D1", functionId "F7" and a path
            // containing "D1" give <license folder>/D1/F7.lic.
            var path = Resource.GetLicensePath();
            //如果授权文件要求要将授权文件放在私有目录下
            if (YString.Contain(relativePath, deviceId, true)) {
                path = Path.Combine(Resource.GetLicensePath(), deviceId);
                if (!Directory.Exists(path)) {
                    Directory.CreateDirectory(path);
                }
            }
            path = Path.Combine(path, functionId + ".lic");
            var result = Download(relativePath, path, fnProgress, fnError);
            return result;
        }
        /// <summary>
        /// Makes at most nRetry attempts and returns at the first success. With nRetry zero or
        /// below, nothing is downloaded and the result is false.
        /// </summary>
        public static bool DownloadLicense(string deviceId, string functionId, string relativePath, Action<long, long> fnProgress, Action<string> fnError,int nRetry)
        {
            var path = Resource.GetLicensePath();
            //如果授权文件要求要将授权文件放在私有目录下
            if (YString.Contain(relativePath, deviceId, true))
            {
                path = Path.Combine(Resource.GetLicensePath(), deviceId);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            var retVal = false;
            path = Path.Combine(path, functionId + ".lic");
            for (;nRetry > 0;nRetry--)
            {
                retVal = Download(relativePath, path, fnProgress, fnError);
                if (retVal)
                    return true;

                // Blocks the calling thread for one second after every failure, including the
                // last. Three failed attempts take at least three seconds.
                System.Threading.Thread.Sleep(1*1000);
            }
            return retVal;
        }

        //下载SYMBOL的0x00000001.zip文件
        public static bool Download0Zip(string relativePath, string storePath, Action<long, long> fnProgress, Action<string> fnError) {
            // A plain pass-through to Download.
            return Download(relativePath, storePath, fnProgress, fnError);
        }
        #endregion

        #region 私有实现
        private static bool Download(string relative, string storePath, Action<long, long> fnProgress, Action<string> fnError) {
            // A null or empty source or target returns false before any network access.
            if (string.IsNullOrEmpty(relative) || string.IsNullOrEmpty(storePath)) return false;

            var domain = Cache.DiagnosisServer.Host;
            var port = Cache.DiagnosisServer.Port;
            // Leading slashes and backslashes are removed, so "/a/b.zip" and "a/b.zip" map to the
            // same ".../CCDPWebServer/a/b.zip".
            var rel = relative.TrimStart("/\\".ToCharArray());
            var path = "http://" + domain + ":" + port + "/CCDPWebServer/" + rel;
            if (!domain.Contains("192.168.")) {
                if (Cache.bOSS) {
                    // A URL containing ".lic" is tried on the cdn host, then the www host,
                    // skipping the English-only CDN. Other files follow the same order as
                    // DownloadRest. If no probe answers, the configured URL is used.
                    if (path.Contains(".lic")) {
                        if (YPing.ping_host("cdn.diag-portal.example", Cache.DiagnosisServer.Port)) {
                            path = "http://cdn.diag-portal.example//CCDPWebServer/" + rel;
                        } else if (YPing.ping_host("www.diag-portal.example", Cache.DiagnosisServer.Port)) {
                            path = "http://www.diag-portal.example:" + port + "/CCDPWebServer/" + rel;
                        }
                    } else if (Cache.Language == Lang.LanguageEng && YPing.ping_host("www.diag-portal.example", Cache.DiagnosisServer.Port)) {
                        path = "http://cdn.parts-store.example//CCDPWebServer/" + rel;
                    } else if (YPing.ping_host("cdn.diag-portal.example", Cache.DiagnosisServer.Port)) {
                        path = "http://cdn.diag-portal.example//CCDPWebServer/" + rel;
                    } else if (YPing.ping_host("www.diag-portal.example", Cache.DiagnosisServer.Port)) {
                        path = "http://www.diag-portal.example:" + port + "/CCDPWebServer/" + rel;
                    }
                }
            }
            return FileDownloader.Download(path, storePath, fnProgress, fnError);
        }
        /// <summary>
        /// Same URL and host rules as Download without the license branch; the transfer goes
        /// through FileDownloader.DownloadRest.
        /// </summary>
        private static bool DownloadRest(string relative, string storePath, Action<long, long> fnProgress, Action<string> fnError) {
            if (string.IsNullOrEmpty(relative) || string.IsNullOrEmpty(storePath)) return false;

            var domain = Cache.DiagnosisServer.Host;
            var port = Cache.DiagnosisServer.Port;
            var rel = relative.TrimStart("/\\".ToCharArray());
            var path = "http://" + domain + ":" + port + "/CCDPWebServer/" + rel;
            if (!domain.Contains("192.168.") && Cache.bOSS) {
                
                if (Cache.Language == Lang.LanguageEng && YPing.ping_host("www.diag-portal.example", Cache.DiagnosisServer.Port)) {
                    path = "http://cdn.parts-store.example//CCDPWebServer/" + rel;
                } else if (YPing.ping_host("cdn.diag-portal.example", Cache.DiagnosisServer.Port)) {
                    path = "http://cdn.diag-portal.example//CCDPWebServer/" + rel;
                } else if (YPing.ping_host("www.diag-portal.example", Cache.DiagnosisServer.Port)) {
                    path = "http://www.diag-portal.example:" + port + "/CCDPWebServer/" + rel;
                }
            }
            return FileDownloader.DownloadRest(path, storePath, fnProgress, fnError);
        }
        /// <summary>
        /// Sends the three form fields to CCDP2Server.aspx. On a public host with bOSS set, the www
        /// host replaces the configured one if it answers a ping. ExecuteAsync returns at once, and
        /// result is called later from RestSharp's completion callback.
        /// </summary>
        private static void Post(string serverType, string dataType, string dataPack, bool twiceBase64, Action<bool, string> result) {
            var domain = Cache.DiagnosisServer.Host;
            var port = Cache.DiagnosisServer.Port;
            var path = "http://" + domain + ":" + port + "/CCDPWebServer/CCDP2Server.aspx";
            if (!domain.Contains("192.168.")) {
                if (Cache.bOSS) {
                    if (YPing.ping_host("www.diag-portal.example", Cache.DiagnosisServer.Port)) {
                        path = "http://www.diag-portal.example:" + port + "/CCDPWebServer/CCDP2Server.aspx";
                    }
                }
            }

            var client = new RestClient(path);
            var request = new RestRequest(Method.POST);
            request.AddParameter("ServerType", serverType);
            request.AddParameter("DataType", dataType);
            request.AddParameter("DataPack", dataPack);
            request.AddHeader("Accept", "*/*");
            client.ExecuteAsync(request, (IRestResponse response) => {
                if (response.StatusCode == HttpStatusCode.OK) {
                    var content = response.Content;
                    var status = false;
                    var msg = ResponseHelper.DecodeXmlResult(content, ref status);
                    // Base64 decoding happens only when the envelope reports success; otherwise
                    // result receives the raw text from DecodeXmlResult. twiceBase64 adds a second
                    // decode for payloads encoded twice.
                    if (status) {
                        msg = YString.FromBase64(msg);
                        if (twiceBase64) {
                            msg = YString.FromBase64(msg);
                        }
                    }
                    CallAction(status, msg, result);
                }
                else {
                    CallAction(false, YTextMap.Get(YStrings.Tips.Incorrect.HttpDownloadError), result);
                }
            });
        }
        /// <summary>
        /// Same request and reply handling as Post; only the URL chosen when bOSS is set differs.
        /// </summary>
        private static void Post2(string serverType, string dataType, string dataPack, bool twiceBase64, Action<bool, string> result) {
            var domain = Cache.DiagnosisServer.Host;
            var port = Cache.DiagnosisServer.Port;
            var path = "http://" + domain + ":" + port + "/CCDPWebServer/CCDP2Server.aspx";
            if (!domain.Contains("192.168.")) {
                if (Cache.bOSS) {
                    if (YPing.ping_host("www.diag-portal.example", Cache.DiagnosisServer.Port)) {
                        path = "http://www.diag-portal.example:" + port + "/CCDPWebServer/CCDP2Server.aspx";
                    }
                    path = "http://esa.diag-portal.example/CCDPWebServer/CCDP2Server.aspx";
                }
            }

            var client = new RestClient(path);
            var request = new RestRequest(Method.POST);
            request.AddParameter("ServerType", serverType);
            request.AddParameter("DataType", dataType);
            request.AddParameter("DataPack", dataPack);
            request.AddHeader("Accept", "*/*");
            client.ExecuteAsync(request, (IRestResponse response) => {
                if (response.StatusCode == HttpStatusCode.OK) {
                    var content = response.Content;
                    var status = false;
                    var msg = ResponseHelper.DecodeXmlResult(content, ref status);
                    if (status) {
                        msg = YString.FromBase64(msg);
                        if (twiceBase64) {
                            msg = YString.FromBase64(msg);
                        }
                    }
                    CallAction(status, msg, result);
                }
                else {
                    CallAction(false, YTextMap.Get(YStrings.Tips.Incorrect.HttpDownloadError), result);
                }
            });
        }
        /// <summary>
        /// Blocking GET to the version page on the configured host, with no host probing. It
        /// returns the body text and ignores the HTTP status.
        /// </summary>
        private static string Get(Dictionary<string, string> parameters) {
            var domain = Cache.DiagnosisServer.Host;
            var port = Cache.DiagnosisServer.Port;
            var path = "http://" + domain + ":" + port + "/CCDPWebServer/GetWebVersion_Old.aspx";
            RestRequest request;
            var client = new RestClient(path);
            request = new RestRequest(RestSharp.Method.GET);
            if (parameters != null) {
                foreach (var p in parameters) {
                    request.AddParameter(p.Key, p.Value);
                }
            }
            return client.Execute(request).Content;
        }

        /**
         * 处理回调
         */
        private static void CallAction(bool status, string message, Action<bool, string> action) {
            // Callbacks are optional; a null action is skipped without error.
            if (action != null) {
                action.Invoke(status, message);
            }
        }
        private static void Callback(Action<string> fnCallback, string msg) {
            if (fnCallback != null) {
                fnCallback.Invoke(msg);
            }
        }
        private static void Callback2(Action<float, string> fnCallback, float fv, string msg) {
            if (fnCallback != null) {
                fnCallback.Invoke(fv, msg);
            }
        }


        #endregion

    }
}
