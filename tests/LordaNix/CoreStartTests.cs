using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using LordaNix.PC_CCDP.CCDPCommon;
using LordaNix.PC_CCDP.common;
using LordaNix.PC_CCDP.log;
using Xunit;

namespace Tests.LordaNix {
	/// <summary>Keeps YCache.Cache, the language and cfg/ccdp.xml as they were before a test.</summary>
	sealed class CacheState : IDisposable {
		/// <summary>
		/// Keyed by member, so Dispose writes every saved property and field back onto the same
		/// singleton.
		/// </summary>
		readonly Dictionary<MemberInfo, object> saved = new Dictionary<MemberInfo, object>();
		readonly string text;
		readonly int lang = YTextMap.CurrentLang;
		public static readonly string File = Path.Combine(Resource.ConfigurePath, "ccdp.xml");

		public CacheState() {
			var c = YCache.Cache;
			// Only properties with a public setter are saved, since read-only ones cannot be
			// written back.
			foreach (var p in typeof(YCache).GetProperties(BindingFlags.Public | BindingFlags.Instance))
				if (p.GetSetMethod() != null) saved[p] = p.GetValue(c);
			foreach (var f in typeof(YCache).GetFields(BindingFlags.Public | BindingFlags.Instance))
				saved[f] = f.GetValue(c);
			// The saved entries hold the original server objects. Tests set Host on these fresh
			// ones, so the saved ones stay unchanged.
			c.DiagnosisServer = new YServer();
			c.TechnicianServer = new YServer();
			c.CurrentDevice = null;
			// null means no file existed, so Dispose deletes whatever the test wrote.
			text = System.IO.File.Exists(File) ? System.IO.File.ReadAllText(File) : null;
		}

		public void Dispose() {
			foreach (var m in saved) {
				if (m.Key is PropertyInfo p) p.SetValue(YCache.Cache, m.Value);
				else ((FieldInfo)m.Key).SetValue(YCache.Cache, m.Value);
			}
			YTextMap.CurrentLang = lang;
			if (text == null) System.IO.File.Delete(File);
			else System.IO.File.WriteAllText(File, text);
		}
	}

	public class CoreStartTests {
		static void Write(string xml) {
			File.WriteAllText(CacheState.File, xml);
		}

		static string Settings(params string[] kv) {
			// The declaration ends with CRLF. Splitting at '\n' and taking element 1 leaves only
			// the root element.
			var s = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<root><keyvalue>";
			for (int i = 0; i < kv.Length; i += 2)
				s += "<item><key>" + kv[i] + "</key><value>" + kv[i + 1] + "</value></item>";
			return s + "</keyvalue></root>";
		}

