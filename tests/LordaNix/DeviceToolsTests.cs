using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using LordaNix.PC_CCDP.CCDPCommon;
using LordaNix.PC_CCDP.common;
using LordaNix.PC_CCDP.device;
using LordaNix.PC_CCDP.json;
using LordaNix.tools;
using Xunit;
using static PC_Update.tools.YTool;

namespace Tests.LordaNix {
	public class DeviceToolsTests {
		static DiagnosisResource Res => DiagnosisResource.MResource;

		[Fact]
		public void ResourceTablesAnswerQueries() => HttpStandIn.Use(data => PopupKit.Run((rec, dir) => {
			// The number in each tag is the depth, and the <N> line belongs to the node before it.
			// Names match regardless of case, so "benz" and "Engine" find BENZ and ENGINE.
			File.WriteAllText(Path.Combine(dir, "car-II.xml"), "<0>BENZ</0>\n<1>ENGINE</1>\n<N>7E0,ecu.txt,pub.txt</N>\n<1>ABS</1>\n");
			Res.SetCarTypeResource(PopupKit.Car);
			Assert.Equal("7E0,ecu.txt,pub.txt", Res.QueryCarType(new List<string> { "benz", "Engine" }).Child.Single().Value);
			Assert.Equal("ABS", Res.QueryCarType(new List<string> { "BENZ", "ABS" }).Value);
			Assert.Null(Res.QueryCarType(new List<string> { "BENZ", "GEARBOX" }));

			Assert.Equal("Title", Res.QueryNameFromSupid("A0000001")); // the ECU table wins over the public one
			Assert.Equal("Line1\nLine2", Res.QueryNameFromSupid("A0000005"));
			// An unknown id gives an empty name, while QueryFromSupid gives null for it.
			Assert.Equal("", Res.QueryNameFromSupid("C0000009"));
			// The list query drops unknown ids and the repeated A0000004, keeping the order of
			// first appearance.
			Assert.Equal(new[] { "A0000004=Speed", "B0000001=PubOnly" },
				Res.QueryNameFromSupid(new List<string> { "A0000004", "C0000009", "B0000001", "A0000004" }).Select(p => p.Key + "=" + p.Value));
			var t = Res.QueryFromSupid("A0000004");
			Assert.Equal("TY6|Speed|A0000004|F6|FN6", string.Join("|", t.Type, t.Name, t.Supid, t.Formula, t.FormulaName));
			Assert.Null(Res.QueryFromSupid("C0000009"));

			PopupKit.Table(Path.Combine(dir, "help.txt"), "H1", "Help one");
			// The help file is named relative to the car folder. Column 4 of a row holds the text,
			// and a missing file gives an empty table.
			Assert.Equal("Help one", Res.QueryHelp(Path.Combine(PopupKit.Car, "help.txt"))["H1"][4]);
			Assert.Empty(Res.QueryHelp(Path.Combine(PopupKit.Car, "nohelp.txt")));

			PopupKit.Table(Path.Combine(dir, "ic", "e.txt"), "D0000001", "Ic name");
			// After this, names come from the IC table only, so A0000004 is no longer found.
			Res.SetIcProgResource(Path.Combine(dir, "ic"), "p.txt", "e.txt");
			Assert.Equal("Ic name", Res.QueryNameFromSupid("D0000001"));
			Assert.Equal("", Res.QueryNameFromSupid("A0000004"));

			// online, a missing table is fetched from the server into the cache
			PopupKit.Table(Path.Combine(data, "CCDPWebServer", "CCDP_Web", "zh-cn", "Diagnosis", PopupKit.Car, "net.txt"), "E0000001", "Fetched");
			// Online is on only while the tables are set. The later lookup is served from the copy
			// written into the car folder.
			YCache.Cache.Online = true;
			Res.SetResource(PopupKit.Car, "pub.txt", "net.txt");
			YCache.Cache.Online = false;
			Assert.Equal("Fetched", Res.QueryNameFromSupid("E0000001"));
			Assert.True(File.Exists(Path.Combine(dir, "net.txt")));
		}));

