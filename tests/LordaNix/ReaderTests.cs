using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using LordaNix.CCDPFileReader.car;
using LordaNix.CCDPFileReader.cfg.staticpage;
using LordaNix.CCDPFileReader.ECU;
using LordaNix.CCDPFileReader.Reader;
using LordaNix.CCDPFileReader.SYSTEM;
using LordaNix.CCDPFileReader.XML;
using LordaNix.CCDPFileReader.xml;
using LordaNix.CCDPFileReader.Zip;
using LordaNix.PC_CCDP.device;
using LordaNix.PC_CCDP.zip;
using Xunit;

namespace Tests.LordaNix {
	public class ReaderTests : IDisposable {
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own folder, which
		/// Dispose deletes.
		/// </summary>
		readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

		public void Dispose() { Directory.Delete(dir, true); }

		string Write(string name, string text) {
			string path = Path.Combine(dir, name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
			return path;
		}

		[Fact]
		public void R1SystemListCarListAndVersion() {
			var rows = new List<string[]>();
			// The header and the "//" line are skipped and fields are trimmed. The N/A row is not
			// passed on, ">END" stops reading, and the fourth field "0" comes back empty.
			SystemReader.ReadTxt(Write("sys.txt", "SYSTEMFILEVER1.0\n//c\n1 ,Engine , 0x10,0\n2,ABS,N/A,7E1\n>END\n"), rows.Add);
			Assert.Equal(new[] { new[] { "1", "Engine", "0x10", "" } }, rows);
			// "N\\A" in the file is N\A, and that row is dropped as well.
			string car = Write("car.txt", "CARFILEVER1.0\nA1,Golf\nB2,N\\A\n");
			var cars = new List<string[]>();
			CarReader.ReadTxt(car, cars.Add);
			Assert.True(CarReader.IsValidTxtFile(car));
			Assert.Equal(new[] { new[] { "A1", "Golf" } }, cars);
			Assert.Equal("2.1.2", FileLevel.Level(Write("v.txt", "version: 2.1.2\nx")));
			Assert.Equal("1.2", FileLevel.Level(car));

			string latin = Path.Combine(dir, "latin.txt");
			// Latin-1 bytes: é is not valid UTF-8, yet the row still reads.
			File.WriteAllBytes(latin, Encoding.GetEncoding(28591).GetBytes("SYSTEMFILEVER1.0\n1,Engine,0x10,Café"));
			rows.Clear();
			SystemReader.ReadTxt(latin, rows.Add);
			Assert.Equal("Engine", rows.Single()[1]);
		}

		[Fact]
		public void R2EcuTable() {
			// "\\," in the file escapes a comma inside a field. The five-field row is dropped.
			// Only columns 2, 3, 6, 7, 8 and 10 come back upper-cased.
			string ecu = Write("ecu.txt", "DBECUFILEVER1.0\n1,a,t,g,Name\\, two,u,s,p,k,d,pos,f,fn\n2,a,t,g,short\n"
				+ "3,a,t,g,SEND COMMAND,u,s,p,k,d,pos,f,fn\nEND\n");
			var rows = new List<string[]>();
			ECUReader.ReadTxt(ecu, (n, r) => rows.Add(r));
			Assert.Equal(2, rows.Count);
			Assert.Equal(new[] { "1", "a", "T", "G", "Name, two", "u", "S", "P", "K", "d", "POS", "f", "fn" }, rows[0]);
			Assert.Equal("SEND COMMAND", rows[1][4]);
			Assert.True(ECUReader.IsValidEcuFile(ecu));
			Assert.False(ECUReader.IsValidEcuFile(Write("bad.txt", "CARFILEVER\n")));
		}

		[Fact]
		public void R3MenuTreeAndFlatText() {
			// Tag numbers give the depth, and an <N> line belongs to the node before it. A
			// repeated "<0>Engine</0>" joins the first Engine, so Diesel becomes 1.2.
			string menu = Write("car-II.xml", "<0>Engine</0>\n<1 img=\"a.png\">Petrol</1>\n<N>0x10, eng.txt ,pub.txt</N>\n"
				+ "<0>Body</0><1>Doors</1>\n<0>Engine</0>\n<1>Diesel</1>\n");
			XMLNode root = new XMLReader().readXML(menu);
			Assert.Equal(new[] { "Engine", "Body" }, root.Child.Select(c => c.Value));
			XMLNode engine = root.Child[0], petrol = engine.Child[0];
			Assert.Equal(new[] { "1.1", "1.2" }, engine.Child.Select(c => c.Mark));
			Assert.Equal("2.1", root.Child[1].Child[0].Mark);
			Assert.True(petrol.N);
			Assert.Equal("img=\"a.png\"", petrol.Attr);
			DeviceManager m = DeviceManager.Manager;
			// GetXmlNodeInfo writes these fields of the shared manager, so they are restored
			// afterwards.
			string[] old = { m.NodeAddress, m.NodeEcuFile, m.NodePubFile };
			try {
				XMLNodeInfo info = petrol.GetXmlNodeInfo();
				Assert.Equal(new[] { "0x10", "eng.txt", "pub.txt" }, new[] { info.address, info.ecu, info.pub });
				Assert.Equal("eng.txt", m.NodeEcuFile);
			} finally {
				m.NodeAddress = old[0]; m.NodeEcuFile = old[1]; m.NodePubFile = old[2];
			}
			string txt = Path.Combine(dir, "menu.txt");
			Assert.True(Xml2Txt.ConvertXml2Txt(menu, txt));
			var read = new XmlTxtReader().ReadXml(txt);
			// Keys of the flat form are the MD5 of the path ("XML", "XML+Engine") as upper-case
			// hex without dashes.
			Func<string, string> md5 = s => BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s))).Replace("-", "");
			Assert.Equal(new[] { "Engine", "Body" }, read[md5("XML")].Select(i => i.Name));
			XmlTxtItem p = read[md5("XML+Engine")][0];
			Assert.Equal(new[] { "Petrol", "img=\"a.png\"", "0x10, eng.txt ,pub.txt" }, new[] { p.Name, p.Attr, p.N });
			Assert.Equal("Diesel", read[md5("XML+Engine")][1].Name);

