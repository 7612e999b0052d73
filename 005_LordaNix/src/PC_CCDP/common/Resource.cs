/*
 * Builds the folder and file paths the program reads and writes, all under the application's base
 * directory. Fixed folders such as log, cfg, technician, chat, res and WebResource are static
 * fields, and CreatePath makes the main ones at startup. Web-resource paths are computed on each
 * call. The diagnosis server's host picks a per-server folder, YTextMap.IsEng picks the English or
 * Chinese subtree, and a constant picks the leaf. Most getters that return a directory create it
 * first through MakesureExist, while getters for single files and relative paths only combine
 * strings.
 */
using LordaNix.PC_CCDP.CCDPCommon;
using PC_Update.tools;
using System;
using System.IO;
namespace LordaNix.PC_CCDP.common {
	public class Resource {
		/// <summary>
		/// Base directory of the current application domain; every absolute path in this class
		/// starts here.
		/// </summary>
		public static string Root = AppDomain.CurrentDomain.BaseDirectory;

		public static string LogPath = Path.Combine(Root, "log");
		public static string ConfigurePath = Path.Combine(Root, "cfg");
		public static string AppVersionFile = Path.Combine(ConfigurePath, "PC.ver");

		public static string TechnicianPath = Path.Combine(Root, "technician");
		public static string TechnicianScreen = Path.Combine(TechnicianPath, "screenshot");

		public static string ChatPath = Path.Combine(Root, "chat");
		/// <summary>
		/// The backslash inside one segment makes this resolve under ChatPath on Windows.
		/// </summary>
		public static string ChatThumbnailPath = Path.Combine(Root, "chat\\thumbnail");

		public static string FtpPath = Path.Combine(ConfigurePath, "ftp");

		public static string ResourcePath = Path.Combine(Root, "res");

		public static string WebResourcePath = Path.Combine(Root, "WebResource");
		/// <summary>
		/// Language subtrees inside each per-server folder; the getters below pick one by
		/// YTextMap.IsEng.
		/// </summary>
		private const string WebPathCn = "CCDP_Web\\zh-cn";
		private const string WebPathEn = "CCDP_Web\\en";

		/// <summary>
		/// Leaf names joined below a language subtree. Some hold separators so that one constant
		/// reaches several levels; for example, WebBusinessImage goes four folders down.
		/// </summary>
		private const string WebZip = "Zip";
		private const string WebDiagnosis = "Diagnosis";
		private const string WebDev = "DevFiles\\ACDP-II";
		private const string WebModuleList = "DevFiles\\ACDP-II\\ModuleList.lic";
		private const string WebIcProg = "ICProg";
		private const string WebBusiness = "Business";
		private const string WebVideo = "video";
		private const string WebImages = "images\\index";
		private const string WebBusinessImage = "Business\\images\\carType\\img";
		private const string WebServerList = "setting";
		private const string WebServerListFile = "serverlist.xml";
		private const string WebZipAllVersionFile = "ZipAll.ver";
		private const string WebIndexHtml = "index-ACDP-II.html";
		private const string WebFirmwareFile = "firmware/update.txt";
		private const string WebH5HelpPath = "static\\help";
		private const string WebH5HelpRegisterPath = "static\\help\\register";
		private const string WebFaqTxt = "FAQ/FAQ.txt";
		private const string Web0Txt = "Version/online/0.txt";
		private const string WebNTxt = "Version/online/";
		/// <summary>
		/// Device-file and license folders are joined directly under the per-server folder, with no
		/// language level.
		/// </summary>
		private const string DevFromDevPath = "devfile\\fromdev";
		private const string DevIcPath = "devfile\\ic";
		private const string DevIsnPath = "devfile\\isn";
		private const string LicensePath = "License";
		/// <summary>
		/// Creates the fixed top-level folders if they are missing and leaves existing ones as they
		/// are. Directory.CreateDirectory also makes missing parents, and in any case FtpPath and
		/// TechnicianScreen come after their parents here.
		/// </summary>
		public static void CreatePath() {
			if (!Directory.Exists(LogPath))
				Directory.CreateDirectory(LogPath);
			if (!Directory.Exists(ConfigurePath))
				Directory.CreateDirectory(ConfigurePath);
			if (!Directory.Exists(FtpPath))
				Directory.CreateDirectory(FtpPath);
			if (!Directory.Exists(TechnicianPath))
				Directory.CreateDirectory(TechnicianPath);
			if (!Directory.Exists(TechnicianScreen))
				Directory.CreateDirectory(TechnicianScreen);
			if (!Directory.Exists(ChatPath))
				Directory.CreateDirectory(ChatPath);
			if (!Directory.Exists(ResourcePath))
				Directory.CreateDirectory(ResourcePath);
			if (!Directory.Exists(WebResourcePath))
				Directory.CreateDirectory(WebResourcePath);
		}

