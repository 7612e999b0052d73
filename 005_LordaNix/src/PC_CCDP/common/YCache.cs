/*
 * Holds the program's shared runtime state in a single instance reached through YCache.Cache:
 * server settings, language, versions, login and auto-connect details. The private constructor
 * fills in default servers, and Initialize loads configuration and versions into the instance.
 */
using LordaNix.PC_CCDP.CCDPCommon;
using LordaNix.PC_CCDP.json;
using LordaNix.PC_CCDP.tech;
using System;
using System.Collections.Generic;

namespace LordaNix.PC_CCDP.common
{
    public class YCache
    {
        /// <summary>
        /// Only the static MCache field calls this constructor, so exactly one instance exists.
        /// </summary>
        private YCache() { 
			DiagnosisServer = new YServer();
			TechnicianServer = new YServer();
			// Three built-in servers; only code inside this class can replace the list.
			DefaultServers = new List<YServer> {
				new YServer() { Host = "203.0.113.112",Port=8090, Name = "Aliyun" },
				new YServer() { Host = "ccdp-service.example",Port=8090, Name = "iccdp" },
				new YServer() { Host = "192.168.1.37",Port=8091, Name = "Eldelin" }
		   };

            readConfigDeviceId = null;
        }

        public static YCache Cache
        {
            get { return MCache; }
        }
		public DateTime timeBinded;
		public DateTime timeJumpingApp;
		public bool bOSS = false;
		public bool bAutoCheckUp = false;


		/// <summary>
		/// Order matters here: the text map takes Language as it stands after Configure.Load, and
		/// then the resource and app versions are loaded.
		/// </summary>
		public void Initialize()
        {
            YCacheFunction.Configure.Load();

            YTextMap.CurrentLang = Cache.Language;

            YCacheFunction.Version.LoadResourceVersion();
			YCacheFunction.Version.LoadAppVersion();
			timeJumpingApp = DateTime.Now;

		}

		public TechnicianMySelf Self { get; set; }
        public bool Online { get; set; }

        public bool RefreshIndex { get; set; }
        public bool Silence { get; set; }
        public bool RefreshFriend { get; set; }
        public bool RefreshMine { get; set; }

        public YServer DiagnosisServer { get; set; }
        public YServer TechnicianServer { get; set; }

        public JsonArray Faq { get; set; }

        public YDevice CurrentDevice { get; set; }

        public string readConfigDeviceId { get; set; }
		public string AutoConnectDevName { get; set; }
		public string AutoConnectDevId { get; set; }

		public Int16 AutoConnectDevWifiS { get; set; }

		public string ResourceVersion { get; set; }
        public string AppVersion { get; set; }
        public int Language { get; set; }
        public bool StartDebug { get; set; }
		public string AutoConnectDevIp { get; set; }
		public Int16 AutoConnectDevPort { get; set; }
		public bool bNeedBind { get; set; }

		private static readonly YCache MCache = new YCache();

        public List<YServer> DefaultServers { get; private set; }

        public static Int16 DefaultBroadcastPort = 6001;
        public static Int16 DefaultTcpPort = 6002;
    }
}
