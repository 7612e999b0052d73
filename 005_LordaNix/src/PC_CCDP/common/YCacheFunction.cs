/*
 * Gives static helpers over the process-wide YCache.Cache state: the logged-in technician, the
 * current device, server and language settings, and version strings. YConfigure reads and writes
 * an XML key/value file. Configure.Load calls YConfigure.Load and applies built-in server defaults
 * when that fails, and Configure.Flush normalises the cache before YConfigure.Flush writes it.
 * Both SetDevice overloads reset IsValid to false, so a device counts as connected only after
 * SetValidDevice marks it valid. YPing offers short ICMP reachability checks and reads the MAC
 * address of the first active network interface.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using LordaNix.PC_CCDP.CCDPCommon;
using LordaNix.PC_CCDP.json;
using LordaNix.PC_CCDP.log;
using LordaNix.PC_CCDP.net.http;
using LordaNix.PC_CCDP.parser;
using LordaNix.PC_CCDP.tech;
using LordaNix.PC_CCDP.tech.database;
using PC_Update.tools;
using static PC_Update.tools.YTool;
using LordaNix.tools;

namespace LordaNix.PC_CCDP.common
{
    public class YCacheFunction
    {
        public class Technician
        {
            /// <summary>
            /// Returns 0 when nobody is logged in, so IsMe(0) is true in that state.
            /// </summary>
            public static int SelfId()
            {
                if (YCache.Cache.Self == null)
                {
                    return 0;
                }
                return YCache.Cache.Self.Id;
            }

            /// <summary>
            /// Falls back to avatar.jpg both when no technician is cached and when the cached icon
            /// is null or empty. With withPrefix the file name is appended to a server
            /// file-download path, so an empty icon yields that path ending in fn=avatar.jpg.
            /// </summary>
            public static string SelfIcon(bool withPrefix = false)
            {
                string _Icon = "avatar.jpg";
                if (YCache.Cache.Self != null)
                {
                    _Icon = YCache.Cache.Self.Icon;
                    if (string.IsNullOrEmpty(_Icon))
                    {
                        _Icon = "avatar.jpg";
                    }
                }
                if (!withPrefix)
                {
                    return _Icon;
                }
                return "/file/ccdp/file.get?type=1&fn=" + _Icon;
            }

            /// <summary>
            /// Without a cached technician this reports RoleNormal, which none of the Is* role
            /// checks below match.
            /// </summary>
            public static int SelfRole()
            {
                if (YCache.Cache.Self != null)
                {
                    return YCache.Cache.Self.Role;
                }
                return YConstan.Role.RoleNormal;
            }

            public static string SelfNickname()
            {
                if (YCache.Cache.Self != null)
                {
                    return YCache.Cache.Self.NickName;
                }
                return "ACDP";
            }

            public static string SelfRongToken()
            {
                if (YCache.Cache.Self != null)
                {
                    return YCache.Cache.Self.RongToken;
                }
                return "00";
            }

            /// <summary>
            /// Returns null when nobody is logged in, unlike the nickname and token helpers, which
            /// return placeholder strings; the same holds for SelfSellServerId.
            /// </summary>
            public static string SelfUnionId()
            {
                if (YCache.Cache.Self != null)
                {
                    return YCache.Cache.Self.UnionId;
                }
                return null;
            }

            public static string SelfSellServerId()
            {
                if (YCache.Cache.Self != null)
                {
                    return YCache.Cache.Self.SellServerId;
                }
                return null;
            }

            /// <summary>
            /// Builds a new JsonArray from the cached RoleIds, so callers can change the result
            /// without touching the cached technician. Each entry is read with GetInt and 0 as the
            /// fallback argument. Returns null when nobody is logged in.
            /// </summary>
            public static JsonArray SelfRoleIds()
            {
                if (YCache.Cache.Self != null)
                {
                    int len = YCache.Cache.Self.RoleIds.Length();
                    List<int> list = new List<int>();
                    JsonArray roleIds = YCache.Cache.Self.RoleIds;
                    for (int i = 0; i < len; i++)
                    {
                        int id = roleIds.GetInt(i, 0);
                        list.Add(id);
                    }
                    list.ToArray();
                    JsonArray copy = new JsonArray();
                    for (int j = 0; j < len; j++)
                    {
                        int id2 = roleIds.GetInt(j, 0);
                        copy.Add(id2);
                    }
                    return copy;
                }
                return null;
            }

            public static bool IsMe(int userId)
            {
                return userId == YCacheFunction.Technician.SelfId();
            }

            public static bool IsAdministrator()
            {
                return YCache.Cache.Self != null && YCache.Cache.Self.Role == YConstan.Role.RoleAdmin;
            }

            public static bool IsSalesman()
            {
                return YCache.Cache.Self != null && YCache.Cache.Self.Role == YConstan.Role.RoleSalesman;
            }

            public static bool IsTechnicalSupport()
            {
                return YCache.Cache.Self != null && YCache.Cache.Self.Role == YConstan.Role.RoleTechnicalSupport;
            }

            /// <summary>
            /// True for any of the three staff roles; each of those checks already returns false
            /// when no technician is cached.
            /// </summary>
            public static bool IsAppManager()
            {
                return YCacheFunction.Technician.IsAdministrator() || YCacheFunction.Technician.IsSalesman() || YCacheFunction.Technician.IsTechnicalSupport();
            }
        }

        public class Database
        {
            /// <summary>
            /// A null payload leaves both the cache and the database unchanged. Otherwise the
            /// parsed technician replaces the cached one, and that same object is then written to
            /// the technician table.
            /// </summary>
            public static void RefreshSelf(JsonObject content)
            {
                if (content == null)
                {
                    return;
                }
                TechnicianMySelf _self = TechnicianParser.ParseTechnician(content);
                YCache.Cache.Self = _self;
                SqLiteDatabase.TechnicianDatabase.UpdateMy(YCache.Cache.Self);
            }

            public static void LoadSlience()
            {
                // Silence becomes true only for the exact stored string "1"; any other value, or
                // none, gives false.
                YCache.Cache.Silence = (SqLiteDatabase.TechnicianDatabase.GetKeyVal(SqliteField.KeySilence) == "1");
            }
        }

        public class Version
        {
            /// <summary>
            /// Downloads the version file into the web resource folder, keeps only its first line
            /// and deletes the file. If the download reports failure, today's date in yyyyMMdd form
            /// (eight digits) is used instead of keeping the previous value.
            /// </summary>
            public static void LoadResourceVersion()
            {
                string filePath = Path.Combine(Resource.GetWebPath(), "ZipAll.ver");
                if (ResourceDownloader.DownloadResourceVersionFile(filePath))
                {
                    using (StreamReader reader = new StreamReader(filePath, System.Text.Encoding.UTF8))
                    {
                        YCache.Cache.ResourceVersion = reader.ReadLine();
                        reader.Close();
                    }
                    YFile.Delete(filePath);
                    return;
                }
                YCache.Cache.ResourceVersion = DateTime.Now.ToString("yyyyMMdd");
            }

            public static void LoadAppVersion()
            {
                // Takes the version from the running executable's file.
                YCache.Cache.AppVersion = YFile.FileVersion(Application.ExecutablePath);
            }
        }

        public class Configure
        {
            /// <summary>
            /// YConfigure.Load returns false both for a missing file and for a read or parse error,
            /// and only then are the built-in server settings and Chinese applied here. Cache
            /// fields YConfigure.Load assigned before an exception keep those values. timeBinded is
            /// reset on every call, whichever path is taken.
            /// </summary>
            public static void Load()
            {
                if (!YConfigure.Load())
                {
                    YCache.Cache.DiagnosisServer.Host = "203.0.113.10";
                    YCache.Cache.DiagnosisServer.Port = 8091;
                    YCache.Cache.DiagnosisServer.Name = "Aliyun";

                    YCache.Cache.TechnicianServer.Host = "203.0.113.10";
                    YCache.Cache.TechnicianServer.Port = 8911;
                    YCache.Cache.Language = Lang.LanguageChn;
                }
                YCache.Cache.timeBinded = DateTime.MinValue;
            }

            /// <summary>
            /// Repairs the cache before saving. An empty diagnosis host gets the built-in host,
            /// port and name. Any language other than 1 or 2 becomes 1, so a French setting (3) is
            /// stored as Chinese.
            /// </summary>
            public static void Flush()
            {
                if (string.IsNullOrEmpty(YCache.Cache.DiagnosisServer.Host))
                {
                    YCache.Cache.DiagnosisServer.Host = "203.0.113.10";
                    YCache.Cache.DiagnosisServer.Port = 8091;
                    YCache.Cache.DiagnosisServer.Name = "Aliyun";
                }
                if (YCache.Cache.Language != Lang.LanguageChn && YCache.Cache.Language != Lang.LanguageEng)
                {
                    YCache.Cache.Language = Lang.LanguageChn;
                }
                YConfigure.Flush();
            }
        }

        public class Device
        {
            /// <summary>
            /// Reuses an existing YDevice and overwrites only the name and id, so Ip and Port from
            /// a previous device stay unless auto-connect values are set. IsValid is reset, so
            /// IsConnected stays false until SetValidDevice is called.
            /// </summary>
            public static void SetDevice(string deviceName, string deviceId)
            {
                if (YCache.Cache.CurrentDevice == null)
                {
                    YCache.Cache.CurrentDevice = new YDevice();
                }
                YCache.Cache.CurrentDevice.DeviceName = deviceName;
                YCache.Cache.CurrentDevice.DeviceId = deviceId;
                YCache.Cache.CurrentDevice.IsValid = false;
                if (YCache.Cache.AutoConnectDevIp != null)
                {
                    YCache.Cache.CurrentDevice.Ip = YCache.Cache.AutoConnectDevIp;
                }
                if (YCache.Cache.AutoConnectDevPort != 0)
                {
                    YCache.Cache.CurrentDevice.Port = YCache.Cache.AutoConnectDevPort;
                }
            }

            /// <summary>
            /// When the hardware certificate check fails for deviceId, the cached device is left
            /// untouched. The method returns nothing, so a caller sees the rejection only through
            /// GetLoadedDeviceId still reporting the old id.
            /// </summary>
            public static void SetDevice(string deviceName, string deviceId, string ip, short port, string fpga)
            {
                if (!Certificate.CheckHardwareCertificate(deviceId))
                {
                    return;
                }
                if (YCache.Cache.CurrentDevice == null)
                {
                    YCache.Cache.CurrentDevice = new YDevice();
                }
                YCache.Cache.CurrentDevice.DeviceName = deviceName;
                YCache.Cache.CurrentDevice.DeviceId = deviceId;
                YCache.Cache.CurrentDevice.Ip = ip;
                YCache.Cache.CurrentDevice.Port = port;
                YCache.Cache.CurrentDevice.Fpga = fpga;
                YCache.Cache.CurrentDevice.IsValid = false;
            }

            /// <summary>
            /// Does nothing when no device has been set, so it cannot create a connection by
            /// itself.
            /// </summary>
            public static void SetValidDevice(bool valid = true)
            {
                if (YCache.Cache.CurrentDevice != null)
                {
                    YCache.Cache.CurrentDevice.IsValid = valid;
                }
            }

            public static bool IsConnected()
            {
                return YCache.Cache.CurrentDevice != null && YCache.Cache.CurrentDevice.IsValid;
            }

            public static void Disconnect()
            {
                // Drops the whole device object, so the next SetDevice starts from a fresh YDevice
                // with no Ip or Port.
                YCache.Cache.CurrentDevice = null;
            }

            /// <summary>
            /// The name, id and Fpga getters return "" unless a device is both set and marked
            /// valid.
            /// </summary>
            public static string GetDeviceName()
            {
                if (!YCacheFunction.Device.IsConnected())
                {
                    return "";
                }
                return YCache.Cache.CurrentDevice.DeviceName;
            }

            public static string GetDeviceId()
            {
                if (!YCacheFunction.Device.IsConnected())
                {
                    return "";
                }
                return YCache.Cache.CurrentDevice.DeviceId;
            }

            /// <summary>
            /// Unlike GetDeviceId, this returns the id of a set device even before it is marked
            /// valid.
            /// </summary>
            public static string GetLoadedDeviceId()
            {
                if (YCache.Cache.CurrentDevice == null)
                {
                    return "";
                }
                return YCache.Cache.CurrentDevice.DeviceId;
            }

            /// <summary>
            /// For a connected device with no Ip, the address is filled in lazily: first the
            /// auto-connect IP, with Port reset to DefaultTcpPort, then the device manager's host
            /// IP if that is also null. This changes the cached device, so later GetPort calls
            /// return DefaultTcpPort.
            /// </summary>
            public static string GetIp()
            {
                if (YCacheFunction.Device.IsConnected() && YCache.Cache.CurrentDevice.Ip == null)
                {
                    YCache.Cache.CurrentDevice.Ip = YCache.Cache.AutoConnectDevIp;
                    YCache.Cache.CurrentDevice.Port = YCache.DefaultTcpPort;
                    if (YCache.Cache.CurrentDevice.Ip == null)
                    {
                        YCache.Cache.CurrentDevice.Ip = LordaNix.PC_CCDP.device.DeviceManager.Manager.Device.GetHostIp();
                    }
                }
                // When not connected, returns the auto-connect IP, which may be null.
                if (!YCacheFunction.Device.IsConnected())
                {
                    return YCache.Cache.AutoConnectDevIp;
                }
                return YCache.Cache.CurrentDevice.Ip;
            }

            public static short GetPort()
            {
                if (!YCacheFunction.Device.IsConnected())
                {
                    return YCache.DefaultTcpPort;
                }
                return YCache.Cache.CurrentDevice.Port;
            }

            public static string GetFpga()
            {
                if (!YCacheFunction.Device.IsConnected())
                {
                    return "";
                }
                return YCache.Cache.CurrentDevice.Fpga;
            }
        }
    }

    public class YServer
    {
        public string Host { get; set; }

        public int Port { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// True only when Host equals the literal that Configure and YConfigure use as the built-in
        /// default host, so a server loaded from those defaults reports true.
        /// </summary>
        public bool IsAliyun
        {
            get
            {
                return Host == "203.0.113.10";
            }
        }
    }

    public class YDevice
    {
        public DateTime Time;

        public Control control;

        private bool isBind;

        private int inLevel;

        public string DeviceId { get; set; }

        public string DeviceName { get; set; }

        public string Ip { get; set; }

        /// <summary>
        /// Stored as short, so it holds port values only up to 32767.
        /// </summary>
        public short Port { get; set; }

        public short WifiS { get; set; }

        public string Fpga { get; set; }

        public bool IsValid { get; set; }
    }

    public class YConfigure
    {
        /// <summary>
        /// The path is fixed once, when the type loads, from Resource.ConfigurePath.
        /// </summary>
        protected static string ConfigurePath = Path.Combine(Resource.ConfigurePath, "ccdp.xml");

        public static bool Load()
        {
            // A missing file returns false without touching the cache.
            if (!File.Exists(ConfigurePath))
            {
                return false;
            }
            try
            {
                string strConfigure;
                using (StreamReader sr = new StreamReader(ConfigurePath))
                {
                    strConfigure = sr.ReadToEnd();
                    sr.Close();
                }
                Dictionary<string, string> map = new Dictionary<string, string>();
                MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(strConfigure));
                XmlDocument xml = new XmlDocument();
                // With no resolver set, external entities or DTD references named in the file are
                // not fetched.
                xml.XmlResolver = null;
                xml.Load(stream);
                XmlNodeList list = xml.ChildNodes;
                // Index 1 is the root element when the file starts with the XML declaration that
                // Flush writes (index 0). A file without the declaration has only one child, so no
                // items are read and every setting below takes its default.
                if (list.Count > 1)
                {
                    XmlElement keyvalueNode = (XmlElement)list[1]["keyvalue"];
                    if (keyvalueNode != null)
                    {
                        // Each child of keyvalue is cast to XmlElement, so a comment or text node
                        // there throws InvalidCastException; that lands in the catch below and
                        // Load returns false.
                        foreach (XmlElement element in keyvalueNode.ChildNodes)
                        {
                            XmlElement keyNode = (XmlElement)element["key"];
                            XmlElement valueNode = (XmlElement)element["value"];
                            if (keyNode != null && valueNode != null)
                            {
                                // A later item with the same key overwrites an earlier one.
                                map[keyNode.InnerText] = valueNode.InnerText;
                            }
                        }
                    }
                }
                YCache.Cache.DiagnosisServer.Host = YMap.GetString(map, YConstan.Configure.HttpHost, "203.0.113.10");

                YCache.Cache.DiagnosisServer.Port = YMap.GetInt(map, YConstan.Configure.HttpPort, 8091);

                YCache.Cache.DiagnosisServer.Name = YMap.GetString(map, YConstan.Configure.HttpName, "Aliyun");


                // The device id is read twice: here with "" as the default, and below with null,
                // so that an absent or empty id can be told apart for binding.
                YCache.Cache.AutoConnectDevId = YMap.GetString(map, YConstan.Configure.DeviceId, "");

                YCache.Cache.AutoConnectDevName = YMap.GetString(map, YConstan.Configure.DeviceName, "");

                YCache.Cache.TechnicianServer.Host = YMap.GetString(map, YConstan.Configure.TechHost, "203.0.113.10");
                YCache.Cache.TechnicianServer.Port = YMap.GetInt(map, YConstan.Configure.TechPort, 8911);

                YCache.Cache.Language = YMap.GetInt(map, YConstan.Configure.LangName, Lang.LanguageChn);

                YCache.Cache.StartDebug = YMap.GetBoolean(map, YConstan.Configure.StartDebug, false);

                YCache.Cache.bOSS = YMap.GetBoolean(map, YConstan.Configure.OSS, false);
                YCache.Cache.bAutoCheckUp = YMap.GetBoolean(map, YConstan.Configure.AutoCheckUp, false);

                YCache.Cache.readConfigDeviceId = YMap.GetString(map, YConstan.Configure.DeviceId, null);
                // An empty string is treated like a missing key, so bNeedBind is true only for a
                // non-empty stored device id.
                if (YCache.Cache.readConfigDeviceId != null && YCache.Cache.readConfigDeviceId.Length <= 0)
                {
                    YCache.Cache.readConfigDeviceId = null;
                }

                if(YCache.Cache.readConfigDeviceId != null)
                {
                    YCache.Cache.bNeedBind = true;
                }
                else
                {
                    YCache.Cache.bNeedBind = false;
                }

                return true;
            }
            catch (Exception e)
            {
                // Logs the stack trace and source, then falls through to return false so that
                // Configure.Load applies its defaults.
                PCLogger.warn(e.StackTrace, null);
                PCLogger.warn(e.Source, null);
            }
            return false;
        }

        public static void Flush()
        {
            Dictionary<string, object> keyValuePairs = new Dictionary<string, object>()
            {
                { YConstan.Configure.HttpHost, YCache.Cache.DiagnosisServer.Host },
                { YConstan.Configure.HttpPort, YCache.Cache.DiagnosisServer.Port },
                { YConstan.Configure.HttpName, YCache.Cache.DiagnosisServer.Name },
                { YConstan.Configure.DeviceName, YCache.Cache.AutoConnectDevName },
                { YConstan.Configure.TechHost, YCache.Cache.TechnicianServer.Host },
                { YConstan.Configure.TechPort, YCache.Cache.TechnicianServer.Port },
                { YConstan.Configure.LangName, YCache.Cache.Language },
            };

            // These three flags are written only when true; Load defaults them to false, so a
            // missing entry reads back as false.
            if (YCache.Cache.StartDebug)
            {
                keyValuePairs.Add(YConstan.Configure.StartDebug, true);
            }
            // After a successful Load without an id, AutoConnectDevId is "" rather than null, so
            // an empty DeviceId item is written; Load later turns that into a null
            // readConfigDeviceId.
            if (YCache.Cache.AutoConnectDevId != null)
            {
                keyValuePairs.Add(YConstan.Configure.DeviceId, YCache.Cache.AutoConnectDevId);
            }

            if (YCache.Cache.bAutoCheckUp)
            {
                keyValuePairs.Add(YConstan.Configure.AutoCheckUp, true);
            }
            if (YCache.Cache.bOSS)
            {
                keyValuePairs.Add(YConstan.Configure.OSS, true);
            }

            // The layout matches what Load expects: the declaration first, then root, keyvalue,
            // and item elements with key and value children.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n");
            stringBuilder.Append("<root>\r\n");
            stringBuilder.Append("\t<keyvalue>\r\n");
            
            foreach(KeyValuePair<string, object> item in keyValuePairs)
            {
                stringBuilder.Append("\t\t<item>\r\n");
                // Values are XML-escaped, so a '<' or '&' in a name or host reads back as written.
                stringBuilder.Append("\t\t\t<key>" + item.Key + "</key>\r\n");
                stringBuilder.Append("\t\t\t<value>" + System.Security.SecurityElement.Escape(Convert.ToString(item.Value)) + "</value>\r\n");
                stringBuilder.Append("\t\t</item>\r\n");
            }
            stringBuilder.Append("\t</keyvalue>\r\n");
            stringBuilder.Append("</root>");
            // Passing false overwrites the whole file on every Flush.
            using (StreamWriter writer = new StreamWriter(ConfigurePath, false, Encoding.UTF8))
            {
                writer.Write(stringBuilder.ToString());
                writer.Close();
            }
        }
    }

    public class CachedImage
    {
        public static string DefaultImageName = "technician.jpg";

        public static string DefaultGroupName = "group.jpg";

        public static string DefaultImagePath = Path.Combine(Resource.TechnicianPath, DefaultImageName);

        private static Image _mDefaultImage;

        /// <summary>
        /// Loads the image on first access and keeps it for later calls; if loading yields null,
        /// the next access tries again.
        /// </summary>
        public static Image DefaultImage
        {
            get
            {
                if (_mDefaultImage == null)
                {
                    _mDefaultImage = YImage.FromFile(DefaultImagePath);
                }
                return _mDefaultImage;
            }
        }
    }

    public class YPing
    {
        /// <summary>
        /// Sends one echo request with a 200 ms timeout and reports true only for IPStatus.Success.
        /// Exceptions are logged and give false.
        /// </summary>
        public static bool ping_host(string host, int port)
        {
            try
            {
                bool result = false;
                using System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping();
                int timeout = 200;
                System.Net.NetworkInformation.PingReply reply = pingSender.Send(host, timeout);
                if (reply != null && reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                {
                    result = true;
                }
                return result;
            }
            catch (Exception e)
            {
                PCLogger.warn(e.Message, null);
                PCLogger.warn(e.Source, null);
            }
            return false;
        }

        /// <summary>
        /// Same check as above, but with TTL 128 and a 32-byte zero-filled payload.
        /// </summary>
        public static bool ping_host2(string host, int port)
        {
            try
            {
                bool result = false;
                System.Net.NetworkInformation.PingOptions options = new System.Net.NetworkInformation.PingOptions();
                options.Ttl = 128;
                byte[] buffer = new byte[32];
                using System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping();
                int timeout = 200;
                System.Net.NetworkInformation.PingReply reply = pingSender.Send(host, timeout, buffer, options);
                if (reply != null && reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                {
                    result = true;
                }
                return result;
            }
            catch (Exception e)
            {
                PCLogger.warn(e.Message, null);
                PCLogger.warn(e.Source, null);
            }
            return false;
        }

        /// <summary>
        /// Same as the two-argument ping_host, except that exceptions are swallowed without
        /// logging.
        /// </summary>
        public static bool ping_host(string host)
        {
            try
            {
                bool result = false;
                using System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping();
                int timeout = 200;
                System.Net.NetworkInformation.PingReply reply = pingSender.Send(host, timeout);
                if (reply != null && reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                {
                    result = true;
                }
                return result;
            }
            catch (Exception)
            {
            }
            return false;
        }

        public static bool ping_host2(string host)
        {
            // On Windows 7 this returns false without sending anything, so callers there always
            // see the host as unreachable.
            if (OSystem.IsWin7())
            {
                return false;
            }
            try
            {
                bool result = false;
                System.Net.NetworkInformation.PingOptions options = new System.Net.NetworkInformation.PingOptions();
                options.Ttl = 128;
                byte[] buffer = new byte[32];
                using System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping();
                int timeout = 200;
                System.Net.NetworkInformation.PingReply reply = pingSender.Send(host, timeout, buffer, options);
                if (reply != null && reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                {
                    result = true;
                }
                return result;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Takes the first interface with status Up, in the order GetAllNetworkInterfaces returns
        /// them, and returns its address as hex digits with no separators. Returns "" when no
        /// interface is up. The result is also written to the console.
        /// </summary>
        public static string GetFirstMacAddress()
        {
            string strMac = string.Empty;
            System.Net.NetworkInformation.NetworkInterface[] nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            foreach (System.Net.NetworkInformation.NetworkInterface adapter in nics)
            {
                if (adapter.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
                {
                    strMac += adapter.GetPhysicalAddress().ToString();
                    Console.WriteLine(strMac);
                    break;
                }
            }
            return strMac;
        }
    }
}
