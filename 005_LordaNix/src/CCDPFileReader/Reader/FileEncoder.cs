/*
 * Guesses a file's text encoding from its bytes. A matching three-byte signature at the start
 * selects big-endian UTF-16, little-endian UTF-16 or UTF-8. Otherwise the whole content is scanned
 * and taken as UTF-8 when every byte fits UTF-8's lead and continuation pattern, falling back to
 * Encoding.Default. LineReader calls the path overload before opening each StreamReader, so each
 * file is read once here and again for its text.
 */
using System;
using System.Text;
using System.IO;
using System.Linq;

namespace LordaNix.CCDPFileReader.Reader {
    public class FileEncoder {
        /// <summary>
        /// 给定文件的路径，读取文件的二进制数据，判断文件的编码格式
        /// </summary>
        /// <param name="FILE_NAME">文件路径</param>
        /// <returns>文件的编码格式</returns>
        public static Encoding GetEncoding(string FILE_NAME) {
            // FileMode.Open throws when the path does not exist; of LineReader's overloads only
            // ReadLine(path, lineNum) checks for the file first.
            FileStream fs = new FileStream(FILE_NAME, FileMode.Open, FileAccess.Read);
            Encoding r = GetEncoding(fs);
            fs.Close();
            return r;
        }

        /// <summary>
        /// 通过给定的文件流，判断文件的编码类型
        /// </summary>
        /// <param name="fs">文件流</param>
        /// <returns>文件的编码类型</returns>
        public static System.Text.Encoding GetEncoding(Stream fs) {
            byte[] Unicode = new byte[] { 0xFF, 0xFE, 0x41 };
            byte[] UnicodeBIG = new byte[] { 0xFE, 0xFF, 0x00 };
            byte[] UTF8 = new byte[] { 0xEF, 0xBB, 0xBF }; //带BOM
            Encoding reVal = Encoding.Default;
            // Closing this reader at the end also closes the passed stream, so a caller cannot
            // reuse it afterwards.
            BinaryReader r = new BinaryReader(fs, System.Text.Encoding.Default);
            // Up to 4 bytes are read; a shorter file yields fewer, which the Length checks below
            // guard against.
            byte[] ss = r.ReadBytes(4);
            if (ss.Length >= 3 && ss[0] == 0xFE && ss[1] == 0xFF && ss[2] == 0x00) {
                reVal = Encoding.BigEndianUnicode;
            } else if (ss.Length >= 3 && ss[0] == 0xFF && ss[1] == 0xFE && ss[2] == 0x41) {
                reVal = Encoding.Unicode;
            } else if (ss.Length >= 3 && ss[0] == 0xEF && ss[1] == 0xBB && ss[2] == 0xBF) {
                reVal = Encoding.UTF8;
            } else {
                int i;
                // Files larger than int.MaxValue bytes leave i at 0, so only the first 4 bytes are
                // scanned.
                int.TryParse(fs.Length.ToString(), out i);
                // The scan covers the first 4 bytes too.
                ss = ss.Concat(r.ReadBytes(i)).ToArray();
                if (IsUTF8Bytes(ss)) {
                    reVal = Encoding.UTF8;
                }
            }
            r.Close();
            return reVal;
        }

        /// <summary>
        /// 判断是否是不带 BOM 的 UTF8 格式
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static bool IsUTF8Bytes(byte[] data) {
            // Counts how many bytes the current character still needs, including the byte in hand;
            // 1 means the next byte must start a new character.
            int charByteCounter = 1; //计算当前正分析的字符应还有的字节数
            byte curByte; //当前分析的字节.
            foreach (var t in data) {
                curByte = t;
                if (charByteCounter == 1) {
                    if (curByte >= 0x80) {
                        //判断当前字节最高位


                        while (((curByte <<= 1) & 0x80) != 0) {
                            charByteCounter++;
                        }
                        //标记位首位跳过计算
                        if (charByteCounter == 1 || charByteCounter > 6) {
                            return false;
                        }
                    }
                } else {
                    //若是UTF-8 此时第一位必须为1
                    if ((curByte & 0xC0) != 0x80) {
                        return false;
                    }
                    charByteCounter--;
                }
            }
            // A truncated final character is not UTF-8.
            if (charByteCounter > 1) {
                return false;
            }
            return true;
        }
    }
}
