using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Aliyun.OSS;
using LordaNix.PC_CCDP.common;
using LordaNix.PC_CCDP.json;
using LordaNix.PC_CCDP.net.http;
using LordaNix.PC_CCDP.tech.database;
using Xunit;
using static Tests.LordaNix.HttpStandIn;
using Ajax = LordaNix.PC_CCDP.net.http.TechnicianClient.Ajax;

namespace Tests.LordaNix {
	public class HttpTechnicianTests {
		[Fact]
		public void RegisterSignInResetAndLists() => Use(data => {
			// The reply carries status, token, userId and rongToken, used below.
			var reg = new JsonObject(Reply<string>(f => Ajax.TechRegister("addr", "co", "dev1", "ACDP", "k6@mail.example", "Nick", "pw", "k6user", "+000", "en", f)));
			Assert.Equal("ok", reg.Get("status"));

			var db = SqLiteDatabase.TechnicianDatabase;
			// The database is a singleton, so it is opened on a file under data and closed in
			// finally.
			db.Open(Path.Combine(data, "tech.db"));
			try {
				db.CreateMyTable();
				// RefreshSelf stores the login token in the opened database.
				YCacheFunction.Database.RefreshSelf(new JsonObject(Reply<string>(f => Ajax.LoginToken(reg.Get("token"), f))));
				Assert.Equal(reg.GetInt("userId"), YCacheFunction.Technician.SelfId());
				Assert.Equal("Nick", YCacheFunction.Technician.SelfNickname());
				Assert.Equal(reg.Get("token"), db.QueryLoginToken());
				Assert.Equal(reg.Get("rongToken"), new JsonObject(Reply<string>(Ajax.QueryRongToken)).Get("rongToken"));
			} finally {
				db.Close();
			}
			Assert.Equal("ok", new JsonObject(Reply<string>(f => Ajax.TechReset("k6user", "pw2", "dev1", f))).Get("status"));

			// A user with role 2 is listed among the sales, and none among the tech supports.
			Write(Path.Combine(data, "users", "s.json"), "{\"userId\":9,\"userName\":\"s\",\"nickName\":\"Sales\",\"role\":2}");
			Assert.Equal("Sales", new JsonObject(Reply<string>(Ajax.QuerySales)).GetArray("content").GetObject(0).Get("nickName"));
			Assert.Equal(0, new JsonObject(Reply<string>(Ajax.QueryTechSupports)).GetArray("content").Length());
		});

		[Fact]
		public void UploadsAreStoredAndServed() => Use(data => {
			// A fixed seed gives the same 3000 bytes on every run.
			var bytes = new byte[3000];
			new Random(7).NextBytes(bytes);
			var pic = Path.Combine(data, "..", "k7.jpg");
			File.WriteAllBytes(pic, bytes);
			var web = new WebClient();

			var icon = Reply(f => TechnicianClient.FileImage.UploadPicture("k7.jpg", pic, 1, true, f));
			Assert.True(icon.Item1);
			Assert.Equal(bytes, web.DownloadData(TechnicianClient.FileImage.GetPictureUrl(icon.Item2)));
			var chat = Reply(f => TechnicianClient.FileImage.UploadChatFile("k7.bin", pic, "2", "1", null, f));
			Assert.True(chat.Item1);
			Assert.True(Reply(f => TechnicianClient.FileImage.UploadChatImage("k7c.jpg", pic, "2", "1", null, f)).Item1);
			Assert.Equal(0, new JsonObject(Reply<string>(Ajax.QueryTechSupports)).GetArray("content").Length());
			Assert.Equal(bytes, web.DownloadData(chat.Item2));

			// StorePath is static, so it is restored for later tests.
			var store = TechnicianHttp.StorePath;
			try {
				TechnicianHttp.StorePath = Directory.CreateDirectory(Path.Combine(data, "..", "technician")).FullName;
				Assert.True(Reply(f => TechnicianHttp.UploadPicture("k7b.jpg", pic, 1, f)).Item1);
				Assert.Equal(bytes, File.ReadAllBytes(TechnicianHttp.DownloadPicture(null, 0, "k7b.jpg")));
			} finally {
				TechnicianHttp.StorePath = store;
			}
		});

