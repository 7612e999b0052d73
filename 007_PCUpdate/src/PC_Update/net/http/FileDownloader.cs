/*
 * Fetches a URL with WebRequest and streams the response body to a local file, reporting progress
 * and a localized error message through optional callbacks.
 */
#region

using System;
using System.IO;
using System.Net;
using PC_Update.i18n;

#endregion

namespace PC_Update.net.http {
	public class FileDownloader {
		public static bool Download(string url, string storePath, Action<long, long> progress, Action<string> fnError) {
			try {
				var request = WebRequest.Create(url);
				var response = request.GetResponse();
				// Non-text bodies, text/xml and text/plain are saved; other text types such as
				// text/html fall through, close the response and return false with no error
				// callback.
				if (response.ContentType.ToLower().StartsWith("text/")) {
					if (response.ContentType.ToLower().StartsWith("text/xml")) {
						return SaveBinaryFile(response, storePath, progress, fnError);
					} else if (response.ContentType.ToLower().StartsWith("text/plain")) {
						return SaveBinaryFile(response, storePath, progress, fnError);
					}
				} else {
					return SaveBinaryFile(response, storePath, progress, fnError);
				}
				response.Close();
			} catch (Exception ex) {
				// Only failures before saving reach this handler, such as a failed request or a
				// null content type; errors inside SaveBinaryFile return false without this
				// message.
				fnError?.Invoke(YTextMap.TextMap.Get(TextIndex.HttpDownloadError));
			}

			return false;
		}


		private static bool SaveBinaryFile(WebResponse response, string storePath, Action<long, long> progress, Action<string> fnError) {
			const int bufferSize = 8192 * 25;
			var buffer = new byte[bufferSize];
			FileStream outStream = null;
			try {
				// The old file is deleted first, so a failed download leaves a partial or empty
				// file rather than the previous one.
				if (File.Exists(storePath)) {
					File.Delete(storePath);
				}

				outStream = File.Create(storePath);
				Stream inStream = response.GetResponseStream();
				if (inStream == null) {
					fnError?.Invoke(YTextMap.TextMap.Get(TextIndex.HttpDownloadError));
					return false;
				}
				inStream.ReadTimeout = 1000;
				long totalDownloadedByte = response.ContentLength;
				long readCount = 0;
				do {
					var currentBytes = inStream.Read(buffer, 0, buffer.Length);
					if (currentBytes <= 0)
						break;

					outStream.Write(buffer, 0, currentBytes);
					readCount += currentBytes;
					progress?.Invoke(totalDownloadedByte, readCount);
				} while (!(totalDownloadedByte > 0 && readCount >= totalDownloadedByte));
				outStream.Close();
				inStream.Close();
				// For example, 150 of 200 bytes received gives false, while an unknown length
				// gives true.
				return totalDownloadedByte <= 0 || readCount >= totalDownloadedByte;
			} catch (Exception ex) {
			} finally {
				outStream?.Close();
				response.Close();
			}

			return false;
		}

	}
}
