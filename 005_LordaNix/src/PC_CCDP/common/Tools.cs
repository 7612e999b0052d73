/*
 * Small helpers for JSON lists, image names and LAN checks, plus four blocking calls to the
 * diagnosis server's financial.do service about auxiliary devices. Each server call builds a GET
 * URL from the diagnosis host, runs the request on a task, and polls every 10 ms for up to 60
 * seconds before copying results into its ref parameters. All of them share the static bInGetInfo
 * flag: a call made while it is set returns at once, and the request task clears it when it ends.
 * GetDevAuxiInfoList also throttles repeat calls and caches the server's answer per day in a
 * .auxilist file.
 */
using LordaNix.PC_CCDP.CCDPCommon;
using LordaNix.PC_CCDP.json;
using System.IO;
using System.Collections.Generic;
using LordaNix.PC_CCDP.device;
using System;
using System.Threading.Tasks;
using System.Net;
using System.Text;
using System.Threading;
using PC_Update.tools;

namespace LordaNix.PC_CCDP.common {
	public class Tools {
		static string mauxiname;
		static string mauxiid;

		/// <summary>
		/// Every server call sets this on entry; the request task or an early return clears it.
		/// While it is set, other server calls return without touching their ref parameters. It is
		/// a plain static bool, not a lock.
		/// </summary>
		private static bool bInGetInfo = false;
		/// <summary>
		/// Copies each item of a JsonArray into a new list; null gives an empty list.
		/// </summary>
		public static List<string> FromJsonArray(JsonArray json) {
			List<string> strs = new List<string>();
			if (json == null)
				return strs;
			for (int i = 0; i < json.Length(); ++i)
				strs.Add(json.Get(i));
			return strs;
		}
		/// <summary>
		/// Reverse of FromJsonArray; null gives an empty array.
		/// </summary>
		public static JsonArray ToJsonArray(List<string> list) {
			JsonArray js = new JsonArray();
			if (list == null)
				return js;
			foreach (string s in list)
				js.Add(s);
			return js;
		}

		/// <summary>
		/// Matches a known image extension anywhere after the first character, ignoring case.
		/// "a.JPG" gives index 1 and true, "x.png.bak" is also true, and ".png" alone gives index 0
		/// and false.
		/// </summary>
		public static bool IsImage(string name) {
			if (string.IsNullOrEmpty(name)) {
				return false;
			}

			if (name.IndexOf(".jpg", StringComparison.CurrentCultureIgnoreCase) > 0 ||
			  name.IndexOf(".png", StringComparison.CurrentCultureIgnoreCase) > 0 ||
			  name.IndexOf(".gif", StringComparison.CurrentCultureIgnoreCase) > 0 ||
			  name.IndexOf(".jpeg", StringComparison.CurrentCultureIgnoreCase) > 0 ||
				name.IndexOf(".bmp", StringComparison.CurrentCultureIgnoreCase) > 0) {
				return true;
			}

			return false;

		}

		public static bool CheckLanDevice() {
			// The device check runs only when the ping to the fixed address succeeds, because &&
			// stops at the first false.
			if (YPing.ping_host("192.168.88.1") && DeviceManager.Manager.Device.CheckLan())
				return true;

			return false;
		}

		public static bool CheckName(string name) {
			// In English mode, names starting with "ACDP2-C" in any letter case are refused;
			// otherwise every name passes. name is dereferenced only when IsEng is true.
			if (YTextMap.IsEng && name.StartsWith("ACDP2-C", StringComparison.CurrentCultureIgnoreCase))
				return false;
			return true;
		}

