using System;
using System.IO;
using CCDPFileReader.SYSTEM;
using CCDPFileReader.XML;
using CCDPFileReader.Zip;

namespace CCDPFileReaderExample {
	// prints a system list and a menu file of 004_CCDPFileReader, then zips a folder and unzips it elsewhere
	class Program {
		static void Main(string[] args) {
			// All three arguments are required. With fewer, only the usage line is printed.
			if (args.Length < 3) {
				Console.WriteLine("usage: CCDPFileReaderExample.exe <system list> <menu file> <folder>");
				return;
			}
			Console.WriteLine("systems:");
			SystemReader.ReadTxt(args[0], row => Console.WriteLine("  " + string.Join(" | ", row)));
			Console.WriteLine("menu:");
			Print(new XMLReader().readXML(args[1]), "  ");
			// The zip and the output folder have fixed names in the temp folder, so every run
			// reuses the same paths.
			string zip = Path.Combine(Path.GetTempPath(), "ccdp-example.zip");
			string output = Path.Combine(Path.GetTempPath(), "ccdp-example");
			Console.WriteLine("zip " + args[2] + " -> " + zip + ": " + ZipTool.ZipDirectory(args[2], zip).Description);
			Console.WriteLine("unzip -> " + output + ": " + ZipTool.UnZip(zip, output).Description);
			foreach (string file in Directory.GetFiles(output, "*", SearchOption.AllDirectories)) {
				Console.WriteLine("  " + file + " (" + new FileInfo(file).Length + " bytes)");
			}
		}

		/// <summary>
		/// This prints the children depth-first, two more spaces per level. The node passed in is
		/// not printed itself.
		/// </summary>
		static void Print(XMLNode node, string indent) {
			foreach (XMLNode child in node.Child) {
				Console.WriteLine(indent + child.Mark + "  " + child.Value + (child.Attr == "" ? "" : "  [" + child.Attr + "]"));
				Print(child, indent + "  ");
			}
		}
	}
}