		/// <summary>
		/// Picks the per-server folder name from the fourth dot-separated part of the diagnosis
		/// server host, with "" given to AtItem as the fallback. For example, a host whose fourth
		/// part is "171" gives "guangxi", and any part not listed ends in "aliyun" by the final
		/// return. The host is read on every call, so changing DiagnosisServer moves every path
		/// computed afterwards.
		/// </summary>
		private static string DiagnosisServerHost() {
			string s = YTool.YArray.AtItem(YCache.Cache.DiagnosisServer.Host.Split(".".ToCharArray()), 3, "");
			if (s == "37")
				return "developer";
			else if (s == "186" || s == "171")
				return "guangxi";
			else if (s == "243")
				return "aliyun";
			return "aliyun";
		}

		/// <summary>
		/// Creates the directory, with any missing parents, if it is absent and returns the same
		/// string, so a getter can create and return in one expression. The existence check runs on
		/// every call.
		/// </summary>
		private static string MakesureExist(string directory) {
			if (!Directory.Exists(directory))
				Directory.CreateDirectory(directory);
			return directory;
		}
		/// <summary>
		/// Returns the per-server folder, created if needed; both branches give the same path, so
		/// language does not change it.
		/// </summary>
		public static string GetWebRoot() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return MakesureExist(Path.Combine(WebResourcePath, name));
			return MakesureExist(Path.Combine(WebResourcePath, name));
		}

