using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CCDPDeviceRefDll;
using LordaNix.PC_CCDP.common;
using LordaNix.PC_CCDP.device;
using LordaNix.popup;
using Xunit;

namespace Tests.LordaNix {
	/// <summary>Records the device notices; Answer lets a test reply to one (the file dialog).</summary>
	public class Recorder : IListener {
		/// <summary>
		/// Kept in arrival order, because the tests compare the whole sequence of notices, not only
		/// which ones came.
		/// </summary>
		public readonly List<(int cmd, bool flag)> Notes = new List<(int, bool)>();
		public Action<int> Answer;
		/// <summary>
		/// Answer runs after the notice is recorded, on the thread that sent it, so a popup waiting
		/// on a reply sees what Answer set.
		/// </summary>
		public override void OnNotify(int cmd, bool flag, string text) { Notes.Add((cmd, flag)); Answer?.Invoke(cmd); }
		public int[] Cmds => Notes.Select(n => n.cmd).ToArray();
	}

	public static class PopupKit {
		public const string Car = "popuptest";
		/// <summary>
		/// Declared uint so Frame writes each as four bytes. Unknown has a row in neither table.
		/// </summary>
		public const uint Title = 0xA0000001, Yes = 0xA0000002, No = 0xA0000003, Speed = 0xA0000004, Temp = 0xA0000005, Unknown = 0xC0000009;

		/// <summary>A device frame: two unread header bytes, then bytes, 4-byte ids (uint), byte arrays and ASCII.</summary>
		public static byte[] Frame(params object[] parts) {
			var b = new List<byte> { 0x55, 0xAA };
			foreach (var p in parts) {
				// byte[] and string are tested before uint. Anything else goes through
				// Convert.ToByte, so a plain int above 255 throws OverflowException and a
				// four-byte number must be cast to uint.
				if (p is byte[] bs) b.AddRange(bs);
				else if (p is string s) b.AddRange(Encoding.ASCII.GetBytes(s));
				else if (p is uint u) b.AddRange(new[] { (byte)(u >> 24), (byte)(u >> 16), (byte)(u >> 8), (byte)u });
				else b.Add(Convert.ToByte(p));
			}
			return b.ToArray();
		}

		/// <summary>A table file in the table format: name in column 4, supid in column 6.</summary>
		public static void Table(string path, params string[] idNames) {
			var sb = new StringBuilder("DBECUFILEVER\n");
			// Takes id/name pairs, and an odd count throws on idNames[i + 1]. With i = 0 and
			// ("A0000001", "Title") the row is "0,1,ty0,g,Title,u,A0000001,p,k,d,0,F0,FN0".
			for (int i = 0; i < idNames.Length; i += 2)
				sb.Append($"{i},1,ty{i},g,{idNames[i + 1]},u,{idNames[i]},p,k,d,0,F{i},FN{i}\n");
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, sb.ToString());
		}

