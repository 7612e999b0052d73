using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using PC_Update.i18n;
using PC_Update.net;
using PC_Update.net.http;
using PC_Update.res;

namespace PC_Update {
	/// <summary>
	/// 升级窗口：状态文字和进度条，升级流程在后台线程运行
	/// </summary>
	public class UpdateForm : Form {
		public const string RemoteVersionFile = "PCUpdate/PC.ver";
		public const string RemoteZipFile = "PCUpdate/PC.zip";

		private readonly Label _mStatus = new Label() {Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter};
		private readonly ProgressBar _mProgress = new ProgressBar() {Dock = DockStyle.Bottom, Height = 20};

		public UpdateForm() {
			Text = "PC_Update";
			ClientSize = new System.Drawing.Size(420, 100);
			StartPosition = FormStartPosition.CenterScreen;
			Controls.Add(_mStatus);
			Controls.Add(_mProgress);
			// The update starts only after the form is shown, because BeginInvoke in the callbacks
			// needs a window handle. The thread is a background one, so closing the form ends it.
			Shown += (sender, e) => new Thread(() => RunUpdate(ShowStatus, ShowProgress)) {IsBackground = true}.Start();
		}

		private void ShowStatus(string text) {
			BeginInvoke(new Action(() => _mStatus.Text = text));
		}

		private void ShowProgress(long total, long read) {
			// The value is capped at 100, and a total of zero or less shows 0. For example,
			// reading 30 of 120 shows 25.
			BeginInvoke(new Action(() => _mProgress.Value = total > 0 ? (int)Math.Min(100, read * 100 / total) : 0));
		}

		/// <summary>
		/// 检查版本，有新版本时下载 PC.zip 解压到程序目录并记录新版本；返回是否已升级
		/// </summary>
		public static bool RunUpdate(Action<string> fnStatus, Action<long, long> fnProgress) {
			var map = YTextMap.TextMap;
			YResources.CreatePath();
			YCache.Cache.LoadFromConfigureFile();
			fnStatus(map.Get(TextIndex.CheckNewVersion));

			var server = YCache.Cache.Server.DiagnosisServer;
			var remoteVer = Path.Combine(YResources.WebPcUpdatePath, "PC.ver");
			if (!YPing.ping_host(server.Host, server.Port) || !DiagnosisClient.DownloadVerFile(RemoteVersionFile, remoteVer)) {
				fnStatus(map.Get(TextIndex.ResourceUpdateMessageNetLinkFail));
				return false;
			}

			// When there is no local version file, the local version is an empty string.
			var localVersion = File.Exists(YResources.WebPathPcVer) ? File.ReadAllText(YResources.WebPathPcVer).Trim() : "";
			if (ResponseHelper.CompareVersion(File.ReadAllText(remoteVer).Trim(), localVersion) <= 0) {
				fnStatus(map.Get(TextIndex.AlreayNewest));
				return false;
			}

			var zip = Path.Combine(YResources.WebPcUpdatePath, "PC.zip");
			if (!DiagnosisClient.DownloadZip(RemoteZipFile, zip, fnProgress, fnStatus)) {
				fnStatus(map.Get(TextIndex.HttpDownloadError));
				return false;
			}

			var events = new FastZipEvents() {ProcessFile = (sender, e) => fnStatus(map.Get(TextIndex.LoadingUnzip) + e.Name)};
			new FastZip(events).ExtractZip(zip, YResources.Root, null);
			// The new version is recorded only after ExtractZip returns. A failed download or
			// check leaves the old version recorded.
			File.Copy(remoteVer, YResources.WebPathPcVer, true);
			fnStatus(map.Get(TextIndex.AlreayNewest));
			return true;
		}
	}
}
