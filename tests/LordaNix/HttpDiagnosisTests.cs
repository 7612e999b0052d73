using System;
using System.IO;
using LordaNix.CCDPFileReader.Zip;
using LordaNix.PC_CCDP.common;
using LordaNix.PC_CCDP.json;
using LordaNix.PC_CCDP.net.http;
using LordaNix.PC_CCDP.parser;
using Xunit;
using static Tests.LordaNix.HttpStandIn;

namespace Tests.LordaNix {
	public class HttpDiagnosisTests {
		[Fact]
		public void VersionsZipsFilesAndServerList() => Use(data => {
			var web = Path.Combine(data, "CCDPWebServer", "CCDP_Web", "zh-cn");
			// The version file ends with CRLF, and the reported version is trimmed.
			Write(Path.Combine(web, "ZipAll.ver"), "20240102\r\n");
			var page = Write(Path.Combine(data, "k4", "k4page.txt"), "page");
			Directory.CreateDirectory(Path.Combine(web, "Zip"));
			// 20231231 is older than the local 20240101, so only 20240102 is offered below.
			ZipTool.ZipFile(page, Path.Combine(web, "Zip", "20240102.zip"));
			ZipTool.ZipFile(page, Path.Combine(web, "Zip", "20231231.zip"));

			var versions = Reply(f => DiagnosisClient.QueryResourceVersions("zh-cn", f));
			Assert.True(versions.Item1);
			Assert.Equal("20240102", new JsonObject(versions.Item2).Get("ZipAll.ver"));

			string version = null;
			JsonObject json;
			Assert.True(DiagnosisClient.HasNewVersionZip("20240101", ref version, out json));
			Assert.Equal("20240102", version);
			Assert.Equal(1, json.GetArray("versions").Length());
			// The zip is unpacked into the web server folder, and its version becomes the resource
			// version.
			Assert.True(DiagnosisClient.DownloadVersionZip2(json, null, null));
			Assert.Equal("page", File.ReadAllText(Path.Combine(Resource.GetWebServerPath(), "k4page.txt")));
			Assert.Equal("20240102", YCache.Cache.ResourceVersion);
			Assert.False(DiagnosisClient.HasNewVersionZip("20240102", ref version, out json));

			var got = Path.Combine(Resource.GetWebPath(), "got");
			// A leading slash in the server path is accepted as well as none.
			Assert.True(DiagnosisClient.DownloadVerFile("/CCDP_Web/zh-cn/ZipAll.ver", got));
			Assert.Equal("20240102\r\n", File.ReadAllText(got));
			Assert.True(DiagnosisClient.Download0Zip("CCDP_Web/zh-cn/Zip/20240102.zip", got, null, null));
			Assert.Equal(File.ReadAllBytes(Path.Combine(web, "Zip", "20240102.zip")), File.ReadAllBytes(got));
			Write(Path.Combine(data, "CCDPWebServer", "DevFileTmp", "dev", "f.bin"), "bin");
			// The backslash path is resolved under DevFileTmp. Unlike DownloadVerFile, DownloadBin
			// creates the missing target folder.
			Assert.True(DiagnosisClient.DownloadBin("dev\\f.bin", Path.Combine(got + "dir", "f.bin")));
			Assert.Equal("bin", File.ReadAllText(Path.Combine(got + "dir", "f.bin")));

			Write(Path.Combine(web, "setting", "serverlist.xml"), "<?xml version=\"1.0\"?><root><globalserver><s><name>Local</name><ip>127.0.0.1</ip><webport>8091</webport></s></globalserver></root>");
			Assert.True(DiagnosisClient.DownloadServerSetting());
			var servers = ServerXmlParser.Parse();
			Assert.Equal("Local|127.0.0.1|8091", servers[0].Name + "|" + servers[0].Host + "|" + servers[0].Port);

			// a missing file, an html page and a missing target folder are no downloads, and leave the connections free
			Assert.False(DiagnosisClient.DownloadVerFile("CCDP_Web/zh-cn/missing.ver", got));
			Assert.False(DiagnosisClient.DownloadBin("missing.bin", Path.Combine(got + "dir", "m.bin")));
			Write(Path.Combine(web, "error.html"), "<html>not found</html>");
			Assert.False(DiagnosisClient.DownloadVerFile("CCDP_Web/zh-cn/error.html", got));
			Assert.False(DiagnosisClient.DownloadVerFile("CCDP_Web/zh-cn/ZipAll.ver", Path.Combine(got + "none", "got")));
			Assert.True(DiagnosisClient.DownloadVerFile("CCDP_Web/zh-cn/ZipAll.ver", got));
		});