		/// <summary>
		/// Asks the server for the auxiliary device bound to id and returns its message, name and
		/// id through the ref parameters. After a 60-second timeout they receive whatever the task
		/// has set so far, usually empty strings, and bInGetInfo stays set until the request ends.
		/// </summary>
		public static void GetAuxiInfo(string name, string id, ref string auxiname, ref string auxiid, ref string ret) {
			if (bInGetInfo) { return; } bInGetInfo = true;
			string url = "";
			// The "test" start value is always replaced: Chinese gives "cn", and any other
			// language gives "en".
			string lang = "test";
			if (YCache.Cache.Language == Lang.LanguageChn)
				lang = "cn";
			else
				lang = "en";
			// Hosts containing "112" or "ccdp" get fixed base URLs on port 10001; any other host
			// uses its own host and port.
			if (YCache.Cache.DiagnosisServer.Host.ToString().Contains("112")) {
				url = "http://203.0.113.112:10001/ccdp/financial.do?fn=getAuxiDevcieInfo&deviceId=";
			} else if (YCache.Cache.DiagnosisServer.Host.ToString().Contains("ccdp")) {
				url = "http://ccdp-service.example:10001/ccdp/financial.do?fn=getAuxiDevcieInfo&deviceId=";
			} else {
				url = "http://" + YCache.Cache.DiagnosisServer.Host + ":" + YCache.Cache.DiagnosisServer.Port + "/ccdp/financial.do?fn=getAuxiDevcieInfo&deviceId=";
			}

			url += id;
			url += "&lang=";
			url += lang;
			DateTime dt2 = DateTime.Now;
			bool bret = false;
			string rret = "";
			string rname = "";
			string rid = "";
			// Runs the request off this thread; the closure writes rret, rname, rid and bret,
			// which the loop below reads.
			Task.Factory.StartNew(() => {
				try {
					HttpWebRequest wReq1 = (HttpWebRequest)HttpWebRequest.Create(url);
					HttpWebResponse wResp1 = (HttpWebResponse)wReq1.GetResponse();
					System.IO.Stream s1 = wResp1.GetResponseStream();
					StreamReader sr1 = new StreamReader(s1, Encoding.UTF8);
					string result = sr1.ReadToEnd();
					wResp1.Close();
					JsonObject rJson = new JsonObject(result); string msg = rJson.Get("massage");
					// Only state 4 carries the device name and id, and any other state returns
					// just the message. An exception leaves all three empty.
					if (rJson.GetInt("state", 0) == 4) {
						rret = msg;
						rname = rJson.Get("auxiDeviceName");
						rid = rJson.Get("auxiDeviceId");
					} else {
						rret = msg;
					}
					bInGetInfo = false;
					bret = true;
				} catch (Exception e) {
					bInGetInfo = false;
					bret = true;
				}
			});
			// Waits in 10 ms steps, blocking the caller's thread until the task sets bret or 60
			// seconds pass.
			while (true) {
				if ((DateTime.Now - dt2).TotalSeconds >= 60 || bret) {
					break;
				}
				System.Threading.Thread.Sleep(10);
			}
			ret = rret;
			auxiname = rname;
			auxiid = rid;
		}
		/// <summary>
		/// Sends the host and auxiliary device names and ids. When state is 4 it returns the code
		/// the server gives; ret gets the message in either case. Values are appended to the query
		/// as they are, with no encoding.
		/// </summary>
		public static void GetAuxiCode(string name, string id, string auxiname, string auxiid, ref string auxicode, ref string ret) {
			if (bInGetInfo) { return; } bInGetInfo = true;
			string url = "";
			string lang = "test";
			if (YCache.Cache.Language == Lang.LanguageChn)
				lang = "cn";
			else
				lang = "en";
			if (YCache.Cache.DiagnosisServer.Host.ToString().Contains("112")) {
				url = "http://203.0.113.112:10001/ccdp/financial.do?fn=getAuthoSynCode&hostDevname=";
			} else if (YCache.Cache.DiagnosisServer.Host.ToString().Contains("ccdp")) {
				url = "http://ccdp-service.example:10001/ccdp/financial.do?fn=getAuthoSynCode&hostDevname=";
			} else {
				url = "http://" + YCache.Cache.DiagnosisServer.Host + ":" + YCache.Cache.DiagnosisServer.Port + "/ccdp/financial.do?fn=getAuthoSynCode&hostDevname=";
			}
			url += name;
			url += "&hostDeviceId=";
			url += id;
			url += "&lang=";
			url += lang;
			url += "&auxiDevname=";
			url += auxiname;
			url += "&auxiDeviceId=";
			url += auxiid;
			DateTime dt2 = DateTime.Now;
			bool bret = false;
			string rret = "";
			string rcode = "";
			Task.Factory.StartNew(() => {
				try {
					HttpWebRequest wReq1 = (HttpWebRequest)HttpWebRequest.Create(url);
					HttpWebResponse wResp1 = (HttpWebResponse)wReq1.GetResponse();
					System.IO.Stream s1 = wResp1.GetResponseStream();
					StreamReader sr1 = new StreamReader(s1, Encoding.UTF8);
					string result = sr1.ReadToEnd();
					wResp1.Close();
					JsonObject rJson = new JsonObject(result); string msg = rJson.Get("massage");
					if (rJson.GetInt("state", 0) == 4) {
						rret = msg;
						rcode = rJson.Get("code");
					} else {
						rret = msg;
					}
					bInGetInfo = false;
					bret = true;
				} catch (Exception e) {
					bInGetInfo = false;
					bret = true;
				}
			});
			while (true) {
				if ((DateTime.Now - dt2).TotalSeconds >= 60 || bret) {
					break;
				}
				System.Threading.Thread.Sleep(10);
			}
			ret = rret;
			auxicode = rcode;
		}
		/// <summary>
		/// Sends the auxiliary device and its code to updateAuxiDeciveValidDay. ret gets the server
		/// message whatever the state, and stays empty after an exception or a timeout.
		/// </summary>
		public static void RefreshCode(string auxiname, string auxiid, string auxicode, ref string ret) {
			if (bInGetInfo) { return; } bInGetInfo = true;
			string url = "";
			string lang = "test";
			if (YCache.Cache.Language == Lang.LanguageChn)
				lang = "cn";
			else
				lang = "en";
			if (YCache.Cache.DiagnosisServer.Host.ToString().Contains("112")) {
				url = "http://203.0.113.112:10001/ccdp/financial.do?fn=updateAuxiDeciveValidDay";
			} else if (YCache.Cache.DiagnosisServer.Host.ToString().Contains("ccdp")) {
				url = "http://ccdp-service.example:10001/ccdp/financial.do?fn=updateAuxiDeciveValidDay";
			} else {
				url = "http://" + YCache.Cache.DiagnosisServer.Host + ":" + YCache.Cache.DiagnosisServer.Port + "/ccdp/financial.do?fn=updateAuxiDeciveValidDay";
			}
			url += "&lang=";
			url += lang;
			url += "&auxiDevname=";
			url += auxiname;
			url += "&auxiDeviceId=";
			url += auxiid;
			url += "&code=";
			url += auxicode;
			string rret = "";
			DateTime dt2 = DateTime.Now;
			bool bret = false;
			Task.Factory.StartNew(() => {
				try {
					HttpWebRequest wReq1 = (HttpWebRequest)HttpWebRequest.Create(url);
					HttpWebResponse wResp1 = (HttpWebResponse)wReq1.GetResponse();
					System.IO.Stream s1 = wResp1.GetResponseStream();
					StreamReader sr1 = new StreamReader(s1, Encoding.UTF8);
					string result = sr1.ReadToEnd();
					wResp1.Close();
					JsonObject rJson = new JsonObject(result); string msg = rJson.Get("massage");
					if (rJson.GetInt("state", 0) == 4) {
						rret = msg;
					} else {
						rret = msg;
					}
					bInGetInfo = false;
					bret = true;
				} catch (Exception e) {
					bInGetInfo = false;
					bret = true;
				}
			});
			while (true) {
				if ((DateTime.Now - dt2).TotalSeconds >= 60 || bret) {
					break;
				}
				System.Threading.Thread.Sleep(10);
			}
			ret = rret;
		}