		[Fact]
		public void DeviceRepliesAreParsed() {
			// The name is hex of ASCII bytes, and trailing NULs are dropped. A reply with only the
			// id leaves the other fields empty.
			var info = Device.GetDeviceInfo("ID7," + YHex.BytesToHex(Encoding.ASCII.GetBytes("Box\0\0")) + ",10.0.0.5,6002,1,S8,FP");
			Assert.Equal("ID7 Box 10.0.0.5 6002 1 S8 FP", string.Join(" ", info.deviceId, info.deviceNameAscii, info.ip, info.port, info.wifiS, info.stm8, info.fpga));
			Assert.Equal("", Device.GetDeviceInfo("ID7").fpga);

			Assert.True(Device.QueryBluetoothDeviceExist("OK\r\n+INQS\r\n"));
			// +INQS counts only when followed by CRLF.
			Assert.False(Device.QueryBluetoothDeviceExist("OK\r\n+INQS"));
			Assert.True(Device.QueryBluetoothDeviceInQE("OK\r\n+INQE\r\n"));
			Assert.False(Device.QueryBluetoothDeviceInQE("OK\r\n"));
			// Entries 2 to 4 are dropped: a repeated MAC, a MAC shorter than 12 hex digits, and an
			// empty name.
			var list = Device.QueryBluetoothDeviceList("+DEV:1=112233445566,0,Box\r\n+DEV:2=112233445566,0,Box\r\n+DEV:3=1122,0,Short\r\n+DEV:4=AABBCCDDEEFF,0,\r\n");
			Assert.Equal("112233445566 Box", string.Join(";", list.Select(d => d.mac + " " + d.name)));
			Assert.Null(Device.QueryBluetoothDeviceList("+DEV:1=112233445566,0,Box"));
			Assert.True(Device.QueryBluetoothDeviceConnected("+CONNECTED>>1"));
			Assert.False(Device.QueryBluetoothDeviceConnected("+DISCONNECTED"));
			// The leading OK is stripped, and the rest is returned as retstring.
			var cfg = Device.QueryBluetoothDeviceConfiguredInfo("OKA55A000000000000000100");
			Assert.Equal((true, Device.BluetoothDeviceStatusConfigureConnect, "A55A000000000000000100"), (cfg.isFound, cfg.status, cfg.retstring));
			Assert.False(Device.QueryBluetoothDeviceConfiguredInfo("A55A0000").isFound);

			string Frame(string hex) { var f = Device.GetDeviceFrameInfo(hex); return $"{f.mark1:X2}{f.mark2:X2} {f.flag:X2} {f.win:X2} {YHex.BytesToHex(f.buffer)} {f.length}"; }
			// length counts every input byte. After 7109 a flag byte follows. With flag 60 the FF
			// is skipped and 05 is the window: 6 bytes, buffer EE.
			Assert.Equal("5104 00 00 AABB 4", Frame("5104AABB"));
			Assert.Equal("1201 00 00 CC 3", Frame("1201CC"));
			Assert.Equal("7109 01 00 DD 4", Frame("710901DD"));
			Assert.Equal("7109 60 05 EE 6", Frame("710960FF05EE"));
			// Empty input gives all zeros rather than an error.
			Assert.Equal("0000 00 00 00 0", Frame(""));

			// Network names are hex of UTF-8 bytes.
			var wifi = Wifi.GetWifiInfoList("{\"status\":\"ok\",\"items\":[{\"name\":\"" + YHex.BytesToHex(Encoding.UTF8.GetBytes("Home")) + "\",\"strength\":70}]}");
			Assert.Equal("Home 70", string.Join(";", wifi.Select(w => w.Name + " " + w.Strength)));
			Assert.Null(Wifi.GetWifiInfoList("{\"status\":\"error\"}"));
			Assert.Equal("net1", Wifi.GetWifiConnectedInfo("{\"status\":\"ok\",\"connected\":\"net1\"}"));
			var s = Wifi.GetWifiStrengthID("D1,50,12,11");
			// A reply without a fifth field reads isBios as 0.
			Assert.Equal("D1 50 12 11 0", string.Join(" ", s.id, s.strength, s.voltageH, s.voltageL, s.isBios));
		}

		[Fact]
		public void BroadcastBindTellsTheDeviceAndAsksForAuxiliaryLicences() => HttpStandIn.Use(data => {
			var dev = DeviceManager.Manager.Device;
			var (binded, hostIp) = (dev.Binded, dev.HostIp);
			try {
				Device.broadcast_bind("D1", "127.0.0.1", 6002, "Box", false, "k13host");
				// Only the id, address and port reach the device, plus 1000 and 2000 added by
				// broadcast_bind. The call also marks the device bound.
				Assert.Equal("broadcast_bind D1 127.0.0.1 6002 1000 2000 True", dev.LastCall + " " + string.Join(" ", dev.LastArgs) + " " + dev.Binded);
				// the query goes to the configured host (the stand-in), which refuses; its answer is kept beside the licences
				var aux = Path.Combine(Resource.GetLicensePath(), "k13host.auxilist");
				// The file is written in the background. It is polled for up to 10 s, and an
				// IOException while it is being written counts as not ready.
				Assert.True(SpinWait.SpinUntil(() => { try { return File.ReadAllText(aux).Contains("refused"); } catch (IOException) { return false; } }, 10000));
			} finally {
				(dev.Binded, dev.HostIp) = (binded, hostIp);
			}
		});

