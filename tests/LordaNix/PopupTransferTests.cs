using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Aliyun.OSS;
using LordaNix.PC_CCDP.common;
using LordaNix.PC_CCDP.device;
using LordaNix.popup;
using Xunit;
using static PC_Update.tools.YTool;

namespace Tests.LordaNix {
	public class PopupTransferTests {
		/// <summary>
		/// Seeded with n, so equal sizes give equal bytes. The failed-upload check relies on two
		/// calls to Bytes(10) matching.
		/// </summary>
		static byte[] Bytes(int n) { var b = new byte[n]; new Random(n).NextBytes(b); return b; }

		/// <summary>
		/// Zero-padded to 32 bytes. A name longer than 32 bytes makes CopyTo throw.
		/// </summary>
		static byte[] Name32(string s) { var b = new byte[32]; Encoding.ASCII.GetBytes(s).CopyTo(b, 0); return b; }

		/// <summary>A file header of Popup_05: [L], directory, 32-byte name, size, md5, encrypt 0000, type 0003, count, index.</summary>
		static byte[] Header(int action, string dir, string name, int size, byte[] md5) =>
			PopupKit.Frame(action, 58 + dir.Length, dir, Name32(name), (uint)size, md5, 0, 0, 0, 3, 1, 1);

		/// <summary>Splits a chunk reply "01"/"04" + total + offset + length + data hex.</summary>
		static (int total, int offset, byte[] data) Chunk(string reply) =>
			(Convert.ToInt32(reply.Substring(2, 8), 16), Convert.ToInt32(reply.Substring(10, 8), 16), YHex.HexToBytes(reply.Substring(26)));

		// the finished upload is handed to the OSS stand-in on a thread: wait for its copy, so the settings stay put meanwhile
		static void WaitOss(string name) {
			Func<string[]> copies = () => Directory.Exists(OssClient.Root) ? Directory.GetFiles(OssClient.Root, "*" + name, SearchOption.AllDirectories) : new string[0];
			// Waits up to 50 × 100 ms = 5 s for the copy, then 300 ms more before deleting it.
			for (int i = 0; i < 50 && copies().Length == 0; i++)
				Thread.Sleep(100);
			Thread.Sleep(300);
			foreach (var f in copies()) File.Delete(f);
		}

		[Fact]
		public void Upload05StoresFileAndChecksMd5() => PopupKit.Run((rec, dir) => {
			var data = Bytes(5000);
			var up = new Popup_05Upload("t", "up");
			// The NUL padding in the directory is dropped, and the type 3 becomes a folder:
			// dev/sub/3/log.txt.
			up.ReadHexContent(Header(5, "dev/sub\0\0\0\0\0\0\0\0\0", "log.txt", data.Length, MD5.Create().ComputeHash(data)), null);
			var path = (string)DeviceManager.Manager.Device.LastArgs[0];
			Assert.EndsWith("dev/sub/3/log.txt", path.Replace('\\', '/'));
			// Data frame: kind 1, eight zero bytes, length, data. 3000 of the 5000 bytes is not
			// the last frame.
			up.ReadHexContent(PopupKit.Frame(1, new byte[8], (uint)3000, data.Take(3000).ToArray()), null);
			Assert.Equal(("00", false), (up.GetReply(), up.IsLastDataFrame));
			up.ReadHexContent(PopupKit.Frame(1, new byte[8], (uint)2000, data.Skip(3000).ToArray()), null);
			WaitOss("log.txt");
			Assert.Equal(("00", true), (up.GetReply(), up.IsLastDataFrame));
			Assert.Equal(data, File.ReadAllBytes(path));
			Assert.Equal(new[] { (0x0501, true), (0x0501, true), (0x0502, true), (0x0505, true), (0x0508, true) }, rec.Notes);

			Directory.Delete(Path.GetDirectoryName(path), true);
			rec.Notes.Clear();
			var bad = new Popup_05Upload("t", "up");
			// An all-zero md5 cannot match, so the data is kept as .ERR, replacing any earlier
			// .ERR file.
			bad.ReadHexContent(Header(5, "", "bad.bin", 10, new byte[16]), null);
			path = (string)DeviceManager.Manager.Device.LastArgs[0];
			File.WriteAllText(path.Replace(".bin", ".ERR"), "an earlier failed attempt");
			bad.ReadHexContent(PopupKit.Frame(1, new byte[8], (uint)10, Bytes(10)), null);
			WaitOss("bad.ERR");
			Assert.Equal("FF", bad.GetReply());
			Assert.Contains((0x0502, false), rec.Notes);
			Assert.Equal(Bytes(10), File.ReadAllBytes(path.Replace(".bin", ".ERR")));
			Directory.Delete(Path.GetDirectoryName(path), true);
		});

