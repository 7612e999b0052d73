/*
 * A singleton YCache holds the process-wide settings: the diagnosis server address, the key/value
 * pairs from cfg/ccdp.xml and the chosen language. LoadFromConfigureFile reads the XML pairs and
 * lays the server and language settings over the built-in defaults. It then pushes the language
 * into YTextMap so its texts follow; before that call, the YServer defaults apply and YLanguage
 * holds 0.
 */
#region

using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using PC_Update.i18n;
using PC_Update.tools;

#endregion

namespace PC_Update.res {
	public class YCache {
		private static readonly YCache MCache = new YCache();

		private YCache() {
			Server = new YServer();
			Configure = new YConfigure();
			Language = new YLanguage();
		}

		public static YCache Cache => MCache;

		public YServer Server { get; set; }

		public YConfigure Configure { get; set; }

		public YLanguage Language { get; set; }


		/// <summary>
		/// The file must be read before the lookups below; each lookup passes the current value as
		/// its default, so a missing or empty key leaves that value unchanged.
		/// </summary>
		public void LoadFromConfigureFile() {
			Configure.LoadFromConfigureFile();

			Server.DiagnosisServer.Host = Configure.GetValue(YString.KeyHttpHost, Server.DiagnosisServer.Host);
			Server.DiagnosisServer.Port = Configure.GetIntValue(YString.KeyHttpPort, Server.DiagnosisServer.Port);
			Server.DiagnosisServer.Name = Configure.GetValue(YString.KeyHttpName, Server.DiagnosisServer.Name);

			// A missing or non-numeric Language value selects Chinese.
			Language.CurrentLang = Configure.GetIntValue(YString.KeyLangName, Lang.LanguageChn);
			YTextMap.TextMap.CurrentLang = Language.CurrentLang;
		}
	}


	public class YLanguage {
		public int CurrentLang { get; set; }

		public bool IsChn => CurrentLang == Lang.LanguageChn;

		public bool IsEng => CurrentLang == Lang.LanguageEng;
	}


	public class YServer {
		public YServer.Server DiagnosisServer { get; set; }

		public YServer() {
			DiagnosisServer = new YServer.Server() {
				Host = "203.0.113.10",
				Port = 8090,
				Name = "Aliyun",
				Language = "中文",
				ServerIndex = 100,
			};
		}

		public class Server {
			public string Host { get; set; }
			public int Port { get; set; }
			public string Name { get; set; }
			public string NameEn { get; set; }
			public string Language { get; set; }
			public int ServerIndex { get; set; }

			/// <summary>
			/// NameEn and ServerIndex are not set here, so they stay null and 0 unless an
			/// initializer sets them.
			/// </summary>
			public Server() {
				Host = "";
				Port = 0;
				Name = "";
				Language = "";
			}
		}
	}


	public class YConfigure {
		public Dictionary<string, string> KeyValue { get; private set; }

		protected readonly string ConfigurePath = Path.Combine(YResources.ConfigurePath, "ccdp.xml");

		public YConfigure() {
			KeyValue = new Dictionary<string, string>();
		}

		public string GetValue(string key, string dft = "") {
			return YTool.YMap.GetString(KeyValue, key, dft);
		}

		public int GetIntValue(string key, int dft = 0) {
			return YTool.YMap.GetInt(KeyValue, key, dft);
		}

		public int GetShortValue(string key, short dft = 0) {
			return YTool.YMap.GetShort(KeyValue, key, dft);
		}

		public bool Contain(string key) {
			return YTool.YMap.Contain(KeyValue, key);
		}

		public bool CompareValue(string key, string value) {
			return GetValue(key) == value;
		}

		public void LoadFromConfigureFile() {
			if (!File.Exists(ConfigurePath))
				return;

			try {
				string xml;
				using (var sr = new StreamReader(ConfigurePath)) {
					xml = sr.ReadToEnd();
					sr.Close();
				}
				var byteArray = Encoding.UTF8.GetBytes(xml);
				var stream = new MemoryStream(byteArray);
				var xmlDoc = new XmlDocument();
				// With a null XmlResolver, external entities and DTDs referenced by the file are
				// not fetched.
				xmlDoc.XmlResolver = null;
				xmlDoc.Load(stream);

				var xmlNodeList = xmlDoc.ChildNodes;
				if (xmlNodeList.Count > 1) {
					var xmlNode = xmlNodeList[1]["keyvalue"];
					if (xmlNode != null)
						foreach (XmlElement xmlChildNode in xmlNode.ChildNodes) {
							var key = xmlChildNode["key"];
							var value = xmlChildNode["value"];
							if (key != null && value != null) {
								YTool.YMap.SetValue(KeyValue, key.InnerText, value.InnerText);
							}
						}
				}
			} catch (System.Exception ex) {
			}
		}
	}
}