		[Fact]
		public void FilesOfTheOpenTasksAreRegisteredListedAndReported() => Use(data => {
			Directory.CreateDirectory(Path.Combine(data, "oss", "tasks", "taskA"));
			Directory.CreateDirectory(Path.Combine(data, "oss", "tasks", "taskB"));
			var fromDev = Path.Combine(Resource.GetWebRoot(), "devfile", "fromdev");
			var files = new[] { Path.Combine(fromDev, "taskA", "a.txt"), Path.Combine(fromDev, "taskA", "sub", "b.txt"), Path.Combine(fromDev, "taskB", "c.txt") };
			for (var i = 0; i < files.Length; i++)
				Write(files[i], new string('x', i + 1));
			// taskC has no open task folder, so its file must not be picked up.
			Write(Path.Combine(fromDev, "taskC", "d.txt"), "no open task");
			// The Ajax lists are static. They are reset so that only this test's files are
			// counted.
			Ajax.InitUpFileIdList(null);
			Ajax.InitGetDirectoryFileList(null);

			Reply<string>(Ajax.OSSopentask);
			Assert.Equal(new[] { "taskA", "taskB" }, Ajax.OSSUpDirList.Select(d => new DirectoryInfo(d).Name).OrderBy(n => n));
			Ajax.GetDirectoryFileList(Ajax.OSSUpDirList);
			Reply<string>(f => Ajax.OSSaddAppFileInfo(f, "dev9", "ACDP", Ajax.FilesinfoList));
			var listed = new JsonArray(Reply<string>(f => Ajax.OSSfindUploadFile(f, "dev9")));
			// folderUrl is the path below fromdev with a leading slash. The sizes 1, 2 and 3 come
			// from the i + 1 characters written.
			Assert.Equal(new[] { "/taskA/sub|b.txt|2", "/taskA|a.txt|1", "/taskB|c.txt|3" },
				Enumerable.Range(0, listed.Length()).Select(i => listed.GetObject(i)).Select(o => o.Get("folderUrl") + "|" + o.Get("fileName") + "|" + o.Get("fileSize")).OrderBy(t => t, StringComparer.Ordinal));
			Assert.Equal(files, Ajax.OSSUPFilesList.OrderBy(f => f));
			Assert.Equal(new[] { 1, 2, 3 }, Ajax.OSSUpFileId.OrderBy(i => i));

			// One OK per file marks every file as uploaded, so each appState reads 1.
			Ajax.OSSUPFilesList.ForEach(f => Ajax.OSSUPFilesState.Add(HttpStatusCode.OK));
			Reply<string>(f => Ajax.OSSaddOssFileInfo(f, "dev9", "ACDP", null, null));
			var stored = new JsonArray(File.ReadAllText(Path.Combine(data, "oss", "dev9.json")));
			Assert.Equal(new[] { "https://files.example/dev9/pc/taskA/a.txt|1|1", "https://files.example/dev9/pc/taskA/sub/b.txt|1|2", "https://files.example/dev9/pc/taskB/c.txt|1|3" },
				Enumerable.Range(3, stored.Length() - 3).Select(i => stored.GetObject(i)).Select(o => o.Get("ossUrl") + "|" + o.Get("appState") + "|" + o.Get("fileSize")).OrderBy(t => t));
		});

		[Fact]
		public void DeviceFileGoesToOssAndIsListed() => Use(data => {
			var c = YCache.Cache;
			string id = c.AutoConnectDevId, name = c.AutoConnectDevName;
			try {
				c.AutoConnectDevId = "dev8";
				c.AutoConnectDevName = "ACDP";
				var file = Write(Path.Combine(Resource.GetDevFromDevPath(), "k8.txt"), "from the device");
				// The upload runs in the background. Polling lasts up to 100 × 100 ms = 10 s.
				Ajax.OSSUpOneOssFile(file);
				var listed = "";
				for (var i = 0; i < 100 && !listed.Contains("ACDP_k8.txt"); i++) {
					Thread.Sleep(100);
					listed = Reply<string>(f => Ajax.OSSfindUploadFile(f, "dev8"));
				}
				// The stored name is prefixed with the device name and an underscore.
				Assert.Contains("\"fileName\":\"ACDP_k8.txt\"", listed);
				// The folder name is the lower-cased device name.
				Assert.Equal("from the device", File.ReadAllText(Path.Combine(OssClient.Root, "acdp", "develop", "ACDP_k8.txt")));
			} finally {
				c.AutoConnectDevId = id;
				c.AutoConnectDevName = name;
			}
		});
	}
}