		[Fact]
		public void HomeMenuHelpLicenceAndFirmwareFiles() => PopupKit.Run((rec, dir) => {
			var lang = YTextMap.CurrentLang;
			var index = Resource.GetWebIndexHtmlFile();
			// The module list path depends on the language, so both paths are resolved up front
			// for cleanup.
			var lics = new[] { Lang.LanguageEng, Lang.LanguageChn }.Select(l => { YTextMap.CurrentLang = l; return Resource.GetWebModuleListFile(); }).ToArray();
			var fwList = Resource.GetWebFirmwareFile();
			var dev = Resource.GetDevFromDevPath().Replace('\\', '/');
			try {
				File.WriteAllText(index, "<div><a href=\"Business/diag1.html\"><img class=\"i\" src=\"./images/index/d.png\"><span> Diagnosis </span></a>"
					+ "<a href=\"null.html\"><span>IC</span></a><a href=\"userguide1.html\"><span>Guide</span></a></div>");
				var items = new List<xml.Item>();
				xml.ParseIndexHtml(ref items);
				// The folder, trailing digits and ".html" are cut from each href. null.html maps
				// to ic, and Extra is the item's position.
				Assert.Equal(new[] { "Diagnosis diag 0", "IC ic 1", "Guide userguide 2" }, items.Select(i => $"{i.ItemName} {i.XmlPath} {i.Extra}"));

				foreach (var lic in lics) {
					Directory.CreateDirectory(Path.GetDirectoryName(lic));
					File.WriteAllText(lic, "<root><item><m><name>诊断</name><lic>L1</lic><name-en>Diag</name-en></m></item></root>");
				}
				YTextMap.CurrentLang = Lang.LanguageEng;
				// English uses name-en, and an unknown licence id is returned unchanged.
				Assert.Equal("Diag", LicenseFiles.LicenseModuleName("L1"));
				Assert.Equal("L9", LicenseFiles.LicenseModuleName("L9"));
				YTextMap.CurrentLang = Lang.LanguageChn;
				Assert.Equal("诊断", LicenseFiles.LicenseModuleName("L1"));

				Directory.CreateDirectory(Path.GetDirectoryName(fwList));
				// "0004/a.bin" matches the file 4/a.bin because leading zeros in the folder are
				// dropped. The empty line is skipped. Unlisted files stay, and the list file
				// itself is removed.
				File.WriteAllText(fwList, "0004/a.bin\n\nx/b.bin\n");
				foreach (var f in new[] { "4/a.bin", "x/b.bin", "x/c.bin" }) {
					Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dev, f)));
					File.WriteAllText(Path.Combine(dev, f), f);
				}
				FirmwareFiles.DeleteFirmwareFiles();
				Assert.Equal(new[] { false, false, true, false }, new[] { "4/a.bin", "x/b.bin", "x/c.bin" }.Select(f => File.Exists(Path.Combine(dev, f))).Append(File.Exists(fwList)));
			} finally {
				YTextMap.CurrentLang = lang;
				foreach (var f in lics.Append(index).Append(fwList)) File.Delete(f);
				foreach (var d in new[] { "4", "x" }) if (Directory.Exists(Path.Combine(dev, d))) Directory.Delete(Path.Combine(dev, d), true);
			}
		});

		[Fact]
		public void PagesAndChatJson() {
			// Name holds a literal backslash-n, which is rendered as <br/>.
			string Page(int type) => HtmlBuilder.ToHtml(new HtmlBuilder.Res { Type = type, Name = "a\\nb" }, "m.mp4");
			Assert.Contains("<body><div><div class='clzImage'><img style='width: 100%;' src='m.mp4'>", Page(0));
			Assert.Contains("<span style='font-size: 18px;'>a<br/>b</span>", Page(0));
			Assert.StartsWith("<html><head></head><body>", Page(1));
			Assert.Contains("<param name='url' value='m.mp4'>", Page(1));
			Assert.Contains("MediaPlayer/' Name='wmp' id='wmp' src='m.mp4' HEIGHT='65'", Page(1));
			Assert.Contains("<p style='font-size: 18px;'>a<br/>b</p></div></div></body></html>", Page(2));
			// Type 3 yields no page at all.
			Assert.Equal("", Page(3));

			var inner = new JsonObject();
			inner.Put("k", "v");
			var json = ChatCommand.H5Command.JavascriptParameter(new Dictionary<string, object> { { "cmd", "cmdToken" }, { "n", 5 }, { "", "x" }, { "z", null }, { "o", inner } });
			// Numbers become strings, and the empty key and the null value are left out. Nested
			// objects stay objects.
			Assert.Equal("{\"cmd\":\"cmdToken\",\"n\":\"5\",\"o\":{\"k\":\"v\"}}", json);
		}
	}
}