		/// <summary>
		/// With IsEng false and a host whose fourth part is "243", this gives
		/// WebResource\aliyun\CCDP_Web\zh-cn\Zip under Root, created on demand.
		/// </summary>
		public static string GetWebZip() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return MakesureExist(Path.Combine(WebResourcePath, name, WebPathEn, WebZip));
			return MakesureExist(Path.Combine(WebResourcePath, name, WebPathCn, WebZip));
		}

		/// <summary>
		/// Path of 0.zip inside the zip folder; the folder is created, but the file itself is not
		/// checked.
		/// </summary>
		public static string GetZipZero() {
			return Path.Combine(GetWebZip(), "0.zip");
		}

		/// <summary>
		/// The same 0.zip location relative to the per-server folder, without Root or the server
		/// name; nothing is created.
		/// </summary>
		public static string GetZipZeroRelative() {
			if (YTextMap.IsEng)
				return Path.Combine(WebPathEn, WebZip, "0.zip");
			return Path.Combine(WebPathCn, WebZip, "0.zip");
		}

		/// <summary>
		/// Gives the same path as GetWebRoot for either language.
		/// </summary>
		public static string GetWebServerPath() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return MakesureExist(Path.Combine(WebResourcePath, name));
			return MakesureExist(Path.Combine(WebResourcePath, name));
		}

		public static string GetWebPath() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return MakesureExist(Path.Combine(WebResourcePath, name, WebPathEn));
			return MakesureExist(Path.Combine(WebResourcePath, name, WebPathCn));
		}

		public static string GetWebDiagnosisPath() {

			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return MakesureExist(Path.Combine(WebResourcePath, name, WebPathEn, WebDiagnosis));
			return MakesureExist(Path.Combine(WebResourcePath, name, WebPathCn, WebDiagnosis));
		}

		public static string GetWebDevPath() {

			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return MakesureExist(Path.Combine(WebResourcePath, name, WebPathEn, WebDev));
			return MakesureExist(Path.Combine(WebResourcePath, name, WebPathCn, WebDev));
		}

		/// <summary>
		/// Paths to single files, here and in the similar getters below, are only combined; they
		/// are never created or checked for existence.
		/// </summary>
		public static string GetWebModuleListFile() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return Path.Combine(WebResourcePath, name, WebPathEn, WebModuleList);
			return Path.Combine(WebResourcePath, name, WebPathCn, WebModuleList);
		}

		public static string GetWebIcProg() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return MakesureExist(Path.Combine(WebResourcePath, name, WebPathEn, WebIcProg));
			return MakesureExist(Path.Combine(WebResourcePath, name, WebPathCn, WebIcProg));
		}

		public static string GetWebBusiness() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return MakesureExist(Path.Combine(WebResourcePath, name, WebPathEn, WebBusiness));
			return MakesureExist(Path.Combine(WebResourcePath, name, WebPathCn, WebBusiness));
		}

		public static string GetWebBusinessImage() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return MakesureExist(Path.Combine(WebResourcePath, name, WebPathEn, WebBusinessImage));
			return MakesureExist(Path.Combine(WebResourcePath, name, WebPathCn, WebBusinessImage));
		}

		/// <summary>
		/// Relative path from the language subtree down, without Root or the server folder, and not
		/// created.
		/// </summary>
		public static string GetWebVideo() {
			if (YTextMap.IsEng)
				return Path.Combine(WebPathEn, WebVideo);
			return Path.Combine(WebPathCn, WebVideo);
		}

		public static string GetWebImage() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return MakesureExist(Path.Combine(WebResourcePath, name, WebPathEn, WebImages));
			return MakesureExist(Path.Combine(WebResourcePath, name, WebPathCn, WebImages));
		}

		public static string GetWebServerList() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return MakesureExist(Path.Combine(WebResourcePath, name, WebPathEn, WebServerList));
			return MakesureExist(Path.Combine(WebResourcePath, name, WebPathCn, WebServerList));
		}

		/// <summary>
		/// Calls GetWebServerList, so the setting folder exists before the file name is appended.
		/// </summary>
		public static string GetWebServerListFile() {
			return Path.Combine(GetWebServerList(), WebServerListFile);
		}

		public static string GetZipAllVersionFile() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return Path.Combine(WebResourcePath, name, WebPathEn, WebZipAllVersionFile);
			return Path.Combine(WebResourcePath, name, WebPathCn, WebZipAllVersionFile);
		}

		public static string GetWebIndexHtmlFile() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return Path.Combine(WebResourcePath, name, WebPathEn, WebIndexHtml);
			return Path.Combine(WebResourcePath, name, WebPathCn, WebIndexHtml);
		}

		/// <summary>
		/// The constant uses a forward slash, which Path.Combine keeps as it is, so the result
		/// mixes separators.
		/// </summary>
		public static string GetWebFirmwareFile() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return Path.Combine(WebResourcePath, name, WebPathEn, WebFirmwareFile);
			return Path.Combine(WebResourcePath, name, WebPathCn, WebFirmwareFile);
		}

		public static string GetWebH5HelpPath() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return MakesureExist(Path.Combine(WebResourcePath, name, WebPathEn, WebH5HelpPath));
			return MakesureExist(Path.Combine(WebResourcePath, name, WebPathCn, WebH5HelpPath));
		}

		public static string GetWebH5HelpRegisterPath() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return MakesureExist(Path.Combine(WebResourcePath, name, WebPathEn, WebH5HelpRegisterPath));
			return MakesureExist(Path.Combine(WebResourcePath, name, WebPathCn, WebH5HelpRegisterPath));
		}

		public static string GetFaqFile() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return Path.Combine(WebResourcePath, name, WebPathEn, WebFaqTxt);
			return Path.Combine(WebResourcePath, name, WebPathCn, WebFaqTxt);
		}

		public static string Get0TxtFile() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return Path.Combine(WebResourcePath, name, WebPathEn, Web0Txt);
			return Path.Combine(WebResourcePath, name, WebPathCn, Web0Txt);
		}
		/// <summary>
		/// Returns the online version folder, ending in the separator taken from the constant; it
		/// is not created.
		/// </summary>
		public static string GetNTxtFile() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return Path.Combine(WebResourcePath, name, WebPathEn, WebNTxt);
			return Path.Combine(WebResourcePath, name, WebPathCn, WebNTxt);
		}


		/// <summary>
		/// License and device-file folders sit directly under the per-server folder and are the
		/// same for either language; Tools keeps its .auxilist cache in the license folder.
		/// </summary>
		public static string GetLicensePath() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return MakesureExist(Path.Combine(WebResourcePath, name, LicensePath));
			return MakesureExist(Path.Combine(WebResourcePath, name, LicensePath));
		}
		public static string GetDevFromDevPath() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return MakesureExist(Path.Combine(WebResourcePath, name, DevFromDevPath));
			return MakesureExist(Path.Combine(WebResourcePath, name, DevFromDevPath));
		}
		public static string GetDevIcPath() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return MakesureExist(Path.Combine(WebResourcePath, name, DevIcPath));
			return MakesureExist(Path.Combine(WebResourcePath, name, DevIcPath));
		}
		public static string GetDevIsnPath() {
			string name = DiagnosisServerHost();
			if (YTextMap.IsEng)
				return MakesureExist(Path.Combine(WebResourcePath, name, DevIsnPath));
			return MakesureExist(Path.Combine(WebResourcePath, name, DevIsnPath));
		}
	}
}
