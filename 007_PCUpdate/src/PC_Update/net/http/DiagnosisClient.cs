/*
 * Downloads files from the diagnosis server configured in YCache: builds the URL from host, port
 * and a relative path, then hands the transfer to FileDownloader.
 */
using System;
using PC_Update.tools;
using PC_Update.res;

using PC_Update.net.http;

namespace PC_Update.net.http {
	public class DiagnosisClient {
		public static bool DownloadVerFile(string releativeUrl, string storePath) {
			// No callbacks are passed, so progress is not reported and a failure shows only as
			// false.
			return Download(releativeUrl, storePath, null, null);
		}

		public static bool DownloadZip(string relativePath, string storePath, Action<long, long> fnProgress, Action<string> fnError) {
			return Download(relativePath, storePath, fnProgress, fnError);
		}

		private static bool Download(string relative, string storePath, Action<long, long> fnProgress, Action<string> fnError) {
			if (string.IsNullOrEmpty(relative) || string.IsNullOrEmpty(storePath))
				return false;

			var host = YCache.Cache.Server.DiagnosisServer.Host;
			var port = YCache.Cache.Server.DiagnosisServer.Port;

			var diagnosisRelativeUrl = relative.TrimStart("/\\".ToCharArray());
			var diagnosisUrl = $"http://{host}:{port}/CCDPWebServer/{diagnosisRelativeUrl}";
			return FileDownloader.Download(diagnosisUrl, storePath, fnProgress, fnError);
		}

		private static void CallAction(bool status, string message, Action<bool, string> action) {
			action?.Invoke(status, message);
		}

		private static void Callback2(Action<float, string> fnCallback, float fv, string msg) {
			if (fnCallback != null) {
				fnCallback(fv, msg);
			}
		}
	}
}
