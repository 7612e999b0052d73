/*
 * Static helpers that read, overwrite, delete, copy and insert bytes at given positions in a
 * seekable Stream. Read and Replace restore the stream's position afterwards, and Copy restores
 * the source's position. Delete and Insert move bytes in 4096-byte blocks and do not restore the
 * position.
 */
using System.IO;

namespace LordaNix.popup
{
    public static class StreamEngine
    {
        /// <summary>
        /// 在当前位置开始读取指定长度的字节
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="position"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static byte[] Read(Stream stream, int position, int length)
        {
            // A position at or past the end is rejected even for a zero length; null means the
            // range is invalid.
            if (stream == null || position < 0 || position >= stream.Length || length < 0 || length + position > stream.Length)
            {
                return null;
            }
            byte[] vBuffer = new byte[length];
            long vPosition = stream.Position;
            stream.Position = position;
            stream.Read(vBuffer, 0, length);
            stream.Position = vPosition;
            return vBuffer;
        }

        /// <summary>
        /// Overwrites bytes starting at position. Only the start is checked against the length, so
        /// a write that runs past the end extends the stream where the stream allows it; an empty
        /// buffer is always rejected because bufferOffset must be below its length.
        /// </summary>
        public static bool Replace(Stream stream, int position, byte[] buffer, int bufferOffset, int bufferFillLength)
        {
            if (stream == null || position < 0 || position >= stream.Length || buffer == null 
                || bufferOffset < 0 || bufferOffset >= buffer.Length || bufferFillLength < 0
                || bufferFillLength + bufferOffset > buffer.Length )
            {
                return false;
            }
            long vPosition = stream.Position;
            stream.Position = position;
            stream.Write(buffer, bufferOffset, bufferFillLength);
            stream.Position = vPosition;
            return true;
        }

        public static bool Delete(Stream stream, int position, int length)
        {
            if (stream == null || position < 0 || length <= 0)
            {
                return false;
            }
            // A range that reaches or passes the end is removed by truncating at position.
            if (position + length >= stream.Length)
            {
                stream.SetLength(position);
            }
            else
            {
                // Otherwise the tail after the range is copied left block by block, stopping after
                // the first short read, and the stream is then shortened by length. Example:
                // length 10000, delete 50 at 100: blocks from 150, 4246 and 8342 land at 100, 4196
                // and 8292, the last read returns 1658 bytes, and the length becomes 9950.
                byte[] buffer = new byte[4096];
                int fromPosition = position;
                int vReadLen = 0;
                do 
	            {
                    stream.Position = fromPosition + length;
                    vReadLen = stream.Read(buffer, 0, buffer.Length);
                    stream.Position = fromPosition;
                    stream.Write(buffer, 0, vReadLen);
                    fromPosition += vReadLen;
	            } while (vReadLen >= buffer.Length);
                stream.SetLength(stream.Length - length);
            }
            
            return true;
        }

        /// <summary>
        /// 整流复制，耗时较长
        /// </summary>
        /// <param name="streamFrom"></param>
        /// <param name="streamTo"></param>
        /// <returns></returns>
        public static bool Copy(Stream streamFrom, Stream streamTo)
        {
            // Copies all of streamFrom from its start, whatever its current position, writing at
            // streamTo's current position, then puts streamFrom's position back; streamTo is left
            // at the end of what was written.
            if (streamFrom == null || streamTo == null)
            {
                return false;
            }
            byte[] buffer = new byte[4096];
            int vReadLength = 0;
            long vPosition = streamFrom.Position;
            streamFrom.Position = 0;
            while ((vReadLength = streamFrom.Read(buffer, 0, buffer.Length)) > 0 )
            {
                streamTo.Write(buffer, 0, vReadLength);
            }
            streamFrom.Position = vPosition;
            return true;
        }


        /// <summary>
        /// 200M插入耗时 13-18秒
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="position"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool Insert(Stream stream, int position, byte[] data)
        {
            // A position equal to the length appends; empty data is rejected.
            if (stream == null || data.Length == 0 || position < 0 || position > stream.Length)
            {
                return false;
            }
            // The stream grows first, then the tail moves right in blocks starting from the end,
            // so no byte is overwritten before it is read. Example: length 10000, 10 bytes at
            // 2000: bytes 5904-9999 move to 5914, then 2000-5903 move to 2010 as a short block
            // that ends the loop, and the data is written at 2000.
            int lastLength = (int)stream.Length;
            byte[] buffer = new byte[4096];
            stream.SetLength(lastLength + data.Length);
            int len;
            do
            {
                len = position <= lastLength - buffer.Length ? buffer.Length : lastLength - position;
                stream.Position = lastLength - len;
                stream.Read(buffer, 0, len);
                stream.Position = lastLength - len + data.Length;
                stream.Write(buffer, 0, len);
                lastLength -= len;
            } while (len >= buffer.Length);
            stream.Position = position;
            stream.Write(data, 0, data.Length);
            return true;
        }


    }
}
