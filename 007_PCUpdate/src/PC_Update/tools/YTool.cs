/*
 * Static helper classes grouped under YTool for strings, hex, arrays, parsing, dictionaries,
 * lists, hashing, files, images and Windows UI. Most helpers check their input and return a
 * default, such as an empty string, -1, 0, null or the caller's dft, instead of throwing. YMap and
 * YList read values as strings and pass them through YParser, so a missing, empty or unparsable
 * entry ends up as the caller's default.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using PC_Update.res;

namespace PC_Update.tools {
	public class YTool {
		public class YString {
			/// <summary>
			/// Null or empty on either side counts as unequal, even when both sides are empty.
			/// </summary>
			public static bool Compare(string a, string b, bool ignore = true) {
				if (string.IsNullOrEmpty(a) || string.IsNullOrEmpty(b))
					return false;

				return string.Equals(a, b,
					ignore ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture);
			}

			public static int IndexOf(string str, string sub, bool ignore = true) {
				if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(sub))
					return -1;

				return ignore ? str.IndexOf(sub, StringComparison.CurrentCultureIgnoreCase) : str.IndexOf(sub);
			}

			public static int LastIndexOf(string str, string sub, bool ignore = true) {
				if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(sub))
					return -1;

				return ignore ? str.LastIndexOf(sub, StringComparison.CurrentCultureIgnoreCase) : str.LastIndexOf(sub);
			}

			public static bool Contain(string str, string sub, bool ignore = true) {
				return IndexOf(str, sub, ignore) != -1;
			}

			public static bool StartWith(string str, string sub, bool ignore = true) {
				if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(sub))
					return false;

				return ignore ? str.StartsWith(sub, StringComparison.CurrentCultureIgnoreCase) : str.StartsWith(sub);
			}

			public static bool EndWith(string str, string sub, bool ignore = true) {
				if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(sub))
					return false;

				return ignore ? str.EndsWith(sub, StringComparison.CurrentCultureIgnoreCase) : str.EndsWith(sub);
			}

			/// <summary>
			/// An out-of-range pos returns str unchanged; a length of -1 takes the rest, e.g.
			/// ("abc.txt", 4) gives "txt", and any other length goes to string.Substring as given.
			/// </summary>
			public static string Substring(string str, int pos = 0, int length = -1) {
				if (string.IsNullOrEmpty(str))
					return str;

				if (pos < 0 || pos >= str.Length)
					return str;

				if (length == -1) {
					length = str.Length - pos;
				}

				return str.Substring(pos, length);
			}

			public static string FromBase64(string base64) {
				try {
					// Backslashes are stripped before decoding; invalid Base64 yields an empty
					// string rather than an exception.
					var bytes = Convert.FromBase64String(base64.Replace("\\", ""));
					return Encoding.UTF8.GetString(bytes);
				} catch (Exception e) {
				}

				return "";
			}

			public static string ToBase64(string s) {
				try {
					// A null argument makes GetBytes throw, which is caught and gives "".
					return Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
				} catch (Exception e) {
				}

				return "";
			}
		}

		public class YHex {
			public static string SubHex(string hex, int pos, int size) {
				if (string.IsNullOrEmpty(hex))
					return "";

				// A range that does not fit inside hex gives an empty string, not a partial
				// result.
				if (pos < 0 || size < 0 || pos + size > hex.Length)
					return "";

				return hex.Substring(pos, size);
			}

			public static byte[] HexToBytes(string hex) {
				if (string.IsNullOrEmpty(hex))
					return new byte[] { };

				// Spaces are removed, and an odd length gets a trailing space so the last digit
				// forms a byte on its own after Trim, e.g. "ABC" gives 0xAB, 0x0C; a non-hex
				// character throws FormatException.
				hex = hex.Replace(" ", "");
				if (hex.Length % 2 != 0) {
					hex += " ";
				}

				byte[] returnBytes = new byte[hex.Length / 2];
				for (int i = 0; i < returnBytes.Length; i++)
					returnBytes[i] = Convert.ToByte(hex.Substring(i * 2, 2).Trim(), 16);

				return returnBytes;
			}

			public static string BytesToHex(byte[] bytes, int offset = 0, int size = -1) {
				if (bytes == null || bytes.Length < offset)
					return "";

				// Each byte becomes two uppercase digits, e.g. {0x0A, 0xFF} gives "0AFF"; size -1
				// with offset 0 covers the whole array.
				int count = size == -1 ? bytes.Length : size;
				var sb = new StringBuilder();
				for (int i = offset; i < (count + offset); i++)
					sb.Append(Convert.ToString(bytes[i], 16).PadLeft(2, '0').ToUpper());

				return sb.ToString();
			}

			public static string ByteToHex(byte bt) {
				return Convert.ToString(bt, 16).PadLeft(2, '0').ToUpper();
			}

			public static string IntToHex(int val) {
				// Eight uppercase digits in two's complement: 255 gives "000000FF" and -1 gives
				// "FFFFFFFF".
				return val.ToString("X8");
			}
		}

		public class YArray {
			/// <summary>
			/// A null array or out-of-range pos returns dft, which defaults to default(T).
			/// </summary>
			public static T AtItemO<T>(T[] items, int pos, T dft = default) {
				if (items == null || pos < 0 || pos >= items.Length)
					return dft;

				return items[pos];
			}

			public static string AtItem(string[] items, int pos, string dft = "") {
				if (items == null || pos < 0 || pos >= items.Length)
					return dft;

				return items[pos];
			}

			public static byte AtItem(byte[] bytes, int pos) {
				if (bytes == null || pos < 0 || pos >= bytes.Length)
					return 0;

				return bytes[pos];
			}


			/// <summary>
			/// Returns a copy of size bytes starting at pos, or null when size is not positive or
			/// the range runs past the end.
			/// </summary>
			public static byte[] AtItem(byte[] bytes, int pos, int size) {
				if (bytes == null || pos < 0 || size <= 0 || (size + pos) > bytes.Length)
					return null;

				var b = new byte[size];
				for (int i = 0; i < size; i++) {
					b[i] = bytes[pos + i];
				}


				return b;
			}

			public static int InItem(byte[] bytes, byte v) {
				if (bytes == null)
					return -1;

				for (int i = 0; i < bytes.Length; ++i) {
					if (bytes[i] == v)
						return i;
				}

				return -1;
			}
		}

		public class YParser {
			/// <summary>
			/// Each ParseTo method returns dft for null or when Convert throws; strings are parsed
			/// with the current culture, so "1.5" fails ParseToInt and gives dft.
			/// </summary>
			public static bool ParseToBoolean(object obj, bool dft = false) {
				if (obj == null)
					return dft;

				try {
					return Convert.ToBoolean(obj);
				} catch (Exception e) {
				}

				return dft;
			}

			public static short ParseToShort(object obj, short dft = 0) {
				if (obj == null)
					return dft;

				try {
					return Convert.ToInt16(obj);
				} catch (Exception e) {
				}

				return dft;
			}

			public static int ParseToInt(object obj, int dft = 0) {
				if (obj == null)
					return dft;

				try {
					return Convert.ToInt32(obj);
				} catch (Exception e) {
				}

				return dft;
			}

			public static long ParseToLong(object obj, long dft = 0) {
				if (obj == null)
					return dft;

				try {
					return Convert.ToInt64(obj);
				} catch (Exception e) {
				}

				return dft;
			}

			public static float ParseToFloat(object obj, float dft = 0.0f) {
				if (obj == null)
					return dft;

				try {
					return Convert.ToSingle(obj);
				} catch (Exception e) {
				}

				return dft;
			}

			public static double ParseToDouble(object obj, double dft = 0.0) {
				if (obj == null)
					return dft;

				try {
					return Convert.ToDouble(obj);
				} catch (Exception e) {
				}

				return dft;
			}

			public static String ParseToString(bool val) {
				return Convert.ToString(val);
			}

			public static String ParseToString(short val) {
				return Convert.ToString(val);
			}

			public static String ParseToString(int val) {
				return Convert.ToString(val);
			}

			public static String ParseToString(float val, int decimalplaces = 1) {
				// A new NumberFormatInfo uses "," for groups and "." for decimals whatever the
				// machine culture, so 1234.56f with one place gives "1,234.6".
				var nfi = new System.Globalization.NumberFormatInfo();
				nfi.NumberDecimalDigits = decimalplaces;
				return val.ToString("N", nfi);
			}

			public static String ParseToString(double val, int decimalplaces = 2) {
				var nfi = new System.Globalization.NumberFormatInfo();
				nfi.NumberDecimalDigits = decimalplaces;
				return val.ToString("N", nfi);
			}

			public static int ByteToInt32(byte[] bytes) {
				if (bytes == null || bytes.Length < 4)
					return 0;

				// Reads the first four bytes big-endian, e.g. {0x00, 0x00, 0x01, 0x02} gives 258;
				// fewer than four bytes gives 0.
				int n = bytes[0] << 24;
				int m = bytes[1] << 16;
				int k = bytes[2] << 8;
				byte j = bytes[3];

				return n | m | k | j;
			}

			public static short ByteToInt16(byte[] bytes) {
				int i = bytes[0] << 8;
				byte j = bytes[1];
				return (short)(i | j);
			}

			public static byte[] Int32ToByte(int val) {
				// BitConverter uses the machine's byte order, which on little-endian machines is
				// the reverse of the order ByteToInt32 reads.
				return BitConverter.GetBytes(val);
			}

			public static byte[] Int16ToByte(short val) {
				return BitConverter.GetBytes(val);
			}
		}

		public class YMap {
			public static bool Contain<T, TR>(Dictionary<T, TR> map, T key) {
				if (map == null || key == null)
					return false;

				return map.ContainsKey(key);
			}

			public static TR GetValue<T, TR>(Dictionary<T, TR> map, T key, TR dft = default) {
				if (!Contain(map, key))
					return dft;

				return map[key];
			}

			public static string GetString<T, TR>(Dictionary<T, TR> map, T key, string dft = "") {
				// dft is applied only here: a missing key, a null value or empty text each give
				// dft.
				var value = GetValue(map, key);
				if (value == null)
					return dft;

				var str = Convert.ToString(value);
				return string.IsNullOrEmpty(str) ? dft : str;
			}

			public static bool GetBoolean<T, TR>(Dictionary<T, TR> map, T key, bool dft = false) {
				return YParser.ParseToBoolean(GetString(map, key), dft);
			}

			public static int GetInt<T, TR>(Dictionary<T, TR> map, T key, int dft = 0) {
				// GetString is called without dft, so a missing key gives "" and the parse falls
				// back to dft; e.g. "8090" gives 8090 and "80a" gives dft.
				return YParser.ParseToInt(GetString(map, key), dft);
			}

			public static short GetShort<T, TR>(Dictionary<T, TR> map, T key, short dft = 0) {
				return YParser.ParseToShort(GetString(map, key), dft);
			}

			public static float GetFloat<T, TR>(Dictionary<T, TR> map, T key, float dft = 0.0f) {
				return YParser.ParseToFloat(GetString(map, key), dft);
			}

			public static double GetDouble<T, TR>(Dictionary<T, TR> map, T key, double dft = 0.0) {
				return YParser.ParseToDouble(GetString(map, key), dft);
			}

			public static void SetValue<T, TR>(Dictionary<T, TR> map, T key, TR value) {
				if (map == null || key == null)
					return;

				// Overwrites an existing key or adds a new one; a null map or key is ignored.
				if (Contain(map, key)) {
					map[key] = value;
				} else {
					map.Add(key, value);
				}
			}
		}

		public class YList {
			public static bool Contain<T>(List<T> list, T key) {
				if (list == null || key == null)
					return false;

				return list.Contains(key);
			}

			public static T GetValue<T>(List<T> list, int pos, T dft = default) {
				if (list == null || pos < 0 || pos >= list.Count)
					return dft;

				return list[pos];
			}

			public static string GetString<T>(List<T> list, int pos, string dft = "") {
				var value = GetValue(list, pos);
				if (value == null)
					return dft;

				var str = Convert.ToString(value);
				return string.IsNullOrEmpty(str) ? dft : str;
			}

			public static bool GetBoolean<T>(List<T> list, int pos, bool dft = false) {
				return YParser.ParseToBoolean(GetString(list, pos), dft);
			}

			public static int GetInt<T>(List<T> list, int pos, int dft = 0) {
				return YParser.ParseToInt(GetString(list, pos), dft);
			}

			public static short GetShort<T>(List<T> list, int pos, short dft = 0) {
				return YParser.ParseToShort(GetString(list, pos), dft);
			}

			public static float GetFloat<T>(List<T> list, int pos, float dft = 0.0f) {
				return YParser.ParseToFloat(GetString(list, pos), dft);
			}

			public static double GetDouble<T>(List<T> list, int pos, double dft = 0.0) {
				return YParser.ParseToDouble(GetString(list, pos), dft);
			}

			public static void SetValue<T>(List<T> list, int pos, T value) {
				// Out-of-range positions are ignored rather than growing the list.
				if (list == null || pos < 0 || pos >= list.Count)
					return;

				list[pos] = value;
			}

			public static void AddValue<T>(List<T> list, T val) {
				if (list == null || val == null)
					return;

				list.Add(val);
			}
		}

		public class YComparor {
			public static int BytesCompare(byte[] b1, byte[] b2, int offset1 = 0, int offset2 = 0, int length = -1) {
				// A null array ranks after a non-null one (null b1 gives 1), and a negative offset
				// ranks the same way.
				if (b1 == null && b2 == null)
					return 0;

				if (b1 == null)
					return 1;

				if (b2 == null)
					return -1;

				if (offset1 < 0 && offset2 < 0)
					return 0;

				if (offset1 < 0)
					return 1;

				if (offset2 < 0)
					return -1;

				if (length <= 0)
					return 0;

				// When the lengths left after the offsets differ, their difference is returned
				// before any byte is read; otherwise the first differing byte decides, e.g.
				// {1,2,3} against {1,5,3} with length 3 gives -3.
				if ((b1.Length - offset1) != (b2.Length - offset2))
					return (b1.Length - offset1) - (b2.Length - offset2);

				for (int i = 0; i < length; ++i) {
					if (b1[offset1 + i] != b2[offset2 + i])
						return b1[offset1 + i] - b2[offset2 + i];
				}

				return 0;
			}

			public static bool CompareValue(string val1, string val2, bool ignoreCase = true) {
				if (string.IsNullOrEmpty(val1) && string.IsNullOrEmpty(val2))
					return true;

				if (string.IsNullOrEmpty(val1) && !string.IsNullOrEmpty(val1))
					return false;

				if (!string.IsNullOrEmpty(val1) && string.IsNullOrEmpty(val2))
					return false;

				return val1?.Equals(val2, ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture) ?? false;
			}
		}

		public class YEncryptor {
			/// <summary>
			/// A single MD5 instance is shared by both hash methods.
			/// </summary>
			private static readonly MD5 MMd5Cryptor = new MD5CryptoServiceProvider();

			public static string FileMd5(string filepath) {
				// An empty or missing path gives the hex of 16 zero bytes, 32 "0" characters,
				// instead of throwing.
				if (string.IsNullOrEmpty(filepath))
					return YHex.BytesToHex(new byte[16], 0, -1);

				if (!File.Exists(filepath))
					return YHex.BytesToHex(new byte[16], 0, -1);

				byte[] bytes;
				// The whole file is read into memory before hashing; the result is 32 uppercase
				// hex digits with BitConverter's dashes removed.
				using (var fs = new FileStream(filepath, FileMode.Open, FileAccess.Read)) {
					bytes = new byte[fs.Length];
					fs.Read(bytes, 0, (int)fs.Length);
					fs.Close();
				}

				return BitConverter.ToString(MMd5Cryptor.ComputeHash(bytes)).Replace("-", "");
			}

			public static string StringHash(string value) {
				// Empty input hashes "MENU" instead; text is encoded with the system default
				// encoding, so non-ASCII input can hash differently on another machine.
				if (string.IsNullOrEmpty(value))
					value = "MENU";

				return BitConverter.ToString(MMd5Cryptor.ComputeHash(
					Encoding.Default.GetBytes(value))
				).Replace("-", "");
			}
		}

		public class YMedia {
			public static bool IsImage(string name) {
				if (string.IsNullOrEmpty(name))
					return false;

				// Matches an extension anywhere after the first character, not only at the end:
				// "a.png.txt" gives true, while ".png" gives false because its index is 0.
				if (name.IndexOf(".jpg", StringComparison.CurrentCultureIgnoreCase) > 0 ||
				    name.IndexOf(".png", StringComparison.CurrentCultureIgnoreCase) > 0 ||
				    name.IndexOf(".gif", StringComparison.CurrentCultureIgnoreCase) > 0 ||
				    name.IndexOf(".jpeg", StringComparison.CurrentCultureIgnoreCase) > 0 ||
				    name.IndexOf(".bmp", StringComparison.CurrentCultureIgnoreCase) > 0)
					return true;

				return false;
			}
		}

		public class YDelay {
			public static bool DelaySecond(int delaySecond) {
				DateTime old = DateTime.Now;
				int count;
				// Busy-waits while pumping Windows messages so the UI keeps responding; only whole
				// seconds are counted, so 0 or less returns after one pass, and the result is
				// always true.
				do {
					count = (int)(DateTime.Now - old).TotalSeconds;
					Application.DoEvents();
				} while (count < delaySecond);

				return true;
			}
		}

		public class YScroll {
			public static void Scroll(Panel control, MouseEventArgs e, int step = 5) {
				if (control.VerticalScroll.Visible == false)
					return;

				var y = 0;
				// Moves by step in the wheel's direction, clamped to the scroll range, e.g. value
				// 3 with step 5 scrolling up gives -2, which is clamped to a Minimum of 0.
				if (e.Delta > 0) {
					//Up
					y = control.VerticalScroll.Value - step;
				} else if (e.Delta < 0) {
					//Down
					y = control.VerticalScroll.Value + step;
				}

				if (y < control.VerticalScroll.Minimum)
					y = control.VerticalScroll.Minimum;

				if (y > control.VerticalScroll.Maximum)
					y = control.VerticalScroll.Maximum;

				control.VerticalScroll.Value = y;
			}
		}

		public class YCommand {
			public static void OpenFolder(string folder, bool selectThisFile = false) {
				if (selectThisFile) {
					// /select opens the parent folder with the item highlighted, while the other
					// form opens the folder itself; the path is quoted so spaces survive.
					Process.Start("explorer.exe", "/select,\"" + folder + "\"");
				} else {
					Process.Start("explorer.exe", "\"" + folder + "\"");
				}
			}
		}

		public class YFile {
			public static string FileName(string path, bool exclue = false) {
				if (string.IsNullOrEmpty(path))
					return "";

				if (!File.Exists(path))
					return "";

				var fileInfo = new FileInfo(path);
				// With exclue set, the text before the last dot is returned, e.g. "a.b.txt" gives
				// "a.b"; a name without a dot comes back whole, since a length of -1 means the
				// rest.
				return exclue ? YString.Substring(fileInfo.Name, 0, YString.LastIndexOf(fileInfo.Name, ".")) : fileInfo.Name;
			}

			public static bool Delete(string path) {
				try {
					if (File.Exists(path))
						File.Delete(path);
				} catch (Exception) {
				}

				// True whenever the file is absent afterwards, including when it never existed;
				// delete errors are swallowed and show up as false.
				return !File.Exists(path);
			}

			public static string FileVersion(string path) {
				if (!File.Exists(path))
					return "";

				// Empty when the file is missing or carries no version resource.
				return FileVersionInfo.GetVersionInfo(path).FileVersion ?? "";
			}
		}

		public class YImage {
			public static Image FromFile(string path) {
				if (!File.Exists(path))
					return null;

				// Image.FromFile keeps the file open until the image is disposed.
				return Image.FromFile(path);
			}

			// reads the whole file first, so the file stays free for the next download
			public static Image FromResource(string path) {
				if (!File.Exists(path))
					return null;

				return Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
			}

			// saves src as a JPEG of the given quality, width and height divided by scale
			public static void Compress(string src, int quality, int scale, string dst) {
				using (var image = Image.FromFile(src))
				using (var bitmap = new Bitmap(image, Math.Max(1, image.Width / scale), Math.Max(1, image.Height / scale))) {
					var codec = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
					var parameters = new EncoderParameters(1);
					parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
					bitmap.Save(dst, codec, parameters);
				}
			}
		}

		public class OSystem {
			public static bool IsWin7() {
				var os = Environment.OSVersion;
				// Windows 7 reports NT version 6.1.
				return os.Platform == PlatformID.Win32NT && os.Version.Major == 6 && os.Version.Minor == 1;
			}
		}
	}
}
