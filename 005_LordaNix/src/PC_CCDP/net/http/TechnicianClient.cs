using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Threading;
using Aliyun.OSS;
using LordaNix.PC_CCDP.CCDPCommon;
using LordaNix.PC_CCDP.common;
using static LordaNix.PC_CCDP.common.YCache;
using LordaNix.PC_CCDP.json;
using JsonObject = LordaNix.PC_CCDP.json.JsonObject;
using JsonArray = LordaNix.PC_CCDP.json.JsonArray;
using LordaNix.PC_CCDP.log;
using static PC_Update.tools.YTool;
using RestSharp;

namespace LordaNix.PC_CCDP.net.http
{
    public class TechnicianClient
    {
        private const String AliyunPort = "20080";
        private const String AliyunCtx = "technician";

        private const String DevPort = "8099";
        private const String DevCtx = "yh_tomcat_server_manager";
        private const String DevChatPort = "18080";

        public class Chat
        {
            public static String GetWebChatUrl()
            {
                if (Cache.TechnicianServer.IsAliyun)
                {
                    if (Cache.Language == Lang.LanguageChn)
                    {
                        return "http://203.0.113.10:20080/technician/user/conversation?zone=%2B000&lang=cn";
                    }
                    return "http://203.0.113.10:20080/technician/user/conversation?zone=%2B000&lang=en";
                }
                return Context.GetChatContext() + "/index.html";
            }
        }

        public class Context
        {
            public static String GetContextPath()
            {
                return "http://" + Cache.TechnicianServer.Host + (Cache.TechnicianServer.IsAliyun ? ":20080/technician" : ":" + Cache.TechnicianServer.Port + "/yh_tomcat_server_manager");
            }

            public static String GetAjaxContextPath()
            {
                return "http://" + Cache.TechnicianServer.Host + (Cache.TechnicianServer.IsAliyun ? ":20080/technician" : ":" + Cache.TechnicianServer.Port + "/yh_tomcat_server_manager");
            }

            public static String GetChatContext()
            {
                return "http://" + Cache.TechnicianServer.Host + (Cache.TechnicianServer.IsAliyun ? ":20080/webchat" : ":18080/webchat");
            }

            public static string GetOSSAjaxContextPath()
            {
                if (Cache.DiagnosisServer.IsAliyun)
                {
                    return "http://203.0.113.10:20080/technician";
                }
                return "http://" + Cache.TechnicianServer.Host + ":" + Cache.TechnicianServer.Port + "/yh_tomcat_server_manager";
            }
        }

        public class Ajax
        {

            public static List<string> DirectorysList = new List<String>();
            public static List<string> FilesinfoList = new List<String>();
            public static List<string> OSSUpDirList = new List<String>();
            public static List<string> OSSUPFilesList = new List<String>();
            public static List<int> OSSUpFileId = new List<int>();
            public static List<int> OSSUpFileSize = new List<int>();
            public static List<HttpStatusCode> OSSUPFilesState = new List<HttpStatusCode>();
            public static List<int> OSSLocalFilesState = new List<int>();
            // "\devfile\fromdev\" with this system's separator
            private static readonly string FromDev = "\\devfile\\fromdev\\".Replace('\\', Path.DirectorySeparatorChar);

            public static void LoginToken(string token, Action<string> fnCallback)
            {
                string url = GetAjaxLoginUrl();
                if (Cache.TechnicianServer.IsAliyun)
                {
                    url = "http://203.0.113.10:20080/technician/ajax/user/login-v2.get";
                }
                var client = new RestClient(url);
                var request = new RestRequest(Method.POST);
                request.AddParameter("accountType", "TOKEN");
                request.AddParameter("verifyType", "TOKEN");
                request.AddParameter("account", token);
                request.AddParameter("lang", YTextMap.LanguageSimpleName);
                request.AddHeader("Accept", "*/*");
                client.ExecuteAsync(request, response =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        String content = response.Content;
                        Callback.Call(fnCallback, content);
                    }
                });
            }