		[Fact]
		public void Download05SendsCachedFileOrRefuses() => PopupKit.Run((rec, dir) => {
			var fw = Bytes(7000);
			var cached = Path.Combine(Resource.GetDevFromDevPath().Replace('\\', Path.DirectorySeparatorChar), "dl", "3");
			Directory.CreateDirectory(cached);
			File.WriteAllBytes(Path.Combine(cached, "fw.bin"), fw);
			try {
				var d = new Popup_05Download("t", "dl");
				d.ReadHexContent(Header(3, "", "fw.bin", 0, new byte[16]), null);
				var md5 = YHex.BytesToHex(MD5.Create().ComputeHash(fw));
				// The offer reply: "02", the padded name, the size, the md5, encrypt "0000", type
				// "0003".
				Assert.Equal("02" + YHex.BytesToHex(Name32("fw.bin")) + YHex.IntToHex(7000) + md5 + "0000" + "0003", d.GetReply());
				var got = new List<byte>();
				// Five rounds are enough for 7000 bytes; each chunk must start where the last one
				// ended.
				for (int i = 0; i < 5; i++) {
					d.ReadHexContent(PopupKit.Frame(0), null);
					if (d.GetReply() == "00") break;
					var c = Chunk(d.GetReply());
					Assert.Equal((7000, got.Count), (c.total, c.offset));
					got.AddRange(c.data);
				}
				Assert.Equal(fw, got);
				Assert.Equal(new[] { 0x0501, 0x0501, 0x0501, 0x0501, 0x0502, 0x0508 }, rec.Cmds);
			} finally {
				Directory.Delete(cached, true);
			}

			// Choice 2 is refused with "FE" and no notice. Choice 1 with a missing file gives an
			// empty reply and 0x0510.
			foreach (var (sel, reply, note) in new[] { (2, "FE", 0), (1, "", 0x0510) }) {
				rec.Notes.Clear();
				var d = new Popup_05Download("t", "dl");
				// Answer sets the choice when 0x0506 arrives, while ReadHexContent is still
				// running.
				rec.Answer = cmd => { if (cmd == 0x0506) { d.SetDiagSel(sel); d.SetDiagFile(Path.Combine(dir, "missing.bin")); } };
				d.ReadHexContent(Header(2, "", "fw.bin", 0, new byte[16]), null);
				Assert.Equal(reply, d.GetReply());
				Assert.Equal(note != 0, rec.Cmds.Contains(note));
			}
		});

		[Fact]
		public void Buffer0BSendsAndReceivesInChunks() => PopupKit.Run((rec, dir) => {
			var src = Bytes(7000);
			var b = new Popup_0B();
			b.SetStream(new MemoryStream(src));
			b.ReadHexContent(PopupKit.Frame(3), false, null);
			var sent = new List<(int, int, byte[])> { Chunk(b.GetReply()) };
			b.ReadHexContent(PopupKit.Frame(0), false, null);
			sent.Add(Chunk(b.GetReply()));
			b.ReadHexContent(PopupKit.Frame(0), false, null);
			sent.Add(Chunk(b.GetReply()));
			// Chunks are 3072 bytes: 7000 = 3072 + 3072 + 856.
			Assert.Equal(new[] { "7000 0 3072", "7000 3072 3072", "7000 6144 856" }, sent.Select(s => $"{s.Item1} {s.Item2} {s.Item3.Length}"));
			Assert.Equal(src, sent.SelectMany(s => s.Item3));
			b.ReadHexContent(PopupKit.Frame(0), false, null);
			// After the last chunk, a further request gets no reply.
			Assert.Null(b.GetReply());
			Assert.Equal(new[] { 0x0B01, 0x0B01, 0x0B02 }, rec.Cmds);

			var back = Bytes(5000);
			// Kind 4 announces the size. Kind 5 carries total, offset, length and data, here 3072
			// + 1928 = 5000.
			b.ReadHexContent(PopupKit.Frame(4, (uint)5000), false, null);
			Assert.Equal("00", b.GetReply());
			b.ReadHexContent(PopupKit.Frame(5, (uint)5000, (uint)0, (uint)3072, back.Take(3072).ToArray()), false, null);
			Assert.Equal("00", b.GetReply());
			b.ReadHexContent(PopupKit.Frame(5, (uint)5000, (uint)3072, (uint)1928, back.Skip(3072).ToArray()), false, null);
			Assert.Equal("UpdateStream", b.GetReply());
			Assert.Equal(back, b.ReadStream.ToArray());
			b.ReadHexContent(PopupKit.Frame(4, (uint)100), false, null);
			// A frame with less data than its length field is still answered "00".
			b.ReadHexContent(PopupKit.Frame(5, (uint)100, (uint)0, (uint)100, new byte[10]), false, null); // shorter than it says
			Assert.Equal("00", b.GetReply());
		});

		[Fact]
		public void StreamEngineInsertsLongData() {
			var orig = Bytes(10000);
			var ins = Bytes(5000);
			var ms = new MemoryStream();
			ms.Write(orig, 0, orig.Length);
			Assert.True(StreamEngine.Insert(ms, 100, ins));
			Assert.Equal(orig.Take(100).Concat(ins).Concat(orig.Skip(100)), ms.ToArray());
		}
	}
}
