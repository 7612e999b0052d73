using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using PC_Update;
using PC_Update.i18n;
using PC_Update.net.http;
using PC_Update.res;
using Tests.LordaNix;
using Xunit;

namespace Tests.PC_Update {
	public class UpdaterTests {
		static readonly string Settings = Path.Combine(YResources.ConfigurePath, "ccdp.xml");

		// the program folder is the test output folder: keeps its cfg/ccdp.xml, cfg/PC.ver, the
		// updater's settings and texts as they were, and removes what an update left there
		static void Use(string ccdp, string localVersion, Action test) {
			var c = YCache.Cache;
			// Shared settings that the update or LoadFromConfigureFile change, put back in
			// finally.
			var saved = new object[] { c.Server.DiagnosisServer, c.Configure, c.Language.CurrentLang, YTextMap.TextMap.CurrentLang };
			var files = new Dictionary<string, string>();
			foreach (var f in new[] { Settings, YResources.WebPathPcVer })
				files[f] = File.Exists(f) ? File.ReadAllText(f) : null;
			var hadUpdate = Directory.Exists(YResources.WebPcUpdatePath);
			try {
				c.Server.DiagnosisServer = new YServer().DiagnosisServer;
				c.Configure = new YConfigure();
				Directory.CreateDirectory(YResources.ConfigurePath);
				// The settings file is a root of key/value items.
				File.WriteAllText(Settings, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<root><keyvalue>" + ccdp + "</keyvalue></root>");
				File.WriteAllText(YResources.WebPathPcVer, localVersion);
				test();
			} finally {
				c.Server.DiagnosisServer = (YServer.Server)saved[0];
				c.Configure = (YConfigure)saved[1];
				c.Language.CurrentLang = (int)saved[2];
				YTextMap.TextMap.CurrentLang = (int)saved[3];
				foreach (var f in files)
					if (f.Value == null) File.Delete(f.Key);
					else File.WriteAllText(f.Key, f.Value);
				// Only removed if this test created it.
				if (!hadUpdate && Directory.Exists(YResources.WebPcUpdatePath))
					Directory.Delete(YResources.WebPcUpdatePath, true);
				if (Directory.Exists(Path.Combine(YResources.Root, "upd-test")))
					Directory.Delete(Path.Combine(YResources.Root, "upd-test"), true);
			}
		}

		static string Server(int port) {
			return "<item><key>HttpHost</key><value>127.0.0.1</value></item><item><key>HttpPort</key><value>" + port + "</value></item>";
		}

		static (bool, string) Update() {
			var last = "";
			// Keeps the last message RunUpdate reported, which the tests compare.
			return (UpdateForm.RunUpdate(s => last = s, (total, read) => { }), last);
		}

		[Fact]
		public void OlderVersionUpdatesFromTheServerThenEqualVersionIsNewest() {
			var root = Path.Combine(Path.GetTempPath(), "ccdp-upd-" + Guid.NewGuid().ToString("N"));
			var remote = Path.Combine(root, "data", "CCDPWebServer", "PCUpdate");
			Directory.CreateDirectory(Path.Combine(root, "src", "upd-test"));
			Directory.CreateDirectory(remote);
			File.WriteAllText(Path.Combine(root, "src", "upd-test", "a.txt"), "new");
			// The archive holds upd-test/a.txt, which the update unpacks under YResources.Root.
			new FastZip().CreateZip(Path.Combine(remote, "PC.zip"), Path.Combine(root, "src"), true, null);
			File.WriteAllText(Path.Combine(remote, "PC.ver"), "1.2.0.0\r\n");
			var server = new global::Server.StandIn();
			int http = HttpStandIn.FreePort();
			server.Start(http, http, Path.Combine(root, "data"), HttpStandIn.FreePort());
			try {
				Use(Server(http), "1.1.9.9", () => {
					Assert.True(Update().Item1);
					Assert.Equal("new", File.ReadAllText(Path.Combine(YResources.Root, "upd-test", "a.txt")));
					Assert.Equal("1.2.0.0", File.ReadAllText(YResources.WebPathPcVer).Trim());

					// Once PC.zip is gone, the second run must not fetch it again, since the
					// versions are now equal.
					File.Delete(Path.Combine(YResources.WebPcUpdatePath, "PC.zip"));
					Assert.Equal((false, YTextMap.TextMap.Get(TextIndex.AlreayNewest)), Update());
					Assert.False(File.Exists(Path.Combine(YResources.WebPcUpdatePath, "PC.zip")));
				});

				// a reply cut short and html pages are no downloads, and leave the connections free
				var got = Path.Combine(root, "got");
				// Content-Length says 10 but only 3 bytes follow, so the download fails.
				Assert.False(FileDownloader.Download(HttpStandIn.Raw("HTTP/1.1 200 OK\r\nContent-Type: application/zip\r\nContent-Length: 10\r\n\r\nabc"), got, null, null));
				File.WriteAllText(Path.Combine(remote, "error.html"), "<html>not found</html>");
				var url = "http://127.0.0.1:" + http + "/CCDPWebServer/PCUpdate/";
				Assert.False(FileDownloader.Download(url + "error.html", got, null, null));
				// A second call succeeding in the same way shows the first one freed its
				// connection.
				Assert.False(FileDownloader.Download(url + "error.html", got, null, null));
				Assert.True(FileDownloader.Download(url + "PC.ver", got, null, null));
			} finally {
				server.Stop();
				Directory.Delete(root, true);
			}
		}

		[Fact]
		public void UnreachableServerReportsTheNetwork() {
			// A free port has no listener, so the update reports a network failure.
			Use(Server(HttpStandIn.FreePort()), "1.0.0.0", () =>
				Assert.Equal((false, YTextMap.TextMap.Get(TextIndex.ResourceUpdateMessageNetLinkFail)), Update()));
		}

		[Fact]
		public void SettingsWithoutServerKeepTheDefaults() {
			// LoadFromConfigureFile only: the default host is an outside address no test may reach
			Use("<item><key>Language</key><value>2</value></item>", "1.0.0.0", () => {
				YCache.Cache.LoadFromConfigureFile();
				var s = YCache.Cache.Server.DiagnosisServer;
				// No HttpHost or HttpPort in the file leaves the defaults in place, and a port
				// alone replaces only the port.
				Assert.Equal(("203.0.113.10", 8090), (s.Host, s.Port));
			});
			Use("<item><key>HttpPort</key><value>40000</value></item>", "1.0.0.0", () => {
				YCache.Cache.LoadFromConfigureFile();
				Assert.Equal(40000, YCache.Cache.Server.DiagnosisServer.Port);
			});
		}
	}
}
