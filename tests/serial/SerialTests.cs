using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using serial;
using Timeout = serial.Timeout;
using Xunit;

namespace Tests.serial {
	// a pseudo-terminal pair stands in for the device: the test holds the master end, Serial opens the other
	public unsafe class SerialTests {
		[DllImport("libc")] static extern int posix_openpt(int flags);
		[DllImport("libc")] static extern int grantpt(int fd);
		[DllImport("libc")] static extern int unlockpt(int fd);
		[DllImport("libc")] static extern IntPtr ptsname(int fd);
		[DllImport("libc")] static extern nint read(int fd, byte* buf, nuint count);
		[DllImport("libc")] static extern nint write(int fd, byte* buf, nuint count);
		[DllImport("libc")] static extern int close(int fd);

		[Fact]
		public void ReadsWritesAndTimesOutOnAPseudoTerminal() {
			int master = posix_openpt(0x902); // O_RDWR | O_NOCTTY | O_NONBLOCK
			Assert.True(master >= 0 && grantpt(master) == 0 && unlockpt(master) == 0);
			var port = new Serial(Marshal.PtrToStringAnsi(ptsname(master)), 9600, new Timeout(uint.MaxValue, 300, 0, 300, 0),
				bytesize_t.eightbits, parity_t.parity_none, stopbits_t.stopbits_one, flowcontrol_t.flowcontrol_none);
			try {
				byte[] buf = Encoding.ASCII.GetBytes("ATZ\rOK\r\n________");
				fixed (byte* p = buf) {
					// raw mode: the device's bytes come as sent, are counted while waiting, then read
					write(master, p, 4);
					port.waitReadable();
					Assert.Equal(4u, port.available());
					Assert.Equal(4u, port.read(p + 8, 8));
					Assert.Equal("ATZ\r", Encoding.ASCII.GetString(buf, 8, 4));
					// nothing coming: 0 once the timeout is over
					var clock = Stopwatch.StartNew();
					Assert.Equal(0u, port.read(p + 8, 8));
					Assert.InRange(clock.ElapsedMilliseconds, 250, 2000);
					// bytes written reach the device unchanged
					Assert.Equal(4u, port.write(p + 4, 4));
					Thread.Sleep(100);
					Assert.Equal(4, (int)read(master, p + 8, 8));
					Assert.Equal("OK\r\n", Encoding.ASCII.GetString(buf, 8, 4));
				}
				// a pseudo-terminal has no modem lines: the system's refusal shows
				Assert.Contains("Inappropriate ioctl", Assert.Throws<IOException>(() => port.getCTS()).Message);
			} finally {
				port.close();
				close(master);
			}
			Assert.Contains("No such file", Assert.Throws<IOException>(() => new Serial("/dev/ttyNONE")).Message);
		}
	}
}