		/// <summary>
		/// Looks up the auxiliary device by auxiid and returns only its "type" field. type is 0 if
		/// the field is absent, if the request fails or on timeout; ret is not written.
		/// </summary>
		public static void GetDevAuxiInfo(string auxiname, string auxiid, ref string ret, ref int type) {
			if (bInGetInfo) { return; } bInGetInfo = true;
			string url = "";
			int lang = YCache.Cache.Language;
			if (YCache.Cache.DiagnosisServer.Host.ToString().Contains("112")) {
				url = "http://203.0.113.112:10001/ccdp/financial.do?fn=findAuxiDeciveInfo&deviceId=";
			} else if (YCache.Cache.DiagnosisServer.Host.ToString().Contains("ccdp")) {
				url = "http://ccdp-service.example:10001/ccdp/financial.do?fn=findAuxiDeciveInfo&deviceId=";
			} else {
				url = "http://" + YCache.Cache.DiagnosisServer.Host + ":" + YCache.Cache.DiagnosisServer.Port + "/ccdp/financial.do?fn=findAuxiDeciveInfo&deviceId=";
			}
			url += auxiid;
			DateTime dt2 = DateTime.Now;
			bool bret = false;
			int rtype = 0;
			Task.Factory.StartNew(() => {
				try {
					HttpWebRequest wReq1 = (HttpWebRequest)HttpWebRequest.Create(url);
					HttpWebResponse wResp1 = (HttpWebResponse)wReq1.GetResponse();
					Stream s1 = wResp1.GetResponseStream();
					StreamReader sr1 = new StreamReader(s1, Encoding.UTF8);
					string result = sr1.ReadToEnd();
					wResp1.Close();
					JsonObject rJson = new JsonObject(result); string msg = rJson.Get("massage");
					{
						rtype = rJson.GetInt("type", 0);
					}
					bInGetInfo = false;
					bret = true;
				} catch (Exception e) {
					bInGetInfo = false;
					bret = true;
				}
			});
			while (true) {
				if ((DateTime.Now - dt2).TotalSeconds >= 60 || bret) {
					break;
				}
				System.Threading.Thread.Sleep(10);
			}
			type = rtype;
		}