			// Eleven nested levels, 0 to 10, so the deepest mark has eleven parts.
			string deep = string.Concat(Enumerable.Range(0, 11).Select(i => "<" + i + ">L" + i + "</" + i + ">"));
			root = new XMLReader().readXML(Write("deep.xml", deep + "\n<0>Body</0><1>Doors</1><1>Seats</1>\n"));
			XMLNode n = root.Child[0];
			for (int i = 1; i <= 10; i++) n = n.Child.Single();
			Assert.Equal(new[] { "L10", "1.1.1.1.1.1.1.1.1.1.1" }, new[] { n.Value, n.Mark });
			Assert.Equal(new[] { "Doors", "Seats" }, root.Child[1].Child.Select(c => c.Value));
		}

		[Fact]
		public void R4ZipAndGzip() {
			Write("src/a.txt", "alpha");
			Write("src/sub/b.txt", "beta");
			// With an empty target the archive is written beside the folder as src.zip.
			Assert.Equal(EnumZipResult.OK, ZipTool.ZipDirectory(Path.Combine(dir, "src"), "").EnumZipResult);
			string zip = Path.Combine(dir, "src.zip");
			Assert.Equal(EnumZipResult.OK, ZipHelper.UnZip0(zip, Path.Combine(dir, "out")).EnumZipResult);
			Assert.Equal("alpha", File.ReadAllText(Path.Combine(dir, "out", "a.txt")));
			Assert.Equal("beta", File.ReadAllText(Path.Combine(dir, "out", "sub", "b.txt")));
			byte[] text = Encoding.UTF8.GetBytes("诊断 diagnosis diagnosis diagnosis");
			Assert.Equal(text, ZipTool.Decompress(ZipTool.Compress(text)));

			string evil = Path.Combine(dir, "evil.zip");
			using (var zos = new ZipOutputStream(File.Create(evil))) {
				// An entry that climbs out of the target must fail the whole unzip and write
				// nothing outside it.
				zos.PutNextEntry(new ZipEntry("../escaped.txt"));
				zos.Write(text, 0, text.Length);
			}
			Assert.Equal(EnumZipResult.UNKNOW, ZipTool.UnZip(evil, Path.Combine(dir, "in")).EnumZipResult);
			Assert.False(File.Exists(Path.Combine(dir, "escaped.txt")));

			string locked = Write("lock/sub/c.txt", "gamma");
			var include = new List<string> { "sub/c.txt" };
			// FileShare.None keeps the file unreadable while open. Zipping it alone fails, while
			// the folder zips report missing files.
			using (File.Open(locked, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) {
				Assert.Equal(EnumZipResult.UNKNOW, ZipTool.ZipFile(locked, Path.Combine(dir, "c.zip")).EnumZipResult);
				Assert.Equal(EnumZipResult.OK_BUT_MISS_FILES, ZipTool.ZipDirectory(Path.Combine(dir, "lock"), "").EnumZipResult);
				Assert.Equal(EnumZipResult.OK_BUT_MISS_FILES, ZipTool.ZipFiles(Path.Combine(dir, "lock"), ref include, Path.Combine(dir, "l.zip")).EnumZipResult);
			}
		}

		[Fact]
		public void R5StaticPages() {
			string menu = Write("menu/static.xml", "<root type=\"static-page\"><menu name=\"Service\" class=\"text\" dir=\"svc\">"
				+ "<item name=\"Oil reset\" class=\"text\"><item name=\"Oil data\" class=\"data\"><node><address>0x10</address><ecu>oil.txt</ecu><pub>p.txt</pub></node></item></item>"
				+ "<item name=\"Brake\" class=\"data\"><node><address>0x20</address><ecu>brk.txt</ecu><pub>p.txt</pub></node></item>"
				+ "</menu></root>");
			// Placeholders filled per page: {YHTitle}, {YHBack}, {YHContent}, and
			// {YHLink}/{YHText} for each item.
			Write("tpl/template.html", "<h1>{YHTitle}</h1><a href=\"{YHBack}\">back</a>{YHContent}");
			string part = Write("tpl/text.html", "<a href=\"{YHLink}\">{YHText}</a>");
			Write("tpl/res/css/a.css", "a{}");
			List<FileItems> items = Loader.LoadFromFile(menu, null);
			string pages = Path.Combine(dir, "Pages");
			Assert.True(new Maker { MenuXml = menu, TemplatePath = Path.Combine(dir, "tpl"), PagePath = pages, Items = items }.Make());
			string page1 = File.ReadAllText(Path.Combine(pages, "svc", "1.html"));
			Assert.Contains("<h1>Service</h1>", page1);
			Assert.Contains("<a href=\"1.1.html?key=static&entry=Service\">Oil reset</a>", page1);
			// A data item links to the business page with its node address and both table names; a
			// text item links to the next static page.
			Assert.Contains("<a href=\"../../index.html?key=business&entry=Service&upper=1.html&nodeaddress=0x20&dbfilename=brk.txt&publicfilename=p.txt\">Brake</a>", page1);
			string page11 = File.ReadAllText(Path.Combine(pages, "svc", "1.1.html"));
			Assert.Contains("<a href=\"1.html?key=static&entry=Service\">back</a>", page11);
			Assert.Contains("nodeaddress=0x10&dbfilename=oil.txt", page11);
			Assert.True(File.Exists(Path.Combine(pages, "svc", "static.xml")));
			Assert.True(File.Exists(Path.Combine(pages, "svc", "res", "css", "a.css")));

			// Without text.html the page is not built, and the failure is reported through Action.
			File.Delete(part);
			var said = new List<string>();
			new Maker { MenuXml = menu, TemplatePath = Path.Combine(dir, "tpl"), PagePath = pages, Items = items, Action = said.Add }.Make();
			Assert.Contains("加载text.html模板失败", said);
		}

		[Fact]
		public void R5StaticPagesSkipCommentsAndKeepTheCaseOfFolders() {
			// Comments inside menu, item and node are skipped, and the folder keeps the case
			// "Svc".
			string menu = Write("m/static.xml", "<root type=\"static-page\"><menu name=\"Service\" class=\"text\" dir=\"Svc\"><!-- menu -->"
				+ "<item name=\"Brake\" class=\"data\"><!-- data --><node><!-- node --><address>0x20</address><ecu>brk.txt</ecu><pub>p.txt</pub></node></item>"
				+ "</menu></root>");
			Write("tpl/template.html", "{YHContent}");
			Write("tpl/text.html", "<a href=\"{YHLink}\">{YHText}</a>");
			Write("tpl/res/Css/A.css", "a{}");
			List<FileItems> items = Loader.LoadFromFile(menu, null);
			string pages = Path.Combine(dir, "Pages");
			// A trailing slash on TemplatePath must work the same as none.
			new Maker { MenuXml = menu, TemplatePath = Path.Combine(dir, "tpl") + "/", PagePath = pages, Items = items }.Make();
			Assert.Contains("nodeaddress=0x20&dbfilename=brk.txt", File.ReadAllText(Path.Combine(pages, "Svc", "1.html")));
			Assert.True(File.Exists(Path.Combine(pages, "Svc", "static.xml")));
			Assert.True(File.Exists(Path.Combine(pages, "Svc", "res", "Css", "A.css")));

			var said = new List<string>();
			new Maker { MenuXml = menu, TemplatePath = Path.Combine(dir, "none"), PagePath = Path.Combine(dir, "Empty"), Items = items, Action = said.Add }.Make();
			Assert.Contains("加载template.html模板失败", said);
		}
	}
}