		/// <summary>Runs body offline on 127.0.0.1 with the tables of Car loaded and a recorder registered; restores all after.</summary>
		public static void Run(Action<Recorder, string> body) {
			var cache = YCache.Cache;
			var (host, tech, online) = (cache.DiagnosisServer.Host, cache.TechnicianServer.Host, cache.Online);
			var rec = new Recorder();
			string dir = null;
			try {
				// Loopback and offline, so nothing in a test reaches a real server.
				cache.DiagnosisServer.Host = cache.TechnicianServer.Host = "127.0.0.1";
				cache.Online = false;
				dir = Path.Combine(Resource.GetWebDiagnosisPath(), Car);
				// "Line1\\nLine2" puts a backslash and an n in the file. The Popup_10_1 test
				// expects a real line break, so loading turns it into one. A0000001 is named
				// differently in pub.txt, and the ecu name is the one the tests read back.
				Table(Path.Combine(dir, "ecu.txt"), "A0000001", "Title", "A0000002", "Yes", "A0000003", "No", "A0000004", "Speed", "A0000005", "Line1\\nLine2");
				Table(Path.Combine(dir, "pub.txt"), "A0000001", "PubTitle", "B0000001", "PubOnly");
				// Must come after both files are written, because it loads them.
				DiagnosisResource.MResource.SetResource(Car, "pub.txt", "ecu.txt");
				DeviceManager.Manager.AddListener(rec);
				body(rec, dir);
			} finally {
				// Removed first, so nothing sent during cleanup lands in rec.
				DeviceManager.Manager.RemoveListener(rec);
				if (dir != null) {
					Directory.Delete(dir, true);
					DiagnosisResource.MResource.SetResource(Car, "pub.txt", "ecu.txt");
				}
				(cache.DiagnosisServer.Host, cache.TechnicianServer.Host, cache.Online) = (host, tech, online);
			}
		}
	}

	public class PopupTests {
		[Fact]
		public void Popup01And02ReadPromptAndButtonNames() => PopupKit.Run((rec, dir) => {
			var f = PopupKit.Frame(PopupKit.Title, 2, PopupKit.Yes, PopupKit.No);
			var p1 = new Popup_01();
			p1.ReadHexContent(f, false);
			var p2 = new Popup_02();
			p2.ReadHexContent(f);
			Assert.Equal("Title", p1.getTextContent());
			Assert.Equal("Title", p2.getTextContent());
			Assert.Equal(new[] { "A0000002", "A0000003" }, p1.getTextIds());
			Assert.Equal("No", p1.getControls()["A0000003"].Name);
			Assert.Equal(3, p2.getControls().Count);
		});

		[Fact]
		public void Popup06ReadsGroupsAndSendsNotices() => PopupKit.Run((rec, dir) => {
			var p = new Popup_06();
			// One button (Yes), then two groups, Speed and Unknown, with one ASCII value. The
			// unknown id gives an empty text and an empty value, not an exception.
			p.ReadHexContent(PopupKit.Frame(1, PopupKit.Yes, 1, 2, PopupKit.Speed, PopupKit.Unknown, "120\0"));
			Assert.Equal(new[] { 0x0601, 0x0602 }, rec.Cmds);
			Assert.Equal(new[] { "Speed|120", "|" }, p.getTextLists().Select(g => g.GroupText + "|" + g.GroupValue));
			Assert.Equal(new[] { "A0000002" }, p.getTextIds());
			// A group with no value yields "", not null.
			p.ReadHexContent(PopupKit.Frame(0, 1, 1, PopupKit.Speed)); // no values at all
			Assert.Equal("", p.getTextLists()[0].GroupValue);
		});

		[Fact]
		public void Popup07ReadsMenuAndTable() => PopupKit.Run((rec, dir) => {
			var p = new Popup_07();
			// Rows carry a click flag byte: Speed 1, No 0. The NUL-separated "ab\0cd" comes back
			// as two strings.
			p.ReadHexContent(PopupKit.Frame(PopupKit.Title, 1, PopupKit.Yes, 1, 2, PopupKit.Speed, 1, PopupKit.No, 0, "ab\0cd", 0, 0));
			Assert.Equal("Title", p.GetTitle());
			Assert.Equal(new[] { "Speed1", "No0" }, p.GetRowItems().Select(r => r.RowText + r.RowClick));
			Assert.Null(p.GetColItems());
			Assert.Equal(new[] { "ab", "cd" }, p.GetStringItems());
			// In C#, "\0" takes no further digits, so "7\08" is '7', NUL, '8' and splits into "7"
			// and "8".
			p.ReadHexContent(PopupKit.Frame(PopupKit.Title, 0, 4, 1, 2, PopupKit.Speed, 0, PopupKit.Yes, PopupKit.No, "7\08"));
			Assert.Equal("Speed", p.GetRowItems().Single().RowText);
			Assert.Equal(new[] { "Yes", "No" }, p.GetColItems().Select(c => c.ColumnText));
			Assert.Equal(new[] { "7", "8" }, p.GetStringItems());
			p.ReadHexContent(PopupKit.Frame(PopupKit.Title, 0, 4, 0, 0)); // no strings
			// No strings still gives one empty entry, not an empty array.
			Assert.Equal(new[] { "" }, p.GetStringItems());
		});

		[Fact]
		public void Popup09TitlesAndSingleIdPopups() => PopupKit.Run((rec, dir) => {
			var p = new Popup_09();
			p.ReadHexContent(PopupKit.Frame(1, PopupKit.Speed, 40), false);
			Assert.Equal("Speed", p.GetTitle());
			Assert.Equal(40, p.GetProgress());
			p.ReadHexContent(PopupKit.Frame(0xFF), false);
			// 0x0902 comes from the titled frame and 0x0901 from the lone 0xFF byte.
			Assert.Equal(new[] { 0x0902, 0x0901 }, rec.Cmds);
			var a = new Popup_0A();
			a.ReadHexContent(PopupKit.Frame(PopupKit.No), false);
			var t = new Popup_10_1();
			t.ReadHexContent(PopupKit.Frame(PopupKit.Temp), false);
			var ten = new Popup_10();
			ten.ReadHexContent(PopupKit.Frame(PopupKit.Speed));
			Assert.Equal("No", a.GetTitle());
			Assert.Equal("Line1\nLine2", t.GetTitle());
			Assert.Equal("Speed", ten.GetTitle());
		});

		[Fact]
		public void Popup0CAnd0FReadListItems() => PopupKit.Run((rec, dir) => {
			// Speed has a three-byte value "AB\0", whose trailing NUL is dropped. Unknown has
			// length 0.
			var f = PopupKit.Frame(PopupKit.Title, 1, PopupKit.Yes, 1, 2, PopupKit.Speed, 3, "AB\0", PopupKit.Unknown, 0);
			var c = new Popup_0C();
			c.ReadHexContent(f, false);
			var o = new Popup_0F();
			o.ReadHexContent(f, false);
			Assert.Equal("Title", c.GetTitle());
			Assert.Equal(new[] { "A0000002" }, o.GetButtonIds());
			Assert.Equal(new[] { "Speed:AB", ":" }, c.GetListItems().Select(i => i.Text + ":" + i.Ascii));
			Assert.Equal(new[] { "Speed:AB", ":" }, o.GetListItems().Select(i => i.Text + ":" + i.Ascii));
		});

		[Fact]
		public void Popup0DReadsGroupsWithEmptyValue() => PopupKit.Run((rec, dir) => {
			var p = new Popup_0D();
			// The value "12" is given by its length 2, with no terminator.
			p.ReadHexContent(PopupKit.Frame(PopupKit.Title, 1, PopupKit.No, 1, 2, PopupKit.Speed, 2, "12", PopupKit.Unknown, 0));
			Assert.Equal("Title", p.GetTitle());
			Assert.Equal(new[] { "A0000003" }, p.GetButtonIds());
			Assert.Equal(new[] { "Speed=12", "=" }, p.GetListItems().Select(g => g.GroupText + "=" + g.GroupValue));
		});

		[Fact]
		public void Popup0EReadsTable() => PopupKit.Run((rec, dir) => {
			var p = new Popup_0E();
			// Two columns with widths 30 and 70 and alignments 0 and 2, then two rows, each a
			// colour byte followed by one id per column.
			p.ReadHexContent(PopupKit.Frame(PopupKit.Title, 1, PopupKit.Yes, 1, 2, 2, 30, 70, 0, 2,
				1, PopupKit.Speed, PopupKit.No, 2, PopupKit.Yes, PopupKit.Unknown));
			Assert.Equal("Title", p.GetTitle());
			var rows = p.GetListItems();
			Assert.Equal(new byte[] { 1, 2 }, rows.Select(r => r.Color));
			Assert.Equal(new[] { "Speed 30 0", "No 70 2", "Yes 30 0", " 70 2" },
				rows.SelectMany(r => r.Items).Select(i => $"{i.Name} {i.Width} {i.Alignment}"));
		});

		[Fact]
		public void PopupHelperObdStatusAndConnect() {
			var buf = new byte[34];
			Assert.False(PopupHelper.GetOBDConnectStatus(buf));
			buf[33] = 0x60;
			Assert.True(PopupHelper.GetOBDConnectStatus(buf));
			Assert.False(PopupHelper.GetOBDConnectStatus(new byte[] { 0, 0, 0, 0, 0x60 })); // shorter than the 30-byte window
			// The dotted string is split into its three parts, and "0000" is added as a fourth
			// argument.
			PopupHelper.ConnectToOBD("7E0.7E8.1");
			var dev = DeviceManager.Manager.Device;
			Assert.Equal("business_connect_obd", dev.LastCall);
			Assert.Equal(new object[] { "7E0", "7E8", "1", "0000" }, dev.LastArgs);
		}
	}
}