		/// <summary>
		/// State shared across calls of GetDevAuxiInfoList: the time of the last call that passed
		/// the throttle, and the last auxiliary id and type read. A repeat of that id is answered
		/// from these without a server or file read.
		/// </summary>
		static DateTime mDT0 = DateTime.MinValue;
		static string mReadAuxiId = "";
		static int mReadAuxiType = 0;
		/// <summary>
		/// Gets the auxiliary device's type, valid days and host name, either from the server or
		/// from a cache file valid for one day. The steps run in this order: throttle, choose the
		/// cache file, check its freshness, answer from memory if the id repeats, then fetch from
		/// the server or read the file.
		/// </summary>
		public static void GetDevAuxiInfoList(bool isInSteel, string auxiname, string auxiid, ref string ret, ref int type, ref int day, ref string hostname, bool getServer = false, bool bBeforeBind = false, string hostId = "") {
			if (bInGetInfo) { return; } bInGetInfo = true;
			DateTime now = DateTime.Now;
			//如果不是钢铁版本，除了第一次，其余大于60秒 ..
			if (mDT0 != DateTime.MinValue && !getServer) {
				// Outside the steel case, a call within 60 seconds of the previous one returns
				// without touching the outputs. For example, with calls at 0 s and 30 s, the
				// second returns at once. getServer skips this check.
				TimeSpan offset = now - mDT0;
				if (offset.TotalSeconds <= 60 && !isInSteel) { bInGetInfo = false; return; }

			}
			// Stamped before any reading, so a call that later fails still starts a new 60-second
			// window.
			mDT0 = DateTime.Now;
			string storePath = Resource.GetLicensePath();
			// Before binding, the file is named after hostId; otherwise it is named after this
			// device's id, as in <license folder>\<id>.auxilist.
			if (bBeforeBind) {
				storePath = Path.Combine(Resource.GetLicensePath(), hostId);
			} else {
				storePath = Path.Combine(Resource.GetLicensePath(), YCacheFunction.Device.GetDeviceId());
			}
			storePath += ".auxilist";
			bool bFile = false;
			// The cache counts as fresh only if it was last written on today's calendar date, so a
			// file written at 23:59 is fetched again at 00:01 the next day. A missing file always
			// forces a fetch.
			if (File.Exists(storePath)) {
				DateTime dtf = File.GetLastWriteTime(storePath);
				DateTime dtn = DateTime.Now;
				if (dtf.Year == dtn.Year && dtf.Month == dtn.Month && dtf.Day == dtn.Day)
				{
					bFile = false;
				} else {
					bFile = true;
				}
			} else {
				bFile = true;
				mDT0 = DateTime.Now;
			}
			// A repeat of the same auxiid returns the type from memory and skips the server and
			// the file, leaving day and hostname unchanged. isInSteel or getServer bypass this.
			if (mReadAuxiId != null && mReadAuxiId.Length > 0 && !isInSteel && !getServer) {
				if (mReadAuxiId == auxiid) {
					type = mReadAuxiType;
					bInGetInfo = false;
					return;
				}
			}
			mReadAuxiId = auxiid;
			int valDay = -1;
			string host = "";
			// getServer forces a fetch even when today's file exists.
			if (getServer)
				bFile = true;
			if (bFile) {
				if (File.Exists(storePath)) {
					// The old file is removed before the request, so after a failed request the
					// next call finds no file and fetches again.
					File.Delete(storePath);
				}
				string url = "";
				int lang = YCache.Cache.Language;
				if (YCache.Cache.DiagnosisServer.Host.ToString().Contains("112")) {
					url = "http://203.0.113.112:10001/ccdp/financial.do?fn=findAuxiDeciveInfo&deviceId=";
				} else if (YCache.Cache.DiagnosisServer.Host.ToString().Contains("ccdp")) {
					url = "http://ccdp-service.example:10001/ccdp/financial.do?fn=findAuxiDeciveInfo&deviceId=";
				} else {
					url = "http://" + YCache.Cache.DiagnosisServer.Host + ":" + YCache.Cache.DiagnosisServer.Port + "/ccdp/financial.do?fn=findAuxiDeciveInfo&deviceId=";
				}
				url += auxiid;
				DateTime dt2 = DateTime.Now;
				bool bret = false;
				int rtype = 0;
				Task.Factory.StartNew(() => {
					try {
						HttpWebRequest wReq1 = (HttpWebRequest)HttpWebRequest.Create(url);
						HttpWebResponse wResp1 = (HttpWebResponse)wReq1.GetResponse();
						Stream s1 = wResp1.GetResponseStream();
						StreamReader sr1 = new StreamReader(s1, Encoding.UTF8);
						string result = sr1.ReadToEnd();
						wResp1.Close();
						JsonObject rJson = new JsonObject(result); string msg = rJson.Get("massage");
						{
							rtype = rJson.GetInt("type", 0);
							valDay = rJson.GetInt("validDay", 0);
							host = rJson.Get("hostDeviceName");
							// The whole response is saved, so the file branch below can read type,
							// validDay and hostDeviceName back the same way.
							StreamWriter sw = new StreamWriter(storePath);
							sw.Write(rJson);
							sw.Close();
						}
						bInGetInfo = false;
						bret = true;
					} catch (Exception e) {
						bInGetInfo = false;
						bret = true;
					}
				});
				while (true) {
					if ((DateTime.Now - dt2).TotalSeconds >= 60 || bret) {
						break;
					}
					Thread.Sleep(10);
				}
				// After a timeout, rtype is still 0 unless the task has already set it; valDay and
				// host behave the same way. bInGetInfo is left to the task.
				type = rtype;
				mReadAuxiType = type;
			} else {
				// Reads today's cached response. This branch clears bInGetInfo itself, because no
				// task runs.
				StreamReader sr = new StreamReader(storePath);
				var result = sr.ReadToEnd();
				sr.Close();
				int rtype = 0;
				JsonObject rJson = new JsonObject(result);
				string msg = rJson.Get("massage");
				rtype = rJson.GetInt("type", 0);
				mReadAuxiType = rtype;
				type = rtype;
				valDay = rJson.GetInt("validDay", 0);
				host = rJson.Get("hostDeviceName");
				bInGetInfo = false;
			}
			// day is written only when the type is 3, with the validDay value whether it is zero
			// or not; for any other type it keeps the caller's value.
			if (mReadAuxiType == 3) {
				if (valDay == 0) {
					day = valDay;
				} else {
					day = valDay;
				}
			}
			// Empty when the request failed or timed out before hostDeviceName was read.
			hostname = host;
		}
	}
}
