/*
 * Drives a POSIX serial device through libc calls declared with P/Invoke. Serial's constructor
 * builds a SerialImpl, which stores the line settings, opens the device non-blocking and applies
 * them as raw termios in reconfigurePort; each setter stores its value and reapplies all settings
 * while the port is open. Reads and writes alternate poll, via wait, with non-blocking read or
 * write calls, bounded by deadlines computed from the Timeout struct. Modem lines, breaks and
 * buffered byte counts go through ioctl in control, and check turns every failed call into an
 * IOException carrying strerror's text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

#pragma warning disable 1591

namespace serial
{
	/// <summary>
	/// The values equal the number of data bits, and reconfigurePort and waitByteTimes use them as
	/// numbers.
	/// </summary>
	public enum bytesize_t
	{
		fivebits = 5,
		sixbits = 6,
		sevenbits = 7,
		eightbits = 8
	}

	/// <summary>
	/// The numeric values index parities_ in SerialImpl, so the order here and there must match.
	/// </summary>
	public enum parity_t
	{
		parity_none = 0,
		parity_odd = 1,
		parity_even = 2,
		parity_mark = 3,
		parity_space = 4
	}

	/// <summary>
	/// stopbits_one_point_five gets value 3 implicitly; reconfigurePort sets two stop bits for it,
	/// while waitByteTimes counts 1.5.
	/// </summary>
	public enum stopbits_t
	{
		stopbits_one = 1,
		stopbits_two = 2,
		stopbits_one_point_five
	}

	public enum flowcontrol_t
	{
		flowcontrol_none = 0,
		flowcontrol_software,
		flowcontrol_hardware
	}

	/*
	 *  @brief  Timeouts in milliseconds. A read may last read_timeout_constant plus
	 *  read_timeout_multiplier per byte asked, and ends sooner when no further byte comes within
	 *  inter_byte_timeout; a write may last write_timeout_constant plus write_timeout_multiplier
	 *  per byte.
	 */
	public struct Timeout
	{
		/// <summary>
		/// With inter_byte_timeout zero, once the first byte arrives a read keeps going only while
		/// more data is already waiting.
		/// </summary>
		public UInt32 inter_byte_timeout;
		public UInt32 read_timeout_constant;
		public UInt32 read_timeout_multiplier;
		public UInt32 write_timeout_constant;
		public UInt32 write_timeout_multiplier;

		public Timeout(UInt32 inter_byte_timeout_, UInt32 read_timeout_constant_, UInt32 read_timeout_multiplier_, UInt32 write_timeout_constant_, UInt32 write_timeout_multiplier_)
		{
			inter_byte_timeout = inter_byte_timeout_;
			read_timeout_constant = read_timeout_constant_;
			read_timeout_multiplier = read_timeout_multiplier_;
			write_timeout_constant = write_timeout_constant_;
			write_timeout_multiplier = write_timeout_multiplier_;
		}
	}

	public unsafe partial class Serial
	{
		/*
		 *  @brief  Names the port and its settings, and opens it.
		 */
		public Serial(string port, UInt32 baudrate = 9600, Timeout timeout = default(Timeout), bytesize_t bytesize = bytesize_t.eightbits, parity_t parity = parity_t.parity_none, stopbits_t stopbits = stopbits_t.stopbits_one, flowcontrol_t flowcontrol = flowcontrol_t.flowcontrol_none)
		{
			// SerialImpl opens the port in its own constructor, so a bad port or unsupported rate
			// throws here and no Serial is created; default(Timeout) is all zeros.
			pimpl_ = new SerialImpl(port, baudrate, bytesize, parity, stopbits, flowcontrol);
			pimpl_.setTimeout(timeout);
		}

		private SerialImpl pimpl_;

		/*
		 *  @brief  The port on a POSIX tty, through libc (termios, poll, ioctl). System errors
		 *  surface as IOException with the system's message.
		 */
		public class SerialImpl
		{
			/// <summary>
			/// The fields are set before open because reconfigurePort reads the settings from them.
			/// </summary>
			public SerialImpl(string port, UInt32 baudrate, bytesize_t bytesize, parity_t parity, stopbits_t stopbits, flowcontrol_t flowcontrol)
			{
				port_ = port;
				baudrate_ = baudrate;
				bytesize_ = bytesize;
				parity_ = parity;
				stopbits_ = stopbits;
				flowcontrol_ = flowcontrol;
				open();
			}

			public void open()
			{
				if (is_open_)
				{
					throw new InvalidOperationException("Serial port already open: " + port_);
				}
				// O_NOCTTY keeps the device from becoming the controlling terminal, and O_NONBLOCK
				// makes read and write return at once, leaving all waiting to poll.
				fd_ = check(libc.open(port_, libc.O_RDWR | libc.O_NOCTTY | libc.O_NONBLOCK));
				try
				{
					// If configuring fails, the descriptor is closed and the exception rethrown
					// with is_open_ still false, so open can be tried again.
					reconfigurePort();
				}
				catch
				{
					libc.close(fd_);
					throw;
				}
				is_open_ = true;
			}

			private void reconfigurePort()
			{
				// The baud rate must appear in rates_, and its index becomes the termios speed
				// code.
				int i = Array.IndexOf(rates_, baudrate_);
				if (i < 0)
				{
					throw new ArgumentException("Invalid baudrate: " + baudrate_);
				}
				// Indices 0 to 15 (up to 38400) are the code itself, and higher ones continue from
				// 0x1001: 9600 at index 13 gives 13, 115200 at index 17 gives 0x1000 + 17 - 15 =
				// 0x1002.
				uint speed = i < 16 ? (uint)i : 0x1000u + (uint)i - 15u;
				libc.termios options;
				check(libc.tcgetattr(fd_, &options));
				// Raw mode turns off line editing, echo and character translation, so bytes pass
				// unchanged.
				libc.cfmakeraw(&options);
				check(libc.cfsetispeed(&options, speed));
				check(libc.cfsetospeed(&options, speed));
				// Size, stop, parity and RTS/CTS bits are cleared first so values from an earlier
				// configuration cannot linger.
				options.c_cflag &= ~(libc.CSIZE | libc.CSTOPB | libc.PARENB | libc.PARODD | libc.CMSPAR | libc.CRTSCTS);
				// CLOCAL ignores modem control lines and CREAD enables the receiver; the size bits
				// are the data bit count minus five shifted into CSIZE, so eightbits gives 3 << 4
				// = 0x30 and fivebits gives 0.
				options.c_cflag |= libc.CLOCAL | libc.CREAD | ((uint)bytesize_ - 5u) << 4 | parities_[(int)parity_];
				if (stopbits_ != stopbits_t.stopbits_one)
				{
					// POSIX has no 1.5 stop bits: two stand for it
					options.c_cflag |= libc.CSTOPB;
				}
				// Software flow control enables both XON/XOFF directions; hardware sets CRTSCTS,
				// which was cleared above.
				options.c_iflag &= ~(libc.IXON | libc.IXOFF);
				if (flowcontrol_ == flowcontrol_t.flowcontrol_software)
				{
					options.c_iflag |= libc.IXON | libc.IXOFF;
				}
				else if (flowcontrol_ == flowcontrol_t.flowcontrol_hardware)
				{
					options.c_cflag |= libc.CRTSCTS;
				}
				// With VMIN and VTIME both zero, a read returns whatever is buffered without
				// waiting, since all timing is done by poll.
				options.c_cc[libc.VMIN] = 0;
				options.c_cc[libc.VTIME] = 0;
				// TCSANOW applies the change immediately instead of waiting for pending output to
				// drain.
				check(libc.tcsetattr(fd_, libc.TCSANOW, &options));
			}

			public void close()
			{
				if (is_open_)
				{
					// Cleared before close so the object counts as closed even if close reports an
					// error.
					is_open_ = false;
					check(libc.close(fd_));
				}
			}

			public bool isOpen()
			{
				return is_open_;
			}

			public UInt32 available()
			{
				int count;
				// FIONREAD stores the number of bytes waiting in the input buffer.
				control(libc.FIONREAD, &count);
				return (uint)count;
			}

			public bool waitReadable()
			{
				// Waits at most read_timeout_constant and returns true when data is readable.
				return wait(libc.POLLIN, timeout_.read_timeout_constant);
			}

			public void waitByteTimes(UInt32 count)
			{
				// Bits per character are start bit plus data, parity and stop bits: 8N1 is 1 + 8 +
				// 0 + 1 = 10, so 100 bytes at 9600 baud sleep 100 * 10 / 9600 s, about 104 ms.
				double bits = 1 + (int)bytesize_ + (parity_ == parity_t.parity_none ? 0 : 1) + (stopbits_ == stopbits_t.stopbits_one ? 1 : stopbits_ == stopbits_t.stopbits_two ? 2 : 1.5);
				Thread.Sleep(TimeSpan.FromTicks((long)(count * bits * TimeSpan.TicksPerSecond / baudrate_)));
			}

			public UInt32 read(byte* buffer, UInt32 size)
			{
				Stopwatch clock = Stopwatch.StartNew();
				// The budget is read_timeout_constant plus read_timeout_multiplier per requested
				// byte: 100 ms and 10 ms for 5 bytes gives 150 ms; the long cast keeps the product
				// from wrapping.
				long total = timeout_.read_timeout_constant + (long)timeout_.read_timeout_multiplier * size;
				UInt32 bytes_read = 0;
				// the inter-byte timeout counts from the first byte on
				while (bytes_read < size && wait(libc.POLLIN, bytes_read == 0 ? total - clock.ElapsedMilliseconds : Math.Min(total - clock.ElapsedMilliseconds, timeout_.inter_byte_timeout)))
				{
					// A non-blocking read may return fewer bytes than asked, so the pointer
					// advances by what arrived and the loop waits again until size bytes are in or
					// a wait times out.
					bytes_read += transferred(libc.read(fd_, buffer + bytes_read, size - bytes_read));
				}
				return bytes_read;
			}

			public UInt32 write(byte* data, UInt32 length)
			{
				Stopwatch clock = Stopwatch.StartNew();
				// Same deadline rule as read but with no inter-byte limit: each pass waits until
				// the device accepts data or the whole budget is used.
				long total = timeout_.write_timeout_constant + (long)timeout_.write_timeout_multiplier * length;
				UInt32 bytes_written = 0;
				while (bytes_written < length && wait(libc.POLLOUT, total - clock.ElapsedMilliseconds))
				{
					bytes_written += transferred(libc.write(fd_, data + bytes_written, length - bytes_written));
				}
				return bytes_written;
			}

			public void setTimeout(Timeout timeout)
			{
				// Stored only; later reads, writes and waitReadable read it, and termios is not
				// touched.
				timeout_ = timeout;
			}

			public Timeout getTimeout()
			{
				return timeout_;
			}

			/*
			 *  @brief  Each setter keeps its value and reapplies the settings while the port is open.
			 */
			public void setBaudrate(UInt32 baudrate)
			{
				baudrate_ = baudrate;
				reconfigureIfOpen();
			}

			public uint getBaudrate()
			{
				return baudrate_;
			}

			public void setBytesize(bytesize_t bytesize)
			{
				bytesize_ = bytesize;
				reconfigureIfOpen();
			}

			public bytesize_t getBytesize()
			{
				return bytesize_;
			}

			public void setParity(parity_t parity)
			{
				parity_ = parity;
				reconfigureIfOpen();
			}

			public parity_t getParity()
			{
				return parity_;
			}

			public void setStopbits(stopbits_t stopbits)
			{
				stopbits_ = stopbits;
				reconfigureIfOpen();
			}

			public stopbits_t getStopbits()
			{
				return stopbits_;
			}

			public void setFlowcontrol(flowcontrol_t flowcontrol)
			{
				flowcontrol_ = flowcontrol;
				reconfigureIfOpen();
			}

			public flowcontrol_t getFlowcontrol()
			{
				return flowcontrol_;
			}

			public void sendBreak(int duration)
			{
				// handle throws InvalidOperationException first if the port is closed.
				check(libc.tcsendbreak(handle(), duration / 4));
			}

			public void setBreak(bool level)
			{
				// TIOCSBRK holds the line in break until TIOCCBRK clears it; neither takes an
				// argument.
				control(level ? libc.TIOCSBRK : libc.TIOCCBRK, null);
			}

			public void setRTS(bool level)
			{
				int line = libc.TIOCM_RTS;
				// TIOCMBIS sets and TIOCMBIC clears the modem bits in the mask the argument points
				// to.
				control(level ? libc.TIOCMBIS : libc.TIOCMBIC, &line);
			}

			public void setDTR(bool level)
			{
				int line = libc.TIOCM_DTR;
				control(level ? libc.TIOCMBIS : libc.TIOCMBIC, &line);
			}

			/*
			 *  @brief  Blocks until CTS, DSR, RI or CD changes.
			 */
			public bool waitForChange()
			{
				// TIOCMIWAIT takes the line mask as its argument, not a pointer to it
				control(libc.TIOCMIWAIT, (int*)(libc.TIOCM_CTS | libc.TIOCM_DSR | libc.TIOCM_RNG | libc.TIOCM_CAR));
				// Reached only after the ioctl returns; EINTR restarts the wait and other errors
				// throw.
				return true;
			}

			public bool getCTS()
			{
				// Each of these getters reads all modem line bits with TIOCMGET and tests one of
				// them.
				return (modemLines() & libc.TIOCM_CTS) != 0;
			}

			public bool getDSR()
			{
				return (modemLines() & libc.TIOCM_DSR) != 0;
			}

			public bool getRI()
			{
				return (modemLines() & libc.TIOCM_RNG) != 0;
			}

			public bool getCD()
			{
				return (modemLines() & libc.TIOCM_CAR) != 0;
			}

			public void readLock()
			{
				// Monitor is reentrant and must be released on the thread that took it; read and
				// write in this class take neither lock themselves.
				Monitor.Enter(read_mutex_);
			}

			public void readUnlock()
			{
				Monitor.Exit(read_mutex_);
			}

			public void writeLock()
			{
				Monitor.Enter(write_mutex_);
			}

			public void writeUnlock()
			{
				Monitor.Exit(write_mutex_);
			}

			/// <summary>
			/// While closed, setters only store values, and open applies them later through
			/// reconfigurePort.
			/// </summary>
			private void reconfigureIfOpen()
			{
				if (is_open_)
				{
					reconfigurePort();
				}
			}

			private int modemLines()
			{
				int status;
				control(libc.TIOCMGET, &status);
				return status;
			}

			private int handle()
			{
				if (!is_open_)
				{
					// Every ioctl, poll and break path goes through here, so calls on a closed
					// port throw instead of reaching the system with a closed descriptor.
					throw new InvalidOperationException("Serial port not opened: " + port_);
				}
				return fd_;
			}

			private void control(uint request, int* arg)
			{
				int fd = handle();
				// Retries when a signal interrupts with EINTR; any other error throws via
				// check(-1), which reads the same errno.
				while (libc.ioctl(fd, request, arg) < 0)
				{
					if (Marshal.GetLastWin32Error() != libc.EINTR)
					{
						check(-1);
					}
				}
			}

			/*
			 *  @brief  Polls for the events up to ms milliseconds; false when the time ran out.
			 */
			private bool wait(short events, long ms)
			{
				Stopwatch clock = Stopwatch.StartNew();
				libc.pollfd fds = new libc.pollfd();
				fds.fd = handle();
				fds.events = events;
				int r;
				// the runtime's signals interrupt poll: go on with the time left
				while ((r = libc.poll(&fds, 1, (int)Math.Max(0, Math.Min(ms - clock.ElapsedMilliseconds, int.MaxValue)))) < 0 && Marshal.GetLastWin32Error() == libc.EINTR)
				{
				}
				// The timeout is clamped to 0..int.MaxValue, so a deadline already past polls once
				// without blocking; a positive result means ready, zero means time ran out, and
				// errors throw.
				return check(r) > 0;
			}

			private UInt32 transferred(nint count)
			{
				// poll reported readiness yet nothing moved; throwing stops the read or write loop
				// from spinning on the same result.
				if (count == 0)
				{
					throw new IOException(port_ + ": device reports readiness but transferred no data (device disconnected?)");
				}
				// EAGAIN and EINTR count as zero bytes so the caller waits and tries again; other
				// errors throw.
				if (count < 0 && Marshal.GetLastWin32Error() != libc.EAGAIN && Marshal.GetLastWin32Error() != libc.EINTR)
				{
					check(-1);
				}
				return count < 0 ? 0u : (uint)count;
			}

			private int check(int result)
			{
				if (result < 0)
				{
					// GetLastWin32Error yields errno here because the imports set SetLastError,
					// and strerror turns it into text.
					throw new IOException(port_ + ": " + Marshal.PtrToStringAnsi(libc.strerror(Marshal.GetLastWin32Error())));
				}
				return result;
			}

			/// <summary>
			/// Order matters: reconfigurePort turns a rate's position in this table into its
			/// termios speed code.
			/// </summary>
			private static readonly UInt32[] rates_ = { 0, 50, 75, 110, 134, 150, 200, 300, 600, 1200, 1800, 2400, 4800, 9600, 19200, 38400, 57600, 115200, 230400, 460800, 500000, 576000, 921600, 1000000, 1152000, 1500000, 2000000, 2500000, 3000000, 3500000, 4000000 };
			/// <summary>
			/// Indexed by parity_t: none, odd, even, mark, space; mark and space use CMSPAR stick
			/// parity, with PARODD selecting mark.
			/// </summary>
			private static readonly uint[] parities_ = { 0, libc.PARENB | libc.PARODD, libc.PARENB, libc.PARENB | libc.CMSPAR | libc.PARODD, libc.PARENB | libc.CMSPAR };

			private string port_;
			/// <summary>
			/// -1 until open succeeds.
			/// </summary>
			private int fd_ = -1;
			private bool is_open_;
			private Timeout timeout_;
			private UInt32 baudrate_;
			private bytesize_t bytesize_;
			private parity_t parity_;
			private stopbits_t stopbits_;
			private flowcontrol_t flowcontrol_;
			/// <summary>
			/// Separate lock objects let reading and writing be serialized independently.
			/// </summary>
			private readonly object read_mutex_ = new object();
			private readonly object write_mutex_ = new object();

			/*
			 *  @brief  The libc calls and Linux constants the port uses.
			 */
			private static class libc
			{
				public const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800, EINTR = 4, EAGAIN = 11, TCSANOW = 0, VTIME = 5, VMIN = 6;
				public const uint CSIZE = 0x30, CSTOPB = 0x40, CREAD = 0x80, PARENB = 0x100, PARODD = 0x200, CLOCAL = 0x800, CMSPAR = 0x40000000, CRTSCTS = 0x80000000, IXON = 0x400, IXOFF = 0x1000;
				public const uint FIONREAD = 0x541B, TIOCMGET = 0x5415, TIOCMBIS = 0x5416, TIOCMBIC = 0x5417, TIOCSBRK = 0x5427, TIOCCBRK = 0x5428, TIOCMIWAIT = 0x545C;
				public const int TIOCM_DTR = 0x2, TIOCM_RTS = 0x4, TIOCM_CTS = 0x20, TIOCM_CAR = 0x40, TIOCM_RNG = 0x80, TIOCM_DSR = 0x100;
				public const short POLLIN = 1, POLLOUT = 4;

				/// <summary>
				/// The layout must match the C library's struct termios, since pointers to it go
				/// straight to tcgetattr and tcsetattr.
				/// </summary>
				public struct termios
				{
					public uint c_iflag, c_oflag, c_cflag, c_lflag;
					public byte c_line;
					public fixed byte c_cc[32];
					public uint c_ispeed, c_ospeed;
				}

				/// <summary>
				/// The layout must match C's struct pollfd; revents is filled by poll but not read
				/// here.
				/// </summary>
				public struct pollfd
				{
					public int fd;
					public short events, revents;
				}

				[DllImport("libc", SetLastError = true)] public static extern int open(string path, int flags);
				[DllImport("libc", SetLastError = true)] public static extern int close(int fd);
				[DllImport("libc", SetLastError = true)] public static extern nint read(int fd, byte* buf, nuint count);
				[DllImport("libc", SetLastError = true)] public static extern nint write(int fd, byte* buf, nuint count);
				[DllImport("libc", SetLastError = true)] public static extern int poll(pollfd* fds, nuint nfds, int timeout);
				[DllImport("libc", SetLastError = true)] public static extern int ioctl(int fd, nuint request, int* arg);
				[DllImport("libc", SetLastError = true)] public static extern int tcgetattr(int fd, termios* t);
				[DllImport("libc", SetLastError = true)] public static extern int tcsetattr(int fd, int actions, termios* t);
				[DllImport("libc", SetLastError = true)] public static extern int cfsetispeed(termios* t, uint speed);
				[DllImport("libc", SetLastError = true)] public static extern int cfsetospeed(termios* t, uint speed);
				[DllImport("libc")] public static extern void cfmakeraw(termios* t);
				[DllImport("libc", SetLastError = true)] public static extern int tcsendbreak(int fd, int duration);
				/// <summary>
				/// Returns a pointer to a string owned by the C library; PtrToStringAnsi copies it
				/// and it is never freed.
				/// </summary>
				[DllImport("libc")] public static extern IntPtr strerror(int errnum);
			}
		}
	}
}
#pragma warning restore 1591
