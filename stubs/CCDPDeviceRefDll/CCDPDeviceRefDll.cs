// Stand-in for the vendor's device library CCDPDeviceRefDll (the diagnosis box's native driver),
// which cannot be had here. A plain stand-in with only the members the client calls: it keeps what
// it is told (bind and BIOS state, host ip, start arguments) so callers read it back, and hands
// every notice to the registered listeners. It talks to no device.
using System.Collections.Generic;

namespace CCDPDeviceRefDll
{
	public enum EBusinessLevel { }

	public enum EBusinessStep { }

	/// <summary>Base of the client's listeners: each callback is virtual and does nothing.</summary>
	public abstract class IListener
	{
		public virtual void OnNotify(int cmd, bool flag, string text) { }
		public virtual void OnDev2(string by, uint sz) { }
		public virtual void OnImportant(EBusinessLevel level, EBusinessStep step, string msg) { }
	}

	public class ListenerManager
	{
		private static readonly ListenerManager MManager = new ListenerManager();
		private readonly List<IListener> _listeners = new List<IListener>();

		public static ListenerManager manager() => MManager;

		public void AddListener(IListener listener) { lock (_listeners) _listeners.Add(listener); }

		public void RemoveListener(IListener listener) { lock (_listeners) _listeners.Remove(listener); }

		private IListener[] Listeners() { lock (_listeners) return _listeners.ToArray(); }

		public unsafe void NoticeNotify(int cmd, bool flag, sbyte* text)
		{
			var s = text == null ? null : new string(text);
			foreach (var l in Listeners()) l.OnNotify(cmd, flag, s);
		}

		public void NoticeDev2(string by, uint sz)
		{
			foreach (var l in Listeners()) l.OnDev2(by, sz);
		}

		public void NoticeImportant(EBusinessLevel level, EBusinessStep step, string msg)
		{
			foreach (var l in Listeners()) l.OnImportant(level, step, msg);
		}
	}

	public class CCDPBlueTooth { }

	public class GlobalFunction { }

	public class CCDPDeviceEx
	{
		// what the client told the device, read back by callers and tests
		public bool Lan = true, Binded, Bios;
		public string HostIp = "", LastCall = "";
		public object[] LastArgs = new object[0];
		public int DetectTime, DetectPort;
		public bool DetectFast, Detecting;

		private void Told(string call, params object[] args) { LastCall = call; LastArgs = args; }

		public bool CheckLan() => Lan;
		public string GetHostIp() => HostIp;
		public void SendLog(string log) => Told(nameof(SendLog), log);
		public void bootstrap_start2(string ip, short port, string license, string dev, string xml, bool debug) =>
			Told(nameof(bootstrap_start2), ip, port, license, dev, xml, debug);
		public bool is_binded() => Binded;
		public bool is_BIOS() => Bios;
		public void broadcast_unbind3() { Binded = false; Told(nameof(broadcast_unbind3)); }
		public void resetHost() { HostIp = ""; Told(nameof(resetHost)); }
		public void StopDetect3() { Detecting = false; Told(nameof(StopDetect3)); }
		public void SetBrodcast_detectTime(int ms) => DetectTime = ms;
		public void SetBrodcast_detectFast(bool fast) => DetectFast = fast;
		public void broadcast_detect(int port) { DetectPort = port; Detecting = true; Told(nameof(broadcast_detect), port); }
		public void business_antisteel_Efile(string path, byte action, string encryptHex, string fileTypeHex) =>
			Told(nameof(business_antisteel_Efile), path, action, encryptHex, fileTypeHex);
		public void business_connect_obd(string a, string b, string c, string d) => Told(nameof(business_connect_obd), a, b, c, d);
		public void StartTcp6004_2(string ip) { HostIp = ip; Told(nameof(StartTcp6004_2), ip); }
		public void broadcast_bind(string deviceId, string ip, short port, int a, int b)
		{
			Binded = true;
			HostIp = ip;
			Told(nameof(broadcast_bind), deviceId, ip, port, a, b);
		}
		public void broadcast_bind_once() { Binded = true; Told(nameof(broadcast_bind_once)); }
	}
}
