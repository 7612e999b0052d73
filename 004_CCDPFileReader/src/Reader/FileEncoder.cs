using System;
using System.IO;
using System.Linq;
using System.Text;

namespace CCDPFileReader.Reader
{
    public class FileEncoder
    {
        /// <summary>
        /// 给定文件的路径，读取文件的二进制数据，判断文件的编码格式
        /// </summary>
        public static Encoding GetEncoding(string FILE_NAME)
        {
            using (FileStream fs = new FileStream(FILE_NAME, FileMode.Open, FileAccess.Read))
            using (BinaryReader r = new BinaryReader(fs, Encoding.Default))
            {
                // The first four bytes hold any byte order mark. A shorter file yields fewer
                // bytes, hence the Length checks.
                byte[] ss = r.ReadBytes(4);
                // FE FF opens a big-endian UTF-16 byte order mark. The third byte must match as
                // well.
                if (ss.Length >= 3 && ss[0] == 0xFE && ss[1] == 0xFF && ss[2] == 0x00)
                {
                    return Encoding.BigEndianUnicode;
                }
                if (ss.Length >= 3 && ss[0] == 0xFF && ss[1] == 0xFE && ss[2] == 0x41)
                {
                    return Encoding.Unicode;
                }
                if (ss.Length >= 3 && ss[0] == 0xEF && ss[1] == 0xBB && ss[2] == 0xBF)
                {
                    return Encoding.UTF8;
                }
                int i;
                // If the length exceeds int.MaxValue the parse fails and i stays 0, so only the
                // first four bytes are tested.
                int.TryParse(fs.Length.ToString(), out i);
                // ReadBytes stops at end of file, so this reads the rest. An empty file passes the
                // UTF-8 test and gives UTF8. Anything else falls back to Encoding.Default.
                return IsUTF8Bytes(ss.Concat(r.ReadBytes(i)).ToArray()) ? Encoding.UTF8 : Encoding.Default;
            }
        }

        /// <summary>
        /// 判断是否是不带 BOM 的 UTF8 格式
        /// </summary>
        private static bool IsUTF8Bytes(byte[] data)
        {
            int charByteCounter = 1; //计算当前正分析的字符应还有的字节数
            foreach (byte t in data)
            {
                byte curByte = t;
                if (charByteCounter == 1)
                {
                    if (curByte >= 0x80)
                    {
                        // Counts the leading 1 bits of a lead byte. For example, 0xE4 (1110 0100)
                        // gives 3, the byte length of the character.
                        while (((curByte <<= 1) & 0x80) != 0)
                        {
                            charByteCounter++;
                        }
                        // A count of 1 is a lone continuation byte (10xxxxxx), which cannot start
                        // a character.
                        if (charByteCounter == 1 || charByteCounter > 6)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    //若是UTF-8 此时第一位必须为1
                    if ((curByte & 0xC0) != 0x80)
                    {
                        return false;
                    }
                    charByteCounter--;
                }
            }
            // The data ends in the middle of a multi-byte character.
            if (charByteCounter > 1)
            {
                return false;
            }
            return true;
        }
    }
}
