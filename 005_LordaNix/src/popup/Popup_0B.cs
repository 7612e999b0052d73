/*
 * Drives a chunked two-way byte transfer for one popup, keyed by the mode byte at index 2 of each
 * incoming packet. Outgoing data is staged with SetStream and sent in PacketSize pieces: mode 3
 * emits the first piece and mode 0 each later one while the send flag is set, each as a hex reply
 * string read back through GetReply. An incoming transfer begins with mode 4, which records the
 * expected size, and mode 5 appends pieces to ReadStream until that size is reached. Progress is
 * kept in a struct for GetProgressInfo, and ListenerManager notifications report progress,
 * completion and status changes.
 */
using System.IO;
using System.Windows.Forms;
using CCDPDeviceRefDll;
using LordaNix.PC_CCDP.CCDPCommon;
using LordaNix.PC_CCDP.device;
using static PC_Update.tools.YTool;

namespace LordaNix.popup
{
    public class Popup_0B
    {
        /// <summary>
        /// Largest number of payload bytes per outgoing piece, 3072; a final piece carries whatever
        /// remains.
        /// </summary>
        public static readonly int PacketSize = 1024 * 3;

        private readonly MemoryStream _mReadStream;

        /// <summary>
        /// Expected size of the incoming transfer, set by mode 4 and compared with
        /// _mAlreadyReceived to detect completion.
        /// </summary>
        private int _mTotalReceive;
        private int _mAlreadyReceived;

        /// <summary>
        /// Snapshot of transfer progress, filled before POP0BNotify is sent so a listener can read
        /// it through GetProgressInfo; fileIndex and fileCount are always set to zero here.
        /// </summary>
        public struct ProgressInfo
        {
            public int current;//进度条当前值
            public int max;//节度条进度最大
            public Control parent;
            public string sTitle;//进度条标题
            public int fileIndex;//第几个文件
            public int fileCount;//文件数量
        }



        //write
        private readonly MemoryStream _mWriteStream;

        /// <summary>
        /// Size of the staged outgoing payload and the bytes already packed into replies; their
        /// difference sets the size of each piece in modes 0 and 3.
        /// </summary>
        private int _mTotalSend;
        private int _mAlreadSent;

        /// <summary>
        /// True while pieces remain after the one just sent; mode 0 only sends while it is set.
        /// </summary>
        private bool _mOnSendState;

        //公共设置
        private string _mReply;
        private ProgressInfo m_progressInfo;
        //控制：进度显示
        private int mPinTotal;
        /// <summary>
        /// Status bytes copied from a mode 6 packet; their count comes from mPinTotal, so
        /// SetPinTotal must run before such a packet arrives.
        /// </summary>
        private byte[] mvStatus;

        public Popup_0B()
        {
            _mReadStream = new MemoryStream();
            _mAlreadyReceived = 0;
            _mTotalReceive = 0;

            _mWriteStream = new MemoryStream();
            _mAlreadSent = 0;
            _mTotalSend = 0;

            _mOnSendState = false;

            _mReply = null;
        }

        public MemoryStream ReadStream { get { return _mReadStream; } }

        /// <summary>
        /// Replaces the outgoing payload with a full copy of stream and rewinds it, so the next
        /// mode 3 packet starts from byte 0. A null stream leaves the previous payload and counters
        /// unchanged.
        /// </summary>
        public void SetStream(MemoryStream stream)
        {
            if (stream == null)
            {
                return;
            }
            // Truncating first drops any bytes of an earlier, longer payload before the copy
            // writes the new ones.
            _mWriteStream.SetLength(0);
            StreamEngine.Copy(stream, _mWriteStream);
            _mWriteStream.Position = 0;
            _mTotalSend = (int)_mWriteStream.Length;
            _mAlreadSent = 0;
        }