		[Fact]
		public void FailedVersionZipsAndReplyFramesAfterADeclaration() => Use(data => {
			// a version zip that cannot be fetched is not unpacked and leaves the version
			var version = YCache.Cache.ResourceVersion;
			// The zip does not exist on the server, and FileSize 3 is never reached.
			var json = new JsonObject("{\"versions\":[{\"path\":\"CCDP_Web/zh-cn/Zip/20240103.zip\",\"FileSize\":3}]}");
			Assert.False(DiagnosisClient.DownloadVersionZip(json, null, null));
			Assert.False(DiagnosisClient.DownloadVersionZip2(json, null, null));
			Assert.Equal(version, YCache.Cache.ResourceVersion);

			// a reply frame after an xml declaration
			var status = false;
			// CodeType 0 sets status, and CodeData is returned.
			Assert.Equal("abc", ResponseHelper.DecodeXmlResult("<?xml version=\"1.0\"?>\r\n<Root><CodeType>0</CodeType><CodeData>abc</CodeData></Root>", ref status));
			Assert.True(status);
		});

		[Fact]
		public void CutStalledOrErrorRepliesAreNoDownloads() => Use(data => {
			// a stalled reply leaves its file closed; a reply cut short or an error page is no download
			var got = Path.Combine(Resource.GetWebPath(), "got");
			const string cut = "HTTP/1.1 200 OK\r\nContent-Type: application/zip\r\nContent-Length: 10\r\n\r\nabc";
			// The reply promises 10 bytes but sends 3, so it is no download either way.
			Assert.False(FileDownloader.Download(Raw(cut, 3000), got, null, null));
			// Reading the file again shows the failed download released it.
			File.ReadAllText(got); // opens again
			Assert.False(FileDownloader.Download(Raw(cut), got, null, null));
			const string page = "HTTP/1.1 404 Not Found\r\nContent-Type: text/html\r\nContent-Length: 9\r\n\r\nnot found";
			Assert.False(FileDownloader.DownloadRest(Raw(page), got, null, null));
			Assert.False(FileDownloader.DownloadBin(Raw(page), got, ""));
			Assert.False(HTTP.DownloadBin("127.0.0.1", YCache.Cache.DiagnosisServer.Port, "missing.bin", got));

			// a chunked reply, and a resource fetched again over its earlier copy
			Assert.True(FileDownloader.DownloadResource(Raw("HTTP/1.1 200 OK\r\nContent-Type: text/xml\r\nTransfer-Encoding: chunked\r\n\r\n3\r\nabc\r\n0\r\n\r\n"), got));
			Assert.Equal("abc", File.ReadAllText(got));
			Write(Path.Combine(data, "CCDPWebServer", "CCDP_Web", "zh-cn", "ZipAll.ver"), "20240102");
			var ver = Write(Path.Combine(Resource.GetWebPath(), "ZipAll.ver"), "20240101");
			// The local 20240101 is older than the server's 20240102, so the file is replaced.
			Assert.True(ResourceDownloader.DownloadResource(ver));
			Assert.Equal("20240102", File.ReadAllText(ver));
		});

		[Fact]
		public void LicencesAreRefused() => Use(data => {
			Write(Path.Combine(data, "CCDPWebServer", "License", "dev1", "7.lic"), "key");
			Assert.False(DiagnosisClient.DownloadLicense("dev1", "7", "License/dev1/7.lic"));
			Assert.False(Reply(f => DiagnosisClient.QueryAuthorizedInformation("dev1", f)).Item1);
			Assert.False(Reply(f => DiagnosisClient.QueryAuthorizedFile("dev1", f)).Item1);
			Assert.Contains("refused", Reply(f => DiagnosisClient.QueryAuthorizedInformation2("dev1", f)).Item2);

			string ret = null, name = null, id = null, code = null, host = null;
			int type = 5, day = 0;
			var started = DateTime.Now;
			// Each call must fail on the refusal instead of waiting. The time check below covers
			// all three.
			Tools.GetAuxiInfo("ACDP", "dev1", ref name, ref id, ref ret);
			// name stays empty, and the reply text ends with "refused".
			Assert.Equal("|refused", name + "|" + ret.Substring(ret.Length - 7));
			Tools.GetAuxiCode("ACDP", "dev1", "AUX", "aux1", ref code, ref ret);
			Assert.Equal("", code);
			Tools.GetDevAuxiInfoList(true, "AUX", "aux1", ref ret, ref type, ref day, ref host, true, true, "dev1");
			Assert.Equal(0, type);
			Assert.True((DateTime.Now - started).TotalSeconds < 30, "a licence call waited for a connection");
			// A refused licence leaves no .lic file behind.
			Assert.Empty(Directory.GetFiles(Resource.GetLicensePath(), "*.lic", SearchOption.AllDirectories));
		});
	}
}
