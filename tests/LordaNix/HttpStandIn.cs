using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Aliyun.OSS;
using LordaNix.PC_CCDP.CCDPCommon;
using LordaNix.PC_CCDP.common;
using Server;
using Xunit;

namespace Tests.LordaNix {
	// starts the server stand-in in-process on free ports with a fresh data folder, points the
	// client's settings and local folders at it, and puts everything back afterwards
	static class HttpStandIn {
		public static void Use(Action<string> test) {
			var c = YCache.Cache;
			var saved = new[] { Resource.WebResourcePath, OssClient.Root };
			var root = Path.Combine(Path.GetTempPath(), "ccdp-http-" + Guid.NewGuid().ToString("N"));
			var server = new StandIn();
			int http = FreePort(), tech = FreePort();
			server.Start(http, tech, Path.Combine(root, "data"));
			using (new CacheState()) {
				try {
					c.DiagnosisServer = new YServer { Host = "127.0.0.1", Port = http, Name = "Local" };
					c.TechnicianServer = new YServer { Host = "127.0.0.1", Port = tech };
					c.bOSS = false;
					YTextMap.CurrentLang = Lang.LanguageChn;
					Resource.WebResourcePath = Path.Combine(root, "WebResource");
					OssClient.Root = Path.Combine(root, "OSS");
					test(Path.Combine(root, "data"));
				} finally {
					server.Stop();
					Resource.WebResourcePath = saved[0];
					OssClient.Root = saved[1];
					Directory.Delete(root, true);
				}
			}
		}

		public static string Write(string path, string text) {
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
			return path;
		}

		// answers one request with the raw reply given (status line, headers, body), holds the
		// connection open for holdMs, then closes it; returns the url to ask
		public static string Raw(string reply, int holdMs = 0) {
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			Task.Run(() => {
				using (var c = l.AcceptTcpClient()) {
					var s = c.GetStream();
					s.Read(new byte[8192], 0, 8192);
					var b = System.Text.Encoding.UTF8.GetBytes(reply);
					s.Write(b, 0, b.Length);
					System.Threading.Thread.Sleep(holdMs);
				}
				l.Stop();
			});
			return "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/f";
		}

		// waits for the reply an asynchronous call hands to its callback
		public static T Reply<T>(Action<Action<T>> call) {
			var done = new TaskCompletionSource<T>();
			call(r => done.TrySetResult(r));
			Assert.True(done.Task.Wait(10000), "no reply");
			return done.Task.Result;
		}

		public static Tuple<bool, string> Reply(Action<Action<bool, string>> call) {
			return Reply<Tuple<bool, string>>(f => call((ok, text) => f(Tuple.Create(ok, text))));
		}

		public static int FreePort() {
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			var port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}
	}
}
