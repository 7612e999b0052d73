// Stand-in for the two servers the client talks to and that cannot be had here: the diagnosis web
// server (/CCDPWebServer/: static files, CCDP2Server.aspx, GetWebVersion_Old.aspx; the licence
// servers /ccdp/programgroup.do, /ccdp/financial.do and the .lic files) and the technician server
// (/yh_tomcat_server_manager/: accounts, uploads, the OSS context's tasks and file infos), plus the
// phone's answer on UDP 6003. Written from the client's calls; it listens on 127.0.0.1 only, keeps
// everything in its data folder and always refuses licences.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
	public class StandIn
	{
		private const string Refused = "licence refused";
		private HttpListener mHttp;
		private UdpClient mUdp;
		private volatile bool mStopped;
		private string mData;
		private readonly object mLock = new object();

		/// <summary>
		/// Data folder layout: CCDPWebServer/... (static files, CCDP_Web/&lt;zh-cn|en&gt;/Zip/&lt;version&gt;.zip),
		/// users/, icons/, chat/, oss/tasks/&lt;task folder&gt;, oss/&lt;deviceId&gt;.json.
		/// </summary>
		public void Start(int httpPort, int techPort, string dataFolder, int udpPort = 6003)
		{
			mData = Path.GetFullPath(dataFolder);
			Directory.CreateDirectory(mData);
			mHttp = new HttpListener();
			foreach (var port in new HashSet<int> { httpPort, techPort })
				mHttp.Prefixes.Add("http://127.0.0.1:" + port + "/");
			mHttp.Start();
			new Thread(() =>
			{
				while (!mStopped)
				{
					try { var ctx = mHttp.GetContext(); ThreadPool.QueueUserWorkItem(_ => Handle(ctx)); }
					catch (Exception) { }
				}
			}) { IsBackground = true }.Start();
			try
			{
				mUdp = new UdpClient(new IPEndPoint(IPAddress.Loopback, udpPort));
				new Thread(Answer) { IsBackground = true }.Start();
			}
			catch (SocketException e) { Console.Error.WriteLine("UDP " + udpPort + ": " + e.Message); }
		}

		public void Stop()
		{
			mStopped = true;
			mHttp.Close();
			if (mUdp != null) mUdp.Close();
		}

		public static void Main(string[] args)
		{
			// key=value arguments
			var set = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "HttpPort", "8091" }, { "TechPort", "8911" }, { "UdpPort", "6003" }, { "Data", "data" } };
			foreach (var line in args)
			{
				var i = line.IndexOf('=');
				if (i > 0) set[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
			}
			new StandIn().Start(int.Parse(set["HttpPort"]), int.Parse(set["TechPort"]), set["Data"], int.Parse(set["UdpPort"]));
			Console.WriteLine("Server on 127.0.0.1: diagnosis " + set["HttpPort"] + ", technician " + set["TechPort"] + ", UDP " + set["UdpPort"] + ", data " + Path.GetFullPath(set["Data"]));
			Thread.Sleep(Timeout.Infinite);
		}

		private void Handle(HttpListenerContext ctx)
		{
			try
			{
				var path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
				var files = new Dictionary<string, KeyValuePair<string, byte[]>>();
				var p = Params(ctx.Request, files);
				if (path.EndsWith("/CCDP2Server.aspx"))
					Send(ctx, 200, "text/xml", p["ServerType"] == "3000" ? Root("0", B64(B64(ResourceVersions(p["DataPack"])))) : Root("1", Refused));
				else if (path.EndsWith("/GetWebVersion_Old.aspx"))
					Send(ctx, 200, "application/json", WebVersions(p["WebVersion"] ?? "", p["lang"]));
				else if (path.StartsWith("/ccdp/programgroup.do"))
					Send(ctx, 200, "text/xml", Root("1", Refused));
				else if (path.StartsWith("/ccdp/financial.do"))
					Send(ctx, 200, "application/json", new JObject { ["state"] = 0, ["massage"] = Refused }.ToString(Formatting.None));
				else if (path.EndsWith(".lic", StringComparison.OrdinalIgnoreCase))
					Send(ctx, 403, "text/plain", "");
				else if (path.StartsWith("/CCDPWebServer/"))
					SendFile(ctx, Inside(mData, path));
				else
					Technician(ctx, path.StartsWith("/yh_tomcat_server_manager/") ? path.Substring(25) : path, p, files);
			}
			catch (Exception e)
			{
				Send(ctx, 500, "text/plain", e.Message);
			}
		}

		private void Technician(HttpListenerContext ctx, string path, NameValueCollection p, Dictionary<string, KeyValuePair<string, byte[]>> files)
		{
			string reply;
			lock (mLock)
			{
				var users = Users();
				JObject user;
				switch (path)
				{
					case "/ajax/user/register.get":
						if (string.IsNullOrEmpty(p["userName"]) || users.Any(u => (string)u["userName"] == p["userName"]))
						{
							reply = Error("user name taken");
							break;
						}
						user = new JObject
						{
							["userId"] = users.Count + 1, ["userName"] = p["userName"], ["password"] = p["password"], ["nickName"] = p["nickName"],
							["email"] = p["email"], ["company"] = p["company"], ["address"] = p["address"], ["zone"] = p["zone"], ["deviceId"] = p["deviceId"],
							["icon"] = "", ["token"] = Guid.NewGuid().ToString("N"), ["rongToken"] = Guid.NewGuid().ToString("N"),
							["role"] = 1, ["roleIds"] = new JArray(1), ["unionId"] = "", ["sellServerId"] = ""
						};
						Save(user);
						reply = Ok(user);
						break;
					case "/ajax/user/login.get":
						user = users.FirstOrDefault(u => !string.IsNullOrEmpty(p["account"]) && (string)u["token"] == p["account"]);
						reply = user == null ? Error("token refused") : Ok(user);
						break;
					case "/ajax/user/get-rong-token.get":
						user = users.FirstOrDefault(u => (string)u["userId"] == p["userId"]);
						reply = user == null ? Error("no such user") : Ok(new JObject { ["rongToken"] = user["rongToken"] });
						break;
					case "/ajax/user/reset-password2.get":
						user = users.FirstOrDefault(u => (string)u["userName"] == p["userName"]);
						if (user != null) { user["password"] = p["password"]; Save(user); }
						reply = user == null ? Error("no such user") : Ok(new JObject());
						break;
					case "/ajax/chat/list-sales.get":
					case "/ajax/chat/list-tech.get":
						var role = path.EndsWith("sales.get") ? 2 : 3;
						var admin = string.Equals(p["includeAdmin"], "true", StringComparison.OrdinalIgnoreCase);
						reply = Ok(new JObject { ["content"] = new JArray(users.Where(u => (int)u["role"] == role || admin && (int)u["role"] == 0).Select(Public)) });
						break;
					case "/file/ccdp/upload-icon.post":
						if (!files.ContainsKey("file")) { reply = Error("no file"); break; }
						var icon = Path.GetFileName(p["imgName"] ?? files["file"].Key);
						Store("icons", icon, files["file"].Value);
						user = users.FirstOrDefault(u => (string)u["userId"] == p["id"]);
						if (user != null && p["type"] == "1") { user["icon"] = icon; Save(user); }
						reply = new JObject { ["status"] = "ok", ["message"] = icon }.ToString(Formatting.None);
						break;
					case "/chat-file/upload-img.post":
					case "/chat-file/upload-file.post":
						if (!files.ContainsKey("file")) { reply = Error("no file"); break; }
						var name = Path.GetFileName(p["fileName"] ?? files["file"].Key);
						Store("chat", name, files["file"].Value);
						reply = Ok(new JObject { ["content"] = new JObject { ["url"] = "http://" + ctx.Request.Url.Authority + "/chat-file/file.get?fn=" + Uri.EscapeDataString(name) } });
						break;
					case "/file/ccdp/file.get":
					case "/chat-file/file.get":
						SendFile(ctx, Inside(Path.Combine(mData, path.StartsWith("/chat") ? "chat" : "icons"), p["fn"] ?? ""));
						return;
					case "/uploadpath/opentask":
						var tasks = Path.Combine(mData, "oss", "tasks");
						reply = new JArray(Directory.Exists(tasks) ? Directory.GetDirectories(tasks).Select(Path.GetFileName) : new string[0]).ToString(Formatting.None);
						break;
					case "/appFileInfo/addAppFileInfo":
					case "/ossFileInfo/addOssFileInfo":
						var post = JObject.Parse(p["body"] ?? "{}");
						var list = FileInfos((string)post["deviceId"]);
						foreach (JObject item in (JArray)(post["fileInfos"] ?? post["OSSFileInfos"] ?? new JArray()))
						{
							item["id"] = list.Count + 1;
							list.Add(item);
						}
						File.WriteAllText(Path.Combine(mData, "oss", Path.GetFileName((string)post["deviceId"] ?? "") + ".json"), list.ToString());
						reply = Ok(new JObject());
						break;
					case "/appFileInfo/findUploadFile":
						reply = FileInfos(p["deviceId"]).ToString(Formatting.None);
						break;
					default:
						Send(ctx, 404, "text/plain", "");
						return;
				}
			}
			Send(ctx, 200, "application/json", reply);
		}

		// resource versions: the first line of each .ver file of the language's folder, by relative path
		private string ResourceVersions(string dataPack)
		{
			var lang = "";
			try { lang = (string)JObject.Parse(dataPack)["lang"] ?? ""; } catch (JsonException) { }
			var dir = Path.Combine(mData, "CCDPWebServer", "CCDP_Web", lang.StartsWith("en") ? "en" : "zh-cn");
			var versions = new JObject();
			if (Directory.Exists(dir))
				foreach (var f in Directory.GetFiles(dir, "*.ver", SearchOption.AllDirectories))
					versions[f.Substring(dir.Length + 1).Replace('\\', '/')] = File.ReadLines(f).FirstOrDefault() ?? "";
			return versions.ToString(Formatting.None);
		}

		// the zips newer than the client's version, named <version>.zip under CCDP_Web/<lang>/Zip
		private string WebVersions(string have, string lang)
		{
			var root = Path.Combine(mData, "CCDPWebServer");
			var dir = Path.Combine(root, "CCDP_Web", lang == "en" ? "en" : "zh-cn", "Zip");
			var main = have;
			var list = new JArray();
			var zips = Directory.Exists(dir) ? Directory.GetFiles(dir, "*.zip") : new string[0];
			foreach (var f in zips.Where(f => Compare(Path.GetFileNameWithoutExtension(f), have) > 0).OrderBy(f => f, Comparer<string>.Create((a, b) => Compare(Path.GetFileNameWithoutExtension(a), Path.GetFileNameWithoutExtension(b)))))
			{
				list.Add(new JObject { ["path"] = f.Substring(root.Length + 1).Replace('\\', '/'), ["FileSize"] = new FileInfo(f).Length });
				main = Path.GetFileNameWithoutExtension(f);
			}
			return new JObject { ["MainVersion"] = main, ["versions"] = list }.ToString(Formatting.None);
		}

		private static int Compare(string a, string b)
		{
			var x = a.Split('.');
			var y = b.Split('.');
			for (var i = 0; i < Math.Max(x.Length, y.Length); i++)
			{
				long m, n;
				long.TryParse(i < x.Length ? x[i] : "0", out m);
				long.TryParse(i < y.Length ? y[i] : "0", out n);
				if (m != n) return m.CompareTo(n);
			}
			return 0;
		}

		private List<JObject> Users()
		{
			var dir = Path.Combine(mData, "users");
			return Directory.Exists(dir) ? Directory.GetFiles(dir, "*.json").Select(f => JObject.Parse(File.ReadAllText(f))).OrderBy(u => (int)u["userId"]).ToList() : new List<JObject>();
		}

		private void Save(JObject user)
		{
			Store("users", Path.GetFileName((string)user["userName"]) + ".json", Encoding.UTF8.GetBytes(user.ToString()));
		}

		private JArray FileInfos(string deviceId)
		{
			var file = Path.Combine(mData, "oss", Path.GetFileName(deviceId ?? "") + ".json");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			return File.Exists(file) ? JArray.Parse(File.ReadAllText(file)) : new JArray();
		}

		private void Store(string folder, string name, byte[] data)
		{
			Directory.CreateDirectory(Path.Combine(mData, folder));
			File.WriteAllBytes(Path.Combine(mData, folder, name), data);
		}

		private static JObject Public(JObject user)
		{
			var copy = (JObject)user.DeepClone();
			copy.Remove("password");
			return copy;
		}

		private static string Ok(JObject o)
		{
			o = o["password"] != null ? Public(o) : o;
			o["status"] = "ok";
			return o.ToString(Formatting.None);
		}

		private static string Error(string text)
		{
			return new JObject { ["status"] = "error", ["content"] = text }.ToString(Formatting.None);
		}

		// the reply frame ResponseHelper.DecodeXmlResult reads: CodeType "0" is success
		private static string Root(string type, string data)
		{
			return "<Root><CodeType>" + type + "</CodeType><CodeData>" + data + "</CodeData></Root>";
		}

		private static string B64(string s)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
		}

		private static string Inside(string root, string rel)
		{
			var full = Path.GetFullPath(Path.Combine(root, rel.TrimStart('/')));
			return full.StartsWith(Path.GetFullPath(root).TrimEnd('/') + "/") ? full : null;
		}

		private static void SendFile(HttpListenerContext ctx, string file)
		{
			if (file == null || !File.Exists(file))
			{
				Send(ctx, 404, "text/plain", "");
				return;
			}
			var types = new Dictionary<string, string> { { ".xml", "text/xml" }, { ".txt", "text/plain" }, { ".ver", "text/plain" }, { ".html", "text/html" }, { ".htm", "text/html" }, { ".css", "text/css" }, { ".js", "application/javascript" }, { ".json", "application/json" }, { ".png", "image/png" }, { ".jpg", "image/jpeg" }, { ".gif", "image/gif" }, { ".zip", "application/zip" } };
			string type;
			Send(ctx, 200, types.TryGetValue(Path.GetExtension(file).ToLower(), out type) ? type : "application/octet-stream", File.ReadAllBytes(file));
		}

		private static void Send(HttpListenerContext ctx, int status, string type, string text)
		{
			Send(ctx, status, type + (type.StartsWith("text/") || type.EndsWith("json") ? "; charset=utf-8" : ""), Encoding.UTF8.GetBytes(text));
		}

		private static void Send(HttpListenerContext ctx, int status, string type, byte[] data)
		{
			try
			{
				if ((ctx.Request.Headers["Accept-Encoding"] ?? "").Contains("gzip"))
				{
					// as a server with compression on: gzipped for a client that asks for it
					var zipped = new MemoryStream();
					using (var gz = new System.IO.Compression.GZipStream(zipped, System.IO.Compression.CompressionMode.Compress))
						gz.Write(data, 0, data.Length);
					data = zipped.ToArray();
					ctx.Response.AddHeader("Content-Encoding", "gzip");
				}
				ctx.Response.StatusCode = status;
				ctx.Response.ContentType = type;
				ctx.Response.ContentLength64 = data.Length;
				ctx.Response.OutputStream.Write(data, 0, data.Length);
				ctx.Response.Close();
			}
			catch (Exception) { }
		}

		private static NameValueCollection Params(HttpListenerRequest req, Dictionary<string, KeyValuePair<string, byte[]>> files)
		{
			var p = new NameValueCollection();
			Query(p, req.Url.Query.TrimStart('?'));
			var ms = new MemoryStream();
			req.InputStream.CopyTo(ms);
			var body = ms.ToArray();
			var type = req.ContentType ?? "";
			if (type.StartsWith("application/x-www-form-urlencoded"))
				Query(p, Encoding.UTF8.GetString(body));
			else if (type.StartsWith("multipart/form-data"))
				Multipart(body, "--" + type.Substring(type.IndexOf("boundary=") + 9).Trim('"'), p, files);
			else if (body.Length > 0)
				p["body"] = Encoding.UTF8.GetString(body);
			return p;
		}

		private static void Query(NameValueCollection p, string query)
		{
			foreach (var pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
			{
				var kv = pair.Split(new[] { '=' }, 2);
				p[Uri.UnescapeDataString(kv[0].Replace('+', ' '))] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
			}
		}

		// multipart/form-data as RFC 7578 gives it: parts open with CRLF "--boundary" CRLF, headers end with CRLF CRLF
		private static void Multipart(byte[] body, string boundary, NameValueCollection p, Dictionary<string, KeyValuePair<string, byte[]>> files)
		{
			var open = Encoding.ASCII.GetBytes(boundary);
			var next = Encoding.ASCII.GetBytes("\r\n" + boundary);
			var blank = Encoding.ASCII.GetBytes("\r\n\r\n");
			var at = Find(body, open, 0);
			while (at >= 0 && at + open.Length + 2 <= body.Length && body[at + open.Length] == '\r')
			{
				var head = at + open.Length + 2;
				var start = Find(body, blank, head);
				var end = start < 0 ? -1 : Find(body, next, start + 4);
				if (end < 0) return;
				var headers = Encoding.UTF8.GetString(body, head, start - head);
				var data = new byte[end - start - 4];
				Array.Copy(body, start + 4, data, 0, data.Length);
				var name = Regex.Match(headers, "\\bname=\"([^\"]*)\"").Groups[1].Value;
				var file = Regex.Match(headers, "filename=\"([^\"]*)\"");
				if (file.Success)
					files[name] = new KeyValuePair<string, byte[]>(file.Groups[1].Value, data);
				else
					p[name] = Encoding.UTF8.GetString(data);
				at = end + 2;
			}
		}

		private static int Find(byte[] hay, byte[] needle, int from)
		{
			for (var i = from; i <= hay.Length - needle.Length; i++)
			{
				var j = 0;
				while (j < needle.Length && hay[i + j] == needle[j]) j++;
				if (j == needle.Length) return i;
			}
			return -1;
		}

		// the phone: a search gets the phone's name and address back, any other text is echoed
		private void Answer()
		{
			var from = new IPEndPoint(IPAddress.Any, 0);
			while (!mStopped)
			{
				try
				{
					var text = Encoding.UTF8.GetString(mUdp.Receive(ref from));
					var reply = text;
					try
					{
						var json = JObject.Parse(text);
						if ((string)json["cmd"] == "search")
							reply = new JObject { ["cmd"] = "search", ["requestId"] = json["requestId"], ["data"] = new JObject { ["name"] = "CCDP phone stand-in", ["ip"] = "127.0.0.1" } }.ToString(Formatting.None);
					}
					catch (JsonException) { }
					var data = Encoding.UTF8.GetBytes(reply);
					mUdp.Send(data, data.Length, from);
				}
				catch (Exception) { }
			}
		}
	}
}
