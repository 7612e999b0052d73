/*
 * Network helpers: an ICMP echo check that reports false on any failure, and the physical address
 * of the first network interface found up.
 */
using System;
using System.Net.NetworkInformation;

namespace PC_Update.net {
	public class YPing {
		public static bool ping_host(string host, int port) {
			try {
				bool pingStatus = false;
				Ping ping = new Ping();
				PingReply pr = ping.Send(host);
				if (pr != null && pr.Status == IPStatus.Success) {
					pingStatus = true;
				}

				return pingStatus;
			} catch (Exception e) {
			}

			return false;
		}

		public static String GetFirstMacAddress() {
			string sMacAddress = string.Empty;
			// Stops at the first Up interface in enumeration order and returns its address as hex
			// digits without separators, or an empty string when no interface is up.
			foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces()) {
				if (adapter.OperationalStatus == OperationalStatus.Up) {
					sMacAddress += adapter.GetPhysicalAddress().ToString();
					Console.WriteLine(sMacAddress);
					break;
				}
			}

			return sMacAddress;
		}
	}
}