            public static void QueryRongToken(Action<string> fnCallback)
            {
                var client = new RestClient(GetAjaxQueryRongTokenUrl());
                var request = new RestRequest(Method.POST);
                request.AddParameter("userId", YCacheFunction.Technician.SelfId());
                request.AddParameter("lang", YTextMap.LanguageSimpleName);
                request.AddHeader("Accept", "*/*");
                client.ExecuteAsync(request, response =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        String content = response.Content;
                        Callback.Call(fnCallback, content);
                    }
                });
            }

            public static void QuerySales(Action<string> fnCallback)
            {
                var client = new RestClient(GetAjaxQuerySalesUrl());
                var request = new RestRequest(Method.POST);
                request.AddParameter("includeAdmin", true);
                request.AddHeader("Accept", "*/*");
                client.ExecuteAsync(request, response =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        String content = response.Content;
                        Callback.Call(fnCallback, content);
                    }
                });
            }

            public static void QueryTechSupports(Action<string> fnCallback)
            {
                var client = new RestClient(GetAjaxQueryTechSupportUrl());
                var request = new RestRequest(Method.POST);
                request.AddParameter("includeAdmin", true);
                request.AddHeader("Accept", "*/*");
                client.ExecuteAsync(request, response =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        string content = response.Content;
                        Callback.Call(fnCallback, content);
                    }
                });
            }

            public static void OSSopentask(Action<string> fnCallback)
            {
                var client = new RestClient(Context.GetOSSAjaxContextPath() + "/uploadpath/opentask");
                var request = new RestRequest(Method.POST);
                request.AddHeader("Accept", "*/*");
                client.ExecuteAsync(request, response =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        string content = response.Content;
                        var onlineArray = new JsonArray(content);
                        for (int i = 0; i < onlineArray.Length(); i++)
                        {
                            string interpath = Resource.GetDevFromDevPath() + "\\" + onlineArray.Get(i).ToString() + "\\";
                            interpath = interpath.Replace("/", "\\").Replace('\\', Path.DirectorySeparatorChar);
                            OSSUpDirList.Add(interpath);
                        }
                        Callback.Call(fnCallback, content);
                    }
                });
            }

            public static void OSSaddAppFileInfo(Action<string> fnCallback, string deviceId, string deviceName, List<string> FilesinfoList)
            {
                var client = new RestClient(Context.GetOSSAjaxContextPath() + "/appFileInfo/addAppFileInfo");

                var onlineArray = new JsonArray();

                JsonObject addAppFileInfoJson = new JsonObject();
                addAppFileInfoJson.Put("deviceId", deviceId);
                addAppFileInfoJson.Put("deviceName", deviceName);
                foreach (var item in FilesinfoList)
                {
                    var localPath = item.ToString();
                    FileInfo Fname = new FileInfo(localPath);
                    long FileLong = Fname.Length;
                    string FileShortname = Fname.Name;
                    JsonObject AppFileInfoJson = new JsonObject();
                    string UpFileInterpath;
                    UpFileInterpath = localPath;
                    OSSUpFileSize.Add((int)FileLong);
                    UpFileInterpath = Fname.DirectoryName;
                    int index = UpFileInterpath.IndexOf(FromDev);
                    UpFileInterpath = UpFileInterpath.Substring(index + FromDev.Length - 1);
                    JsonObject Filejson = new JsonObject();
                    Filejson.Put("folderUrl", UpFileInterpath);
                    Filejson.Put("fileName", FileShortname);
                    Filejson.Put("fileSize", FileLong);
                    onlineArray.Add(Filejson);
                }
                addAppFileInfoJson.Put("fileInfos", onlineArray);
                var request = new RestRequest(Method.POST);
                request.AddParameter("application/json; charset=utf-8", addAppFileInfoJson.ToString(), ParameterType.RequestBody);
                request.AddHeader("Accept", "*/*");
                addAppFileInfoJson.ToString();
                client.ExecuteAsync(request, response =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        string content = response.Content;
                        Callback.Call(fnCallback, content);
                    }
                });
            }

            public static void OSSfindUploadFile(Action<string> fnCallback, string deviceId)
            {

                var client = new RestClient(Context.GetOSSAjaxContextPath() + "/appFileInfo/findUploadFile");
                var request = new RestRequest(Method.POST);
                request.AddParameter("deviceId", deviceId);
                request.AddHeader("Accept", "*/*");
                client.ExecuteAsync(request, response =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        string content = response.Content;
                        var onlineArray = new JsonArray(content);
                        for (int i = 0; i < onlineArray.Length(); i++)
                        {
                            if (OSSUpDirList.Count > 0)
                            {
                                var jsonItem = new JsonObject(onlineArray.Get(i));
                                int OSSUpFileIdInt = jsonItem.GetInt("id", 0);
                                string fileFolder = jsonItem.Get("folderUrl");
                                string fileName = jsonItem.Get("fileName");
                                int index = OSSUpDirList[0].IndexOf(FromDev);
                                string pcpath = OSSUpDirList[0].Substring(0, index);
                                string interpath = (pcpath + "\\devfile\\fromdev" + fileFolder + "\\" + fileName).Replace('\\', Path.DirectorySeparatorChar);
                                if (!IsInsideFolder(pcpath + FromDev, interpath))
                                {
                                    continue;
                                }
                                OSSUPFilesList.Add(interpath);
                                OSSUpFileId.Add(OSSUpFileIdInt);
                            }
                        }
                        Callback.Call(fnCallback, content);
                    }
                });
            }

            public static void OSSaddOssFileInfo(Action<string> fnCallback, string deviceId, string deviceName, List<string> OSSinfoList, List<string> FilesinfoList)
            {
                var client = new RestClient(Context.GetOSSAjaxContextPath() + "/ossFileInfo/addOssFileInfo");


                var request = new RestRequest(Method.POST);
                var OSSInfoArray = new JsonArray();

                for (int i = 0; i < OSSUPFilesList.Count; i++)
                {
                    if (i >= OSSUpFileSize.Count)
                    {
                        break;
                    }
                    var localpath = OSSUPFilesList[i];
                    var UPFileSize = OSSUpFileSize[i];
                    var OssFileId = OSSUpFileId[i];
                    var OssState = "0";
                    var CurrentOssState = OSSUPFilesState[i];
                    int index = localpath.IndexOf(FromDev);
                    var ossinterpath = localpath.Substring(index + FromDev.Length).Replace("\\", "/");
                    var OSSUrlFormat = "https://files.example/" + deviceId + "/pc/" + localpath;
                    OSSUrlFormat = "https://files.example/" + deviceId + "/pc/" + ossinterpath;
                    JsonObject OSSInfoJson = new JsonObject();
                    var fileInfo = new FileInfo(localpath);
                    if (fileInfo.Exists == true)
                    {
                        OssState = "1";
                        UPFileSize = (int)fileInfo.Length;
                    }
                    else
                    {
                        OssState = "0";
                        OSSUrlFormat = "";
                        UPFileSize = 0;
                    }

                    OSSInfoJson.Put("ossUrl", OSSUrlFormat);
                    OSSInfoJson.Put("fileName", localpath.Substring(localpath.LastIndexOf(Path.DirectorySeparatorChar) + 1));
                    OSSInfoJson.Put("fileSize", UPFileSize);
                    OSSInfoJson.Put("appState", OssState);
                    OSSInfoJson.Put("appFileInfoId", OssFileId);
                    var CurrentOssStateInt = (int)CurrentOssState;
                    OSSInfoJson.Put("ossState", CurrentOssStateInt);
                    OSSInfoArray.Add(OSSInfoJson);
                }
                var postJson = new JsonObject();
                postJson.Put("deviceId", deviceId);
                postJson.Put("deviceName", deviceName);
                postJson.Put("OSSFileInfos", OSSInfoArray);
                request.AddParameter("application/json; charset=utf-8", postJson.ToString(), ParameterType.RequestBody);
                request.AddHeader("Accept", "*/*");
                client.ExecuteAsync(request, response =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        String content = response.Content;
                        Callback.Call(fnCallback, content);
                    }
                });
            }

            public static void OSSUpOneOssFile(string filepath)
            {
                String accessKeyId = "<OSS_ACCESS_KEY_ID>";
                String accessKeySecret = "<OSS_ACCESS_KEY_SECRET>";
                String endpoint = "http://oss-accelerate.aliyuncs.com";
                string bucketName = "acdp";
                OssClient client = new OssClient(endpoint, accessKeyId, accessKeySecret);

                // Fire-and-forget 


                new Thread(() =>
                {
                    string localpath = filepath.Replace("//", "/");
                    var devIdoss = YCache.Cache.AutoConnectDevId;

                    var devNameoss = YCache.Cache.AutoConnectDevName;
                    int index = localpath.IndexOf("/UserData/");
                    string pcosspath = "";
                    string ShortFileName = "";
                    if (index <= 0)
                    {
                        pcosspath = localpath;
                        pcosspath = pcosspath.Replace('\\', '/');
                        int insetShortNameIndex = pcosspath.LastIndexOf("/");
                        ShortFileName = pcosspath.Substring(insetShortNameIndex + 1, pcosspath.Length - insetShortNameIndex - 1);
                        ShortFileName = devNameoss + "_" + ShortFileName;
                        if (Cache.DiagnosisServer.Host.Contains("203.0.113"))
                        {
                            pcosspath = "aliyun/" + ShortFileName;
                        }
                        else
                        {
                            pcosspath = "develop/" + ShortFileName;
                        }
                    }
                    else
                    {
                        int FileFolderIndex = (localpath.Substring(0, index - 1).LastIndexOf('/'));
                        string FileFolder = localpath.Substring(FileFolderIndex + 1, index - FileFolderIndex);
                        FileFolder = "ATmatch/";
                        pcosspath = localpath.Substring(index + "/UserData/".Length);
                        pcosspath = pcosspath.Replace('\\', '/');
                        pcosspath = FileFolder + pcosspath;
                        int insetShortNameIndex = pcosspath.LastIndexOf("/");
                        ShortFileName = pcosspath.Substring(insetShortNameIndex + 1, pcosspath.Length - insetShortNameIndex - 1);
                        ShortFileName = devNameoss + "_" + ShortFileName;
                        pcosspath = pcosspath.Substring(0, insetShortNameIndex + 1) + ShortFileName;
                        if (Cache.DiagnosisServer.Host.Contains("203.0.113"))
                        {
                            pcosspath = "aliyun/" + pcosspath;
                        }
                        else
                        {
                            pcosspath = "develop/" + pcosspath;
                        }
                    }




                    string pattern = @"/(\d+)/";
                    var matches = System.Text.RegularExpressions.Regex.Matches(pcosspath, pattern);
                    if (matches.Count > 0)
                    {
                        string number = matches[0].Groups[1].Value;
                        int index1 = matches[0].Index + 1;
                        int index2 = index1 + number.Length;
                        int folderNumber;
                        int.TryParse(number, out folderNumber);
                        if (folderNumber > 0 && folderNumber <= 15)
                        {
                            number = "000" + number;
                        }

                        string part1 = pcosspath.Substring(0, index1);
                        string part2 = pcosspath.Substring(index2, pcosspath.Length - index2);
                        pcosspath = part1 + number + part2;

                    }


                    var fileInfo = new FileInfo(localpath);
                    int localState = 0;
                    if (fileInfo.Exists == true)
                    {
                        localState = 1;
                    }
                    HttpStatusCode OSSUpStatus = HttpStatusCode.NotFound;
                    if (localState == 1)
                    {
                        try
                        {
                            OSSUpStatus = client.PutObject(bucketName, pcosspath, localpath).HttpStatusCode;
                        }
                        catch
                        {
                        }
                        if (OSSUpStatus == HttpStatusCode.OK)
                        {

                            var OSSclient = new RestClient(Context.GetOSSAjaxContextPath() + "/ossFileInfo/addOssFileInfo");
                            var request = new RestRequest(Method.POST);
                            var OSSInfoArray = new JsonArray();

                            long UPFileSize;
                            UPFileSize = fileInfo.Length;
                            int OssFileId = 0;
                            var OssState = "0";
                            var CurrentOssState = OSSUpStatus;
                            var OSSUrlFormat = "https://files.example/" + devIdoss + "/pc/";
                            OSSUrlFormat = "https://files.example/" + pcosspath;
                            JsonObject OSSInfoJson = new JsonObject();

                            if (new FileInfo(localpath).Exists == true)
                            {
                                OssState = "1";
                            }
                            else
                            {
                                OssState = "0";
                                OSSUrlFormat = "";
                                UPFileSize = 0;
                            }

                            OSSInfoJson.Put("ossUrl", OSSUrlFormat);
                            OSSInfoJson.Put("fileName", ShortFileName);
                            OSSInfoJson.Put("fileSize", UPFileSize);
                            OSSInfoJson.Put("appState", OssState);
                            OSSInfoJson.Put("appFileInfoId", OssFileId);
                            var CurrentOssStateInt = (int)CurrentOssState;
                            OSSInfoJson.Put("ossState", CurrentOssStateInt);
                            OSSInfoArray.Add(OSSInfoJson);
                            var postJson = new JsonObject();
                            postJson.Put("deviceId", devIdoss);
                            postJson.Put("deviceName", devNameoss);
                            postJson.Put("OSSFileInfos", OSSInfoArray);
                            request.AddParameter("application/json; charset=utf-8", postJson.ToString(), ParameterType.RequestBody);
                            request.AddHeader("Accept", "*/*");
                            OSSclient.ExecuteAsync(request, response =>
                            {
                                if (response.StatusCode == HttpStatusCode.OK)
                                {
                                    String content = response.Content;
                                }
                            });
                        }
                    }
                }).Start();
            }

            public static void InitGetDirectoryFileList(string path)
            {
                DirectorysList = new List<string>();
                FilesinfoList = new List<String>();
            }
            public static void InitUpFileIdList(string path)
            {
                OSSUPFilesList = new List<String>();
                OSSUpFileId = new List<int>();
                OSSUPFilesState = new List<HttpStatusCode>();
                OSSUpFileSize = new List<int>();
                OSSUpDirList = new List<string>();
                OSSLocalFilesState = new List<int>();
            }

            public static void GetDirectoryFileList(List<String> paths)
            {
                for (var i = 0; i < paths.Count; i++)
                {
                    GetDirectoryFileList2(paths[i]);
                }

            }

            public static void GetDirectoryFileList2(string path)
            {

                try
                {
                    DirectoryInfo Folder = new DirectoryInfo(path);
                    //遍历文件


                    foreach (FileSystemInfo file in Folder.GetFileSystemInfos())
                    {
                        if ((file.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            DirectorysList.Add(file.FullName);
                            GetDirectoryFileList2(file.FullName);
                        }
                        else
                        {
                            FilesinfoList.Add(file.FullName);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            private static bool IsInsideFolder(string baseDir, string path)
            {
                try
                {
                    string root = Path.GetFullPath(baseDir).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                    string full = Path.GetFullPath(path);
                    return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            private static String GetAjaxLoginUrl()
            {
                return Context.GetAjaxContextPath() + "/ajax/user/login.get";
            }

            private static String GetAjaxQueryRongTokenUrl()
            {
                return Context.GetAjaxContextPath() + "/ajax/user/get-rong-token.get";
            }

            private static String GetAjaxQuerySalesUrl()
            {
                return Context.GetAjaxContextPath() + "/ajax/chat/list-sales.get";
            }

            private static String GetAjaxQueryTechSupportUrl()
            {
                return Context.GetAjaxContextPath() + "/ajax/chat/list-tech.get";
            }

            private static String GetAjaxQueryTechRegistertUrl()
            {
                return Context.GetAjaxContextPath() + "/ajax/user/register.get";
            }
            private static String GetAjaxQueryTechResetUrl()
            {
                return Context.GetAjaxContextPath() + "/ajax/user/reset-password2.get";
            }


            public static void TechRegister(string address, string company, string deviceId, string deviceName, string email, string nickname, string password, string username, string zone, string lang, Action<string> fnCallback)
            {

                var client = new RestClient(GetAjaxQueryTechRegistertUrl());
                var request = new RestRequest(Method.POST);
                request.AddParameter("address", address);
                request.AddParameter("authType", 1);
                request.AddParameter("captcha", "");
                request.AddParameter("company", company);
                request.AddParameter("deviceIMEI", "ACDP-2");
                request.AddParameter("deviceId", deviceId);
                request.AddParameter("deviceName", deviceName);
                request.AddParameter("email", email);
                request.AddParameter("nickName", nickname);
                request.AddParameter("password", password);
                request.AddParameter("userName", username);
                request.AddParameter("zone", zone);
                request.AddParameter("lang", lang);
                request.AddHeader("Accept", "*/*");
                client.ExecuteAsync(request, response =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        string content = response.Content;
                        Callback.Call(fnCallback, content);
                    }
                });
            }
            public static void TechReset(string username, string password, string devideId, Action<string> fnCallback)
            {

                var client = new RestClient(GetAjaxQueryTechResetUrl());
                var request = new RestRequest(Method.POST);
                request.AddParameter("userName", username);
                request.AddParameter("password", password);

                request.AddParameter("deviceId", devideId);
                request.AddHeader("Accept", "*/*");
                client.ExecuteAsync(request, response =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        string content = response.Content;
                        Callback.Call(fnCallback, content);
                    }
                });
            }
        }

        public class Web
        {
            public static String GetAboutUrl(String app, String res)
            {
                return Context.GetContextPath() + "/res/about.get?app=" + app + "&res=" + res + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetLoginUrl(String zone)
            {
                String z = zone.Replace("+", "%2B");
                if (Cache.TechnicianServer.IsAliyun)
                {
                    return Context.GetContextPath() + "/user/login?zone=" + z + "&lang=" + YTextMap.LanguageSimpleName;
                }
                return Context.GetContextPath() + "/user/login.get?zone=" + z + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetForgetPasswordUrl(String zone)
            {
                String z = zone.Replace("+", "%2B");
                if (Cache.TechnicianServer.IsAliyun)
                {
                    return Context.GetContextPath() + "/user/forget-password?zone=" + z + "&lang=" + YTextMap.LanguageSimpleName;
                }
                return Context.GetContextPath() + "/user/forget-password.get?zone=" + z + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetRegisterUrl(String zone)
            {
                String z = zone.Replace("+", "%2B");
                if (Cache.TechnicianServer.IsAliyun)
                {
                    return Context.GetContextPath() + "/user/register?zone=" + z + "&lang=" + YTextMap.LanguageSimpleName;
                }
                return Context.GetContextPath() + "/user/register.get?zone=" + z + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetTechnicianUrl(String userId)
            {
                return Context.GetContextPath() + "/user/technician.get?userId=" + YCacheFunction.Technician.SelfId() + "&technicianId=" + userId + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetMeUrl(Boolean silence)
            {
                return Context.GetContextPath() + "/user/me.get?userId=" + YCacheFunction.Technician.SelfId() + "&silence=" + (silence ? "on" : "off") + "&lang=" + YTextMap.LanguageSimpleName + "&appVersion=" + Cache.AppVersion;
            }

            public static String GetMe2Url()
            {
                return Context.GetContextPath() + "/user/me2.get?userId=" + YCacheFunction.Technician.SelfId() + "&lang=" + YTextMap.LanguageSimpleName + "&appVersion=" + Cache.AppVersion;
            }

            public static string GetSetVerifyDeviceUrl(string deviceId, string deviceName, string fireware)
            {
                return Context.GetContextPath() + "/user/verify-devices.get?userId=" + YCacheFunction.Technician.SelfId() + "&deviceId=" + deviceId + "&deviceName=" + deviceName + "&deviceVersion=" + fireware + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetPersonalUrl()
            {
                return Context.GetContextPath() + "/user/personal.get?userId=" + YCacheFunction.Technician.SelfId() + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetPersonalSetupUrl()
            {
                return Context.GetContextPath() + "/user/personal-setup.get?userId=" + YCacheFunction.Technician.SelfId() + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetPersonalPasswordUrl()
            {
                return Context.GetContextPath() + "/user/personal-password.get?userId=" + YCacheFunction.Technician.SelfId() + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetTechnicianMoreUrl(String userId)
            {
                return Context.GetContextPath() + "/user/technician-more.get?userId=" + YCacheFunction.Technician.SelfId() + "&technicianId=" + userId + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetFriendListUrl()
            {
                return Context.GetContextPath() + "/friend/list-friend.get?userId=" + YCacheFunction.Technician.SelfId() + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetNewFriendsUrl()
            {
                return Context.GetContextPath() + "/friend/new-friend.get?userId=" + YCacheFunction.Technician.SelfId() + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetSearchTechnicianUrl(String fuzzy)
            {
                if (String.IsNullOrEmpty(fuzzy)) return "";

                String f = fuzzy.Replace("+", "%2B");
                return Context.GetContextPath() + "/user/search-technician.get?fuzzy=" + f + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetAddGroupUrl()
            {
                return Context.GetContextPath() + "/group/add-group.get?userId=" + YCacheFunction.Technician.SelfId() + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetGroupListUrl()
            {
                return Context.GetContextPath() + "/group/list-group.get?userId=" + YCacheFunction.Technician.SelfId() + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetGroupViewUrl(String groupId)
            {
                return Context.GetContextPath() + "/group/view-group.get?groupId=" + groupId + "&userId=" + YCacheFunction.Technician.SelfId() + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetGroupMembersUrl(String groupId)
            {
                return Context.GetContextPath() + "/group/list-group-member.get?groupId=" + groupId + "&userId=" + YCacheFunction.Technician.SelfId() + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetSearchGroupMemberUrl(String fuzzy, String groupId)
            {
                if (String.IsNullOrEmpty(fuzzy)) return "";

                String f = fuzzy.Replace("+", "%2B");
                return Context.GetContextPath() + "/group/search-groupmember.get?fuzzy=" + f + "&groupId=" + groupId + "&userId=" + YCacheFunction.Technician.SelfId() + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetHexContactUrl()
            {
                return Context.GetContextPath() + "/chat/hex-contact.get?&userId=" + YCacheFunction.Technician.SelfId() + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetAgreementUrl()
            {
                return Context.GetContextPath() + "/res/agreement.get?lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetDynamicCodeUrl(String phone)
            {
                return Context.GetContextPath() + "/file/ccdp/dynamic-icon.post?userName=" + phone;
            }

            public static String GetLearnUrl()
            {
                return Context.GetContextPath() + "/article/frontIndex?userId=" + YCacheFunction.Technician.SelfId() + "&lang=" + YTextMap.LanguageSimpleName;
            }

            public static String GetFindVINUrl()
            {
                return Context.GetContextPath() + "/ajax/modelarchive/find.get?key=";
            }
        }

        public class FileImage
        {
            public static String GetPictureUrl(String picture)
            {
                if (picture.Contains("https://store.example"))
                {
                    return picture;
                }
                return Context.GetAjaxContextPath() + "/file/ccdp/file.get?type=1&fn=" + picture;
            }

            public static String GetUploadImageUrl()
            {
                return Context.GetAjaxContextPath() + "/file/ccdp/upload-icon.post";
            }

            public static String GetChatUploadImageUrl()
            {
                return Context.GetAjaxContextPath() + "/chat-file/upload-img.post";
            }

            public static String GetChatUploadFileUrl()
            {
                return Context.GetAjaxContextPath() + "/chat-file/upload-file.post";
            }

            public static Boolean UploadPicture(String pictureName, String picturePath, Int32 uid, Boolean asUserIcon, Action<Boolean, String> proc)
            {
                var fi = new FileInfo(picturePath);
                if (fi.Length > 100 * 1024)
                {
                    var cpath = Path.Combine(Path.GetTempPath(), fi.Name);
                    if (File.Exists(cpath))
                    {
                        YFile.Delete(cpath);
                    }

                    YImage.Compress(picturePath, 18, 3, cpath);

                    picturePath = cpath;
                }

                var client = new RestClient(GetUploadImageUrl());
                var request = new RestRequest(Method.POST);
                request.AddHeader("Accept", "*/*");
                request.AddFile("file", picturePath);
                request.AddParameter("imgName", pictureName);
                request.AddParameter("id", uid);
                request.AddParameter("type", (asUserIcon ? 1 : 2));
                client.ExecuteAsync(request, response =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var jsonResp = new JsonObject(response.Content);
                        var message = jsonResp.Get("message");
                        Callback.CallOk(proc, message);
                    }
                    else
                    {
                        Callback.CallError(proc, response.Content);
                    }
                });
                return true;
            }

            public static Boolean UploadChatImage(String pictureName, String picturePath, String targetId, String conversationType, Action<Int64, Int64> fnProgress, Action<Boolean, String> fnCallback)
            {
                return Upload(GetChatUploadImageUrl(), pictureName, picturePath, targetId, conversationType, fnProgress, fnCallback);
            }

            public static Boolean UploadChatFile(String fileName, String filePath, String targetId, String conversationType, Action<Int64, Int64> fnProgress, Action<Boolean, String> fnCallback)
            {
                return Upload(GetChatUploadFileUrl(), fileName, filePath, targetId, conversationType, fnProgress, fnCallback);
            }

            private static Boolean UploadChat(String uri, String fileName, String filePath, String targetId, String conversationType, Action<Boolean, String> fnCallback)
            {
                IRestClient client = new RestClient(uri);
                IRestRequest request = new RestRequest(Method.POST);
                request.AddHeader("Accept", "*/*");
                request.AddFile("file", filePath);
                request.AddParameter("fileName", fileName);
                request.AddParameter("userId", YCacheFunction.Technician.SelfId());
                request.AddParameter("targetId", targetId);
                request.AddParameter("conversationType", conversationType);
                client.ExecuteAsync(request, response =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        // Process response data here
                        var respJson = new JsonObject(response.Content);
                        var status = respJson.Get("status");
                        if (YString.Compare(status, "ok", true))
                        {
                            var content = respJson.GetObject("content");
                            var url = content.Get("url");
                            Callback.CallOk(fnCallback, url);
                        }
                        else if (YString.Compare(status, "error", true))
                        {
                            var content = respJson.Get("content");
                            Callback.CallError(fnCallback, content);
                        }
                    }
                    else
                    {
                        Callback.CallError(fnCallback, response.Content);
                    }
                });
                return true;
            }

            private static Boolean Upload(String uri, String fileName, String filePath, String targetId, String conversationType, Action<Int64, Int64> fnProgress, Action<Boolean, String> fnCallback)
            {
                try
                {
                    var boundary = DateTime.Now.Ticks.ToString("x");
                    var request = (HttpWebRequest) WebRequest.Create(uri);
                    request.ContentType = "multipart/form-data; boundary=" + boundary;
                    request.Method = "POST";
                    request.Accept = "*/*";
                    request.KeepAlive = true;
                    request.Headers.Add("Accept-Language", "zh-cn");
                    request.Headers.Add("Accept-Encoding", "gzip, deflate");
                    request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                    request.Credentials = CredentialCache.DefaultCredentials;

                    var postValues = new NameValueCollection
                    {
                        {"fileName", fileName},
                        {"userId", YCacheFunction.Technician.SelfId().ToString()},
                        {"targetId", targetId},
                        {"conversationType", conversationType},
                    };

                    Stream strm = new MemoryStream();

                    if (!String.IsNullOrEmpty(filePath))
                    {
                        boundary = "--" + boundary;
                        var formItemFormat = boundary + "\r\nContent-Disposition: form-data; name=\"{0}\";\r\n\r\n{1}\r\n";

                        // Add just the first part of this param, since we will write the file data directly to the Stream
                        foreach (var k in postValues.Keys)
                        {
                            var formItem = String.Format(formItemFormat, k, postValues[(string)k]);
                            var formItemBytes = Encoding.UTF8.GetBytes(formItem);
                            strm.Write(formItemBytes, 0, formItemBytes.Length);
                        }

                        var headerFormat = boundary + "\r\n" +
                                           "Content-Disposition: form-data; name=\"{0}\";filename=\"{1}\"\r\n" +
                                           "Content-Type:application/octet-stream\r\n" +
                                           "\r\n";
                        var header = String.Format(headerFormat, "file", fileName);
                        var headerBytes = Encoding.UTF8.GetBytes(header);
                        strm.Write(headerBytes, 0, headerBytes.Length);

                        // Write the file data directly to the Stream, rather than serializing it to a string.
                        var fileStrm = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                        var buf = new Byte[1024 * 1024];
                        while (true)
                        {
                            var i = fileStrm.Read(buf, 0, buf.Length);
                            if (i <= 0)
                            {
                                break;
                            }
                            strm.Write(buf, 0, i);
                        }
                        fileStrm.Close();
                        var closeBytes = Encoding.UTF8.GetBytes("\r\n" + boundary + "\r\nContent-Disposition: form-data; name=\"Upload\"\r\n\r\nSubmit Query\r\n" + boundary + "--");
                        strm.Write(closeBytes, 0, closeBytes.Length);

                        request.ContentLength = strm.Length;
                        var upStrm = request.GetRequestStream();
                        strm.Position = 0;
                        Int32 totalUploadSize = 0;
                        var tempBuffer = new Byte[1024 * 100];
                        while (true)
                        {
                            var i = strm.Read(tempBuffer, 0, tempBuffer.Length);
                            if (i <= 0)
                            {
                                break;
                            }
                            upStrm.Write(tempBuffer, 0, i);

                            totalUploadSize += i;
                            Callback.CallProgress(fnProgress, strm.Length, totalUploadSize);
                        }
                        Callback.CallProgress(fnProgress, strm.Length, strm.Length);
                        strm.Close();
                        upStrm.Close();
                    }

                    var responseStream = request.GetResponse().GetResponseStream();
                    if (responseStream != null)
                    {
                        var buf = new Byte[1024];
                        var responseResult = new StringBuilder();
                        while (true)
                        {
                            var i = responseStream.Read(buf, 0, 1024);
                            if (i <= 0)
                            {
                                break;
                            }

                            responseResult.Append(Encoding.UTF8.GetString(buf, 0, i));
                        }
                        responseStream.Close();

                        var respJson = new JsonObject(responseResult.ToString());
                        var status = respJson.Get("status");
                        if (YString.Compare(status, "ok", true))
                        {
                            var content = respJson.GetObject("content");
                            Callback.CallOk(fnCallback, content.Get("url"));
                        }
                        else if (YString.Compare(status, "error", true))
                        {
                            var content = respJson.Get("content");
                            Callback.CallError(fnCallback, content);
                        }
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    PCLogger.warn(ex.Message, null);
                    Callback.CallError(fnCallback, ex.Message);
                    return false;
                }
            }
        }

        public class Callback
        {
            public static void Call(Action<String> fn, String content)
            {
                if (fn != null)
                {
                    fn(content);
                }
            }

            public static void CallProgress(Action<Int64, Int64> fn, Int64 total, Int64 current)
            {
                if (fn != null)
                {
                    fn(total, current);
                }
            }

            public static void Call(Action<Boolean, String> fn, Boolean status, String content)
            {
                if (fn != null)
                {
                    fn(status, content);
                }
            }

            public static void CallOk(Action<Boolean, String> fn, String content)
            {
                Call(fn, true, content);
            }

            public static void CallError(Action<Boolean, String> fn, String content)
            {
                Call(fn, false, content);
            }
        }
    }
}