		[Fact]
		public void ConfigureLoadsDefaultsRoundTripsAndCreatesPaths() {
			using (new CacheState()) {
				Resource.CreatePath();
				foreach (var d in new[] { Resource.LogPath, Resource.ConfigurePath, Resource.FtpPath, Resource.TechnicianScreen, Resource.ChatPath, Resource.ResourcePath, Resource.WebResourcePath })
					Assert.True(Directory.Exists(d), d);

				var c = YCache.Cache;
				File.Delete(CacheState.File);
				// Set to now so the test can show that Load resets it to DateTime.MinValue.
				c.timeBinded = DateTime.Now;
				YCacheFunction.Configure.Load();
				// With no file, Load falls back to the built-in servers and Chinese.
				Assert.Equal(("203.0.113.10", 8091, "Aliyun"), (c.DiagnosisServer.Host, c.DiagnosisServer.Port, c.DiagnosisServer.Name));
				Assert.Equal(("203.0.113.10", 8911), (c.TechnicianServer.Host, c.TechnicianServer.Port));
				Assert.Equal(Lang.LanguageChn, c.Language);
				Assert.Equal(DateTime.MinValue, c.timeBinded);

				c.DiagnosisServer = new YServer { Host = "127.0.0.1", Port = 8123, Name = "Local" };
				c.TechnicianServer = new YServer { Host = "127.0.0.1", Port = 8124 };
				c.Language = Lang.LanguageEng;
				c.AutoConnectDevId = "D1";
				// The name holds <, & and >, so Flush must escape them for the round trip to
				// match.
				c.AutoConnectDevName = "N1 <&>";
				c.StartDebug = c.bOSS = c.bAutoCheckUp = true;
				YCacheFunction.Configure.Flush();
				c.DiagnosisServer = new YServer();
				c.TechnicianServer = new YServer();
				c.Language = 0;
				c.AutoConnectDevId = c.AutoConnectDevName = null;
				c.StartDebug = c.bOSS = c.bAutoCheckUp = false;
				YCacheFunction.Configure.Load();
				Assert.Equal(("127.0.0.1", 8123, "Local"), (c.DiagnosisServer.Host, c.DiagnosisServer.Port, c.DiagnosisServer.Name));
				Assert.Equal(("127.0.0.1", 8124), (c.TechnicianServer.Host, c.TechnicianServer.Port));
				// A stored device id is copied to readConfigDeviceId and sets bNeedBind.
				Assert.Equal((Lang.LanguageEng, "D1", "N1 <&>", "D1", true), (c.Language, c.AutoConnectDevId, c.AutoConnectDevName, c.readConfigDeviceId, c.bNeedBind));
				Assert.True(c.StartDebug && c.bOSS && c.bAutoCheckUp);

				// flags left out once false, an empty device id reads as absent, language 3 is saved as 1
				c.StartDebug = c.bOSS = c.bAutoCheckUp = false;
				c.AutoConnectDevId = "";
				c.Language = Lang.LanguageFra;
				YCacheFunction.Configure.Flush();
				c.StartDebug = c.bOSS = c.bAutoCheckUp = true;
				YCacheFunction.Configure.Load();
				Assert.False(c.StartDebug || c.bOSS || c.bAutoCheckUp);
				Assert.Equal((Lang.LanguageChn, (string)null, false), (c.Language, c.readConfigDeviceId, c.bNeedBind));

				// without the declaration the root is not found: every key gets its default
				c.StartDebug = true;
				Write(Settings("HttpHost", "127.0.0.1", "StartDebug", "true").Split('\n')[1]);
				YCacheFunction.Configure.Load();
				Assert.Equal("203.0.113.10", c.DiagnosisServer.Host);
				Assert.False(c.StartDebug);
			}
		}

		[Fact]
		public void InitializeWithClosedPortFallsBackToToday() {
			// Port 0 takes a free port, and stopping the listener leaves it closed. Initialize
			// then meets a refused connection on both servers.
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			using (new CacheState()) {
				Resource.CreatePath();
				Write(Settings("HttpHost", "127.0.0.1", "HttpPort", port.ToString(), "TechHost", "127.0.0.1", "TechPort", port.ToString(), "Language", "2"));
				YCache.Cache.DiagnosisServer.Host = "127.0.0.1";
				// GetWebPath depends on the current language, so the English ZipAll.ver is removed
				// before switching back. Initialize must then take English from "Language" 2 in
				// the file.
				YTextMap.CurrentLang = Lang.LanguageEng;
				File.Delete(Path.Combine(Resource.GetWebPath(), "ZipAll.ver"));
				YTextMap.CurrentLang = Lang.LanguageChn;
				YCache.Cache.ResourceVersion = null;

				YCache.Cache.Initialize();
				Assert.Equal(Lang.LanguageEng, YTextMap.CurrentLang);
				// With no server and no version file, the version becomes today's date as eight
				// digits, yyyyMMdd.
				Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), YCache.Cache.ResourceVersion);
			}
		}

		[Fact]
		public void LoggerWritesThroughLog4net() {
			string line = "core log " + Guid.NewGuid();
			PCLogger.Debug(line);
			// ReadWrite sharing is needed because the logger keeps the file open for writing.
			using (var s = new FileStream(Path.Combine(Resource.LogPath, "ccdp.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				Assert.Contains(line, new StreamReader(s).ReadToEnd());
		}
	}
}