        /// <summary>
        /// Handles one packet and leaves the answer in _mReply for GetReply; a mode outside 0 to 6
        /// leaves the reply unchanged.
        /// </summary>
        public void ReadHexContent(byte[] data, bool asIc, Control parent)
        {
            if (data == null)
            {
                return;
            }
            m_progressInfo.parent = parent;
            // The mode byte sits at index 2, and any mode-specific fields start right after it.
            var dataPosition = 2;
            var mode = YArray.AtItem(data, dataPosition);
            dataPosition += 1;

            // Mode 0 continues an outgoing transfer started by mode 3. Example with a 7000-byte
            // payload: mode 3 sends bytes 0-3071, the first mode 0 sees 3928 left and sends
            // 3072-6143, and the next mode 0 sees 856 left, sends them and ends the transfer.
            if (mode == 0)
            {
                if (_mOnSendState == true)
                {
                    // totalLeft is measured before this piece, so totalsend is the offset of the
                    // piece within the payload.
                    var totalLeft = _mTotalSend - _mAlreadSent;
                    var totalsend = _mAlreadSent;
                    var sendLength = totalLeft > PacketSize ? PacketSize : totalLeft;

                    _mAlreadSent += sendLength;

                    byte[] chunk = new byte[sendLength];
                    _mWriteStream.Read(chunk, 0, sendLength);

                    // The reply is the prefix 04, then the payload size, this piece's offset and
                    // its length, then the piece bytes, all as hex text.
                    _mReply = "04" + YHex.IntToHex(_mTotalSend) + YHex.IntToHex(totalsend) + YHex.IntToHex(sendLength)
                          + YHex.BytesToHex(chunk);
                    // A remainder that fits in one piece makes this the last: the send flag clears
                    // and POP0BNotify2 reports completion instead of progress.
                    if (totalLeft <= PacketSize)
                    {
                        //最后一包s
                        _mOnSendState = false;

                        unsafe
                        {
                            sbyte* svalue = (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi("");
                            ListenerManager.manager().NoticeNotify(NotifyCmd.POP0BNotify2, true, svalue);
                        }

                        return;
                    }
                    else
                    {

                        m_progressInfo.current = _mAlreadSent;
                        m_progressInfo.max = _mTotalSend;
                        m_progressInfo.parent = parent;
                        m_progressInfo.sTitle = YTextMap.Get(YStrings.Diagniosis.DiagWrite);
                        m_progressInfo.fileIndex = 0;
                        m_progressInfo.fileCount = 0;

                        unsafe
                        {
                            sbyte* svalue = (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi("");
                            ListenerManager.manager().NoticeNotify(NotifyCmd.POP0BNotify, true, svalue);
                        }

                        return;
                    }
                }
                else
                {
                    // With no transfer in progress, a mode 0 packet gets no reply.
                    _mReply = null;
                    return;
                }
            }
            else if (mode == 0x01)//开始发送
            {
                // Modes 1 and 2 are acknowledged with 00 and change no transfer state.
                _mReply = "00";

                return;

            }
            else if (mode == 0x02)//request transfer
            {
                _mReply = "00";
                return;

            }
            else if (mode == 0x03)// 回复transfer
            {
                // Mode 3 sends the first piece at offset 0 and reads from the write stream's
                // current position, which SetStream leaves at 0, so SetStream should run just
                // before this packet.
                var totalLeft = _mTotalSend;
                var totalsend = 0;
                var sendLength = totalLeft > PacketSize ? PacketSize : totalLeft;
                byte[] chunk = new byte[sendLength];
                _mWriteStream.Read(chunk, 0, sendLength);
                _mAlreadSent += sendLength;

                _mReply = "04" + YHex.IntToHex(totalLeft) + YHex.IntToHex(totalsend) + YHex.IntToHex(sendLength)
                      + YHex.BytesToHex(chunk, 0);
                // If the whole payload fit in this one piece, the send flag stays false, no
                // progress notice goes out, and later mode 0 packets get no reply.
                _mOnSendState = totalLeft > PacketSize;
                if (_mOnSendState == true)
                {
                    m_progressInfo.current = _mAlreadSent;
                    m_progressInfo.max = _mTotalSend;
                    m_progressInfo.parent = parent;
                    m_progressInfo.sTitle = YTextMap.Get(YStrings.Diagniosis.DiagDownloading);
                    m_progressInfo.fileIndex = 0;
                    m_progressInfo.fileCount = 0;

                    unsafe
                    {
                        sbyte* svalue = (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi("");
                        ListenerManager.manager().NoticeNotify(NotifyCmd.POP0BNotify, true, svalue);
                    }

                    return;
                }
            }
            else if (mode == 0x04)//收传开始
            {
                // Mode 4 reads a 4-byte total size after the mode byte and empties ReadStream, so
                // bytes from a previous incoming transfer are dropped.
                byte[] bufsize = YArray.AtItem(data, dataPosition, 4);
                _mTotalReceive = YParser.ByteToInt32(bufsize);

                _mReadStream.SetLength(0);
                _mAlreadyReceived = 0;
                _mReply = "00";

                return;

            }
            else if (mode == 0x05)//内容数据
            {
                //本次数据传输时的length-准备数据
                byte[] bufsize = YArray.AtItem(data, dataPosition, 4);
                dataPosition += 4;
                var totalLength = YParser.ByteToInt32(bufsize);

                //此次包传输开始位置索引
                byte[] bufindex = YArray.AtItem(data, dataPosition, 4);
                dataPosition += 4;
                var dataIndex = YParser.ByteToInt32(bufindex);

                //此次包的长度
                byte[] buflength = YArray.AtItem(data, dataPosition, 4);
                dataPosition += 4;
                var dataLength = YParser.ByteToInt32(buflength);

                //此次包的数据
                byte[] buff = YArray.AtItem(data, dataPosition, dataLength) ?? new byte[0];
                // Pieces are written in arrival order at the stream's current position.
                _mReadStream.Write(buff, 0, buff.Length);
                this._mAlreadyReceived += buff.Length;

                // Reaching or passing the size from mode 4 completes the transfer: POP0BNotify2
                // fires and the reply becomes UpdateStream instead of 00.
                if (this._mAlreadyReceived >= this._mTotalReceive)
                {
                    unsafe
                    {
                        sbyte* svalue = (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi("");
                        ListenerManager.manager().NoticeNotify(NotifyCmd.POP0BNotify2, true, svalue);
                    }

                    _mReply = "UpdateStream";
                    return;
                }
                else
                {

                    m_progressInfo.current = _mAlreadyReceived;
                    m_progressInfo.max = _mTotalReceive;
                    m_progressInfo.parent = parent;
                    m_progressInfo.sTitle = YTextMap.Get(YStrings.Diagniosis.DiagVerify);
                    m_progressInfo.fileIndex = 0;
                    m_progressInfo.fileCount = 0;

                    unsafe
                    {
                        sbyte* svalue = (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi("");
                        ListenerManager.manager().NoticeNotify(NotifyCmd.POP0BNotify, true, svalue);
                    }

                    _mReply = "00";

                    return;
                }
            }
            else if (mode == 0x06)//状态查询
            {
                // POP0BNotify3 goes out before the status bytes are read and POP0BNotify4 after
                // they are stored, so a listener of the second notice can read them through
                // GetvStatus.
                unsafe
                {
                    sbyte* svalue = (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi("");
                    ListenerManager.manager().NoticeNotify(NotifyCmd.POP0BNotify3, true, svalue);
                }
                var len = mPinTotal;
                mvStatus = YArray.AtItem(data, dataPosition, len);

                unsafe
                {
                    sbyte* svalue = (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi("");
                    ListenerManager.manager().NoticeNotify(NotifyCmd.POP0BNotify4, true, svalue);
                }
                return;
            }
        }

        /// <summary>
        /// Returns a copy of the struct, so changes made by the caller do not affect the stored
        /// progress.
        /// </summary>
        public ProgressInfo GetProgressInfo()
        {
            return this.m_progressInfo;
        }

        public void SetPinTotal(int pintotal)
        {
            mPinTotal = pintotal;
        }

        public byte[] GetvStatus()
        {
            return mvStatus;
        }

        /// <summary>
        /// Lets a caller overwrite or clear the pending reply.
        /// </summary>
        public void SetReply(string reply)
        {
            this._mReply = reply;
        }

        public string GetReply()
        {
            return _mReply;
        }
    }
}
