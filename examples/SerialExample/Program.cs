using System;
using System.Text;
using serial;

namespace SerialExample {
	// opens the port named on the command line at 9600 8N1, writes a line and prints what comes back within 1 s
	class Program {
		static unsafe void Main(string[] args) {
			var port = new Serial(args[0], 9600, new Timeout(uint.MaxValue, 1000, 0, 1000, 0));
			byte[] line = Encoding.ASCII.GetBytes("hello from 003_serial\n"), back = new byte[256];
			uint n;
			fixed (byte* p = line) Console.WriteLine($"wrote {port.write(p, (uint)line.Length)} bytes to {args[0]}");
			fixed (byte* p = back) n = port.read(p, (uint)back.Length);
			Console.WriteLine($"read {n} bytes: {Encoding.ASCII.GetString(back, 0, (int)n).TrimEnd('\n')}");
			port.close();
		}
	}
}
