/*
 * Drives a chunked file transfer to a device in answer to its request frames. A header request
 * (subtypes 0x02, 0x03, 0x06, 0x0A, 0x0B) names a file. The code takes that file from a user
 * choice (0x02, 0x0A) or from a local cache, downloading it when absent, then opens it and builds
 * a "02" header reply. Each later 0x00 request sends the next 3072-byte chunk as a "01" reply
 * until the file is exhausted, then replies "00" and closes the stream. _mState, _mFileStream and
 * _mAlreadSent carry the transfer between calls, so a 0x00 request with no header accepted first
 * just gets "00". After each call the caller reads GetReply and IsLastDataFrame, and GUI listeners
 * are signalled through ListenerManager and read progress and dialog data through the getters.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.IO;
using static PC_Update.tools.YTool;
using CCDPDeviceRefDll;
using LordaNix.PC_CCDP.common;
using LordaNix.PC_CCDP.net.http;
using LordaNix.PC_CCDP.device;

namespace LordaNix.popup
{
    public class Popup_05Download
    {
        /// <summary>
        /// Snapshot of transfer progress for the GUI: current is the number of bytes sent so far
        /// and max is the file size. GetProgressInfo hands out a copy because this is a struct.
        /// </summary>
        public struct ProgressInfo
        {
            public int current;
            public int max;
            public Control parent;
            public string sTitle; // title
            public int fileIndex; // current file index
            public int fileCount; // files count
        }

        /// <summary>
        /// Defaults for the file chooser used when the device asks for a user-chosen file. It is
        /// filled from an OpenFileDialog built in ReadHexContent, which is never shown in this
        /// class.
        /// </summary>
        public struct FileDialogInfo
        {
            public string InitialDirectory; // init dir
            public string FileName; // filename
            public string Filter; // filter
            public Control parent; // the form
        }

        /// <summary>
        /// Largest chunk sent per 0x00 request; a read shorter than this is treated as the file's
        /// final chunk.
        /// </summary>
        public static readonly int PacketSize = 3072;
        /// <summary>
        /// Values kept in _mState: StateSendHead right after a header reply, StateSendData while
        /// full chunks are going out, and StateNone once nothing is left, so the next 0x00 request
        /// ends the transfer.
        /// </summary>
        public static readonly int StateNone = 0;
        public static readonly int StateSendData = 1;
        public static readonly int StateSendHead = 2;
        private readonly string _mTitle;
        private readonly string _mRelativePath; // relative path
        private string _mFileName; // filename
        private int _mFileSize; // filesize
        private string _mMd5; // md5
        private string _mEncrypt; // encrypt
        private string _mFileType; // file type
        private int _mState; // file transfer state
        private FileStream _mFileStream; // the source file
        /// <summary>
        /// Byte offset of the next chunk to send; reset to 0 by every header request.
        /// </summary>
        private int _mAlreadSent; // already sent how much data
        private int _mFileIndex;
        private int _mFileCount;
        /// <summary>
        /// Hex reply for the last request. Its first two characters give the kind: 02 header, 01
        /// data chunk, 00 end, FE choice cancelled and FF download failed. It is empty when the
        /// chosen file does not exist.
        /// </summary>
        private string _mReply;
        private ProgressInfo m_progressInfo;
        private string mShowInfo; // dialog message
        /// <summary>
        /// Dialog result and chosen path, set from outside through SetDiagSel and SetDiagFile and
        /// read right after the POP05Notify6 notification.
        /// </summary>
        private int m_diagSel; // dialog sel
        private string m_diagFile; // selected filename
        private string m_eMsg;
        private FileDialogInfo m_DialogInfo;

        /// <summary>
        /// Starts as file 1 of 1 with no open stream; relativePath is the fallback directory for
        /// headers that carry none.
        /// </summary>
        public Popup_05Download(string title, string relativePath)
        {
            _mTitle = title;
            _mRelativePath = relativePath;
            _mFileStream = null;
            _mFileIndex = 1;
            _mFileCount = 1;
            _mReply = null;
        }

        /// <summary>
        /// Handles one request frame whose subtype is the byte at offset 2, and sets _mReply and,
        /// on most paths, IsLastDataFrame. Subtype 0x00 sends data, and the listed header subtypes
        /// start a new file. Any other subtype leaves the reply from the previous call in place.
        /// </summary>
        public void ReadHexContent(Byte[] data, Control parent)
        {
            if (data == null)
            {
                return;
            }
            int r = 2;

            Byte subType = YArray.AtItem(data, r);
            r++;

            if (subType == 0x00)
            {
                // Data is still due. Example with a 7000-byte file: three requests send 3072, 3072
                // and 856 bytes at offsets 0, 3072 and 6144. The short third read sets StateNone,
                // so the fourth request takes the end branch.
                if (_mState == StateSendHead || _mState == StateSendData)
                {
                    // Offset of this chunk, captured before _mAlreadSent advances, because the
                    // reply reports where the chunk starts.
                    int beforeSent = _mAlreadSent;
                    Byte[] src = new Byte[PacketSize];

                    int readLength = _mFileStream.Read(src, 0, PacketSize);
                    // A full chunk, which more may follow unless the count has reached the file
                    // size. For a file of exactly 6144 bytes the second full chunk sets StateNone
                    // here, so no empty chunk is ever sent.
                    if (readLength >= PacketSize)
                    {
                        _mState = StateSendData;


                        _mAlreadSent += readLength;
                        // The progress snapshot is filled before the notification, so a listener
                        // that calls GetProgressInfo sees the new values.
                        m_progressInfo.current = _mAlreadSent;
                        m_progressInfo.max = _mFileSize;
                        m_progressInfo.parent = parent;
                        m_progressInfo.sTitle = _mTitle;
                        m_progressInfo.fileIndex = _mFileIndex;
                        m_progressInfo.fileCount = _mFileCount;
                        // progress
                        unsafe
                        {
                            sbyte* pGuiNotify = (sbyte*)Marshal.StringToHGlobalAnsi("").ToPointer();
                            ListenerManager.manager().NoticeNotify(NotifyCmd.POP05Notify, true, pGuiNotify);

                        }
                        IsLastDataFrame = false;
                        if (_mAlreadSent >= _mFileSize)
                        {
                            _mState = StateNone;
                        }
                    }
                    else
                    {
                        // A short read means this is the file's last chunk.
                        _mState = StateNone;

                        _mAlreadSent += readLength;
                        m_progressInfo.current = _mAlreadSent;
                        m_progressInfo.max = _mFileSize;
                        m_progressInfo.parent = parent;
                        m_progressInfo.sTitle = _mTitle;
                        m_progressInfo.fileIndex = _mFileIndex;
                        m_progressInfo.fileCount = _mFileCount;

                        unsafe
                        {
                            sbyte* pGuiNotify = (sbyte*)Marshal.StringToHGlobalAnsi("").ToPointer();
                            ListenerManager.manager().NoticeNotify(NotifyCmd.POP05Notify, true, pGuiNotify);
                        }
                        IsLastDataFrame = false;
                    }

                    // Data reply: "01", the total size, this chunk's offset, its length, then the
                    // bytes themselves, all as hex.
                    _mReply = "01" + YHex.IntToHex(_mFileSize) + YHex.IntToHex(beforeSent) + YHex.IntToHex(readLength) + YHex.BytesToHex(src, 0, readLength);
                }
                else
                {
                    // Nothing is left to send, or no header was accepted. The code marks the end,
                    // releases the file and raises both completion notifications before replying
                    // "00".
                    IsLastDataFrame = true;

                    CloseStream();

                    unsafe
                    {
                        sbyte* pGuiNotify2 = (sbyte*)Marshal.StringToHGlobalAnsi("").ToPointer();
                        ListenerManager.manager().NoticeNotify(NotifyCmd.POP05Notify2, true, pGuiNotify2);
                    }
                    unsafe
                    {
                        sbyte* pGuiNotify8 = (sbyte*)Marshal.StringToHGlobalAnsi("").ToPointer();
                        ListenerManager.manager().NoticeNotify(NotifyCmd.POP05Notify8, true, pGuiNotify8);
                    }

                    _mReply = "00";
                }
            }

            // Header request. After the length byte come an optional directory and then 58 fixed
            // bytes: name 32, size 4, MD5 16, encryption 2, type 2, file count 1 and file index 1.
            // The length byte counts the directory plus these 58, so a value of 70 means a 12-byte
            // directory and 58 or less means none.
            if (subType == 0x02 || subType == 0x03 || subType == 0x06 || subType == 0x0A || subType == 0x0B)
            {
                int rpl_org = 58;
                Byte nameLen = YArray.AtItem(data, r);
                r++;

                String directory;
                if (nameLen > rpl_org)
                {
                    // The directory is read as ASCII, with outer nulls trimmed and inner nulls
                    // replaced by underscores.
                    byte[] dir_raw_bytes = YArray.AtItem(data, r, nameLen - rpl_org);
                    r += nameLen - rpl_org;
                    directory = Encoding.ASCII.GetString(dir_raw_bytes);
                    directory = directory.Trim('\0');
                    directory = directory.Replace("\0", "_");
                }
                else
                {
                    directory = this._mRelativePath;
                }
                // Remote directory without the type subfolder; it is the download source path used
                // further below.
                String current_directory = directory;
                Byte[] raw_name = YArray.AtItem(data, r, 32);
                r += 32;

                string rawFileName = Encoding.ASCII.GetString(raw_name);
                // The name is cleaned the same way as the directory and also loses '?' at both
                // ends. raw_name keeps the untouched 32 bytes for the cache and download replies.
                this._mFileName = rawFileName.Trim('\0');
                this._mFileName = _mFileName.Replace("\0", "_");
                this._mFileName = this._mFileName.Trim('?');
                Byte[] length = YArray.AtItem(data, r, 4);
                r += 4;
                _mFileSize = YParser.ByteToInt32(length);
                // MD5, encryption and type are kept as hex strings; encryption and type are echoed
                // unchanged in the header reply.
                Byte[] md5 = YArray.AtItem(data, r, 16);
                r += 16;
                _mMd5 = YHex.BytesToHex(md5, 0, -1);

                Byte[] crypt = YArray.AtItem(data, r, 2);
                r += 2;
                _mEncrypt = YHex.BytesToHex(crypt, 0, -1);

                Byte[] type = YArray.AtItem(data, r, 2);
                r += 2;
                _mFileType = YHex.BytesToHex(type, 0, -1);

                // Local files go under a subfolder named by the type field's 16-bit value written
                // in decimal.
                directory = Path.Combine(directory, String.Format("{0}", YParser.ByteToInt16(type)));

                Byte total = YArray.AtItem(data, r);
                r += 1;
                _mFileCount = total;

                // The index byte is the last field read, so the offset is not advanced after it.
                Byte current = YArray.AtItem(data, r);
                this._mFileIndex = current;
                this._mAlreadSent = 0;

                // Local root for device files. The combined path is where cached files are looked
                // up and downloads are stored.
                string pre = Resource.GetDevFromDevPath() + "\\";
                string fileDirStart = Path.Combine(pre, directory);
                // one separator, so the cached file is found and opened under the same path
                fileDirStart = fileDirStart.Replace('\\', Path.DirectorySeparatorChar);

                // Subtypes 0x02 and 0x0A let the user pick a local file instead of using the
                // cache.
                if (subType == 0x02 || subType == 0x0A)
                {
                    // Known remote folder names are mapped to local user-data folders, then
                    // separators are unified and doubled backslashes collapsed before the folder
                    // is created.
                    fileDirStart = fileDirStart.Replace("\\WebResource\\aliyun\\devfile\\fromdev\\ATmatch", "\\UserData\\");
                    fileDirStart = fileDirStart.Replace("\\WebResource\\aliyun\\devfile\\fromdev\\spfun", "\\spfun\\");
                    fileDirStart = fileDirStart.Replace("\\WebResource\\aliyun\\devfile\\ic", "\\UserData\\IC");
                    fileDirStart = fileDirStart.Replace("\\WebResource\\aliyun\\devfile\\isn", "\\UserData\\ISN");
                    fileDirStart = fileDirStart.Replace("/", "\\");
                    fileDirStart = fileDirStart.Replace("\\\\", "\\");
                    if (!Directory.Exists(fileDirStart))
                    {
                        Directory.CreateDirectory(fileDirStart);
                    }
                    {
                        // The dialog is not shown here. Its default folder, its name (with ".yh"
                        // turned into ".YH") and its filter are copied to m_DialogInfo, which
                        // GetFileDialogInfo exposes, and then POP05Notify6 is raised.
                        OpenFileDialog dialog = new OpenFileDialog()
                        {
                            InitialDirectory = fileDirStart.Replace("/", "\\"),
                            FileName = this._mFileName.Replace(".yh", ".YH"),
                            Filter = "*|*.bin;*.YH|YH(*.YH)|*.YH|bin(*.bin)|*.bin",
                            ShowReadOnly = true
                        };
                        m_DialogInfo.InitialDirectory = dialog.InitialDirectory;
                        m_DialogInfo.FileName = dialog.FileName;
                        m_DialogInfo.Filter = dialog.Filter;
                        m_DialogInfo.parent = parent;

                        unsafe
                        {
                            sbyte* pGuiNotify6 = (sbyte*)Marshal.StringToHGlobalAnsi("").ToPointer();
                            ListenerManager.manager().NoticeNotify(NotifyCmd.POP05Notify6, true, pGuiNotify6);
                        }

                        // The choice is read as soon as the notification returns, so SetDiagSel
                        // and SetDiagFile must have been called by then. Otherwise the values from
                        // an earlier request are used.
                        int result = this.m_diagSel;
                        dialog.FileName = this.m_diagFile;
                        // The user confirmed, but the path does not exist: POP05Notify10 is raised
                        // and the transfer ends with an empty reply.
                        if (!File.Exists(dialog.FileName) && (result == (int)DialogResult.OK || result == (int)DialogResult.Yes))
                        {
                            unsafe
                            {
                                sbyte* pGuiNotify10 = (sbyte*)Marshal.StringToHGlobalAnsi("").ToPointer();
                                ListenerManager.manager().NoticeNotify(NotifyCmd.POP05Notify10, true, pGuiNotify10);
                            }

                            _mReply = "";
                            IsLastDataFrame = true;
                            return;
                        }
                        else if (result == (int)DialogResult.OK || result == (int)DialogResult.Yes)
                        {
                            String filename = dialog.FileName;
                            FileInfo info_ = new FileInfo(filename);
                            String name_ = info_.Name;
                            byte[] utf8_name = Encoding.UTF8.GetBytes(name_);
                            // The header name field is fixed at 32 bytes, so a shorter UTF-8 name
                            // is padded with zero bytes.
                            byte[] nameBytes = new byte[32];
                            // UTF-8 may be encoding into 2/3 area, it may be large than info.Length sometimes
                            Array.Copy(utf8_name, nameBytes, Math.Min(utf8_name.Length, 32));

                            // Every branch closes any stream left from an earlier file. The size
                            // taken here is then replaced by the opened stream's length.
                            if (subType == 0x08 || subType == 0x09 || subType == 0x0A || subType == 0x0B)
                            {
                                _mFileSize = (int)info_.Length;
                                CloseStream();
                            }
                            else
                            {
                                CloseStream();
                            }
                            // StepOne
                            this._mFileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
                            this._mFileSize = (int)this._mFileStream.Length;

                            m_progressInfo.current = 0;
                            m_progressInfo.max = _mFileSize;
                            m_progressInfo.parent = parent;
                            m_progressInfo.sTitle = this._mTitle;
                            m_progressInfo.fileIndex = _mFileIndex;
                            m_progressInfo.fileCount = _mFileCount;
                            unsafe
                            {
                                sbyte* pGuiNotify = (sbyte*)Marshal.StringToHGlobalAnsi("").ToPointer();
                                ListenerManager.manager().NoticeNotify(NotifyCmd.POP05Notify, true, pGuiNotify);
                            }
                            // Header sent; the next 0x00 request reads from offset 0 of this
                            // stream.
                            this._mState = StateSendHead;

                            String hex_name = YHex.BytesToHex(nameBytes, 0, -1);
                            String hex_size = YHex.IntToHex(_mFileSize);
                            String hex_md5 = YEncryptor.FileMd5(filename);
                            String hex_encrypt = _mEncrypt;
                            String hex_type = _mFileType;
                            // Header reply: "02", the 32-byte name, the size, an MD5 computed from
                            // the chosen file, then the device's own encryption and type fields.
                            this._mReply = "02" + hex_name + hex_size + hex_md5 + hex_encrypt + hex_type;

                            DeviceManager.Manager.Device.business_antisteel_Efile(filename, subType, _mEncrypt, _mFileType);
                        }
                        else
                        {
                            // Any result other than OK or Yes counts as a cancel: the reply is FE
                            // and the exchange ends.
                            this._mReply = "FE";
                            IsLastDataFrame = true;
                        }
                    }

                }
                else
                {
                    // try to boot from local cache
                    string filePath = Path.Combine(fileDirStart, this._mFileName);
                    // A cached copy was found, so its header is sent using the device's original
                    // 32 name bytes.
                    if (File.Exists(filePath))
                    {
                        if (subType == 0x08 || subType == 0x09 || subType == 0x0A || subType == 0x0B)
                        {
                            FileInfo fi = new FileInfo(filePath);
                            _mFileSize = (int)fi.Length;
                            CloseStream();
                        }
                        else
                        {
                            this.CloseStream();
                        }

                        // StepOne
                        this._mFileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                        this._mFileSize = (int)this._mFileStream.Length;

                        m_progressInfo.current = 0;
                        m_progressInfo.max = _mFileSize;
                        m_progressInfo.parent = parent;
                        m_progressInfo.sTitle = this._mTitle;
                        m_progressInfo.fileIndex = _mFileIndex;
                        m_progressInfo.fileCount = _mFileCount;
                        unsafe
                        {
                            sbyte* pGuiNotify = (sbyte*)Marshal.StringToHGlobalAnsi("").ToPointer();
                            ListenerManager.manager().NoticeNotify(NotifyCmd.POP05Notify, true, pGuiNotify);
                        }
                        this._mState = StateSendHead;
                        byte[] nameBytes = new byte[32];
                        Array.Copy(raw_name, nameBytes, Math.Min(raw_name.Length, 32));

                        String hex_name = YHex.BytesToHex(nameBytes, 0, -1);
                        String hex_size = YHex.IntToHex(_mFileSize);
                        String hex_md5 = YEncryptor.FileMd5(filePath);
                        String hex_encrypt = _mEncrypt;
                        String hex_type = _mFileType;

                        this._mReply = "02" + hex_name + hex_size + hex_md5 + hex_encrypt + hex_type;

                        IsLastDataFrame = false;


                        DeviceManager.Manager.Device.business_antisteel_Efile(filePath, subType, _mEncrypt, _mFileType);
                    }
                    else
                    {
                        // Not cached: the file is fetched from the remote directory (without the
                        // type subfolder) to the local path, and a failure replies FF and ends the
                        // exchange.
                        if (!DiagnosisClient.DownloadBin(Path.Combine(current_directory, this._mFileName), filePath))
                        {
                            this._mReply = "FF";
                            IsLastDataFrame = true;
                            return;
                        }

                        if (subType == 0x08 || subType == 0x09 || subType == 0x0A || subType == 0x0B)
                        {
                            FileInfo info_ = new FileInfo(filePath);
                            _mFileSize = (int)info_.Length;
                            CloseStream();
                        }
                        else
                        {
                            if (this._mFileStream == null)
                            {
                                FileInfo info_ = new FileInfo(filePath);
                                _mFileSize = (int)info_.Length;
                            }
                            else
                            {
                                this._mFileSize = (int)this._mFileStream.Length;
                            }
                            CloseStream();
                        }
                        // StepOne
                        this._mFileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                        this._mFileSize = (int)this._mFileStream.Length;

                        m_progressInfo.current = 0;
                        m_progressInfo.max = _mFileSize;
                        m_progressInfo.parent = parent;
                        m_progressInfo.sTitle = this._mTitle;
                        m_progressInfo.fileIndex = _mFileIndex;
                        m_progressInfo.fileCount = _mFileCount;
                        unsafe
                        {
                            sbyte* pGuiNotify = (sbyte*)Marshal.StringToHGlobalAnsi("").ToPointer();
                            ListenerManager.manager().NoticeNotify(NotifyCmd.POP05Notify, true, pGuiNotify);
                        }
                        this._mState = StateSendHead;
                        byte[] nameBytes = new byte[32];
                        Array.Copy(raw_name, nameBytes, Math.Min(raw_name.Length, 32));

                        String hex_name = YHex.BytesToHex(nameBytes, 0, -1);
                        String hex_size = YHex.IntToHex(_mFileSize);
                        String hex_md5 = YEncryptor.FileMd5(filePath);
                        String hex_encrypt = _mEncrypt;
                        String hex_type = _mFileType;

                        this._mReply = "02" + hex_name + hex_size + hex_md5 + hex_encrypt + hex_type;

                        IsLastDataFrame = false;


                        DeviceManager.Manager.Device.business_antisteel_Efile(filePath, subType, _mEncrypt, _mFileType);
                    }
                }
            }
        }

        /// <summary>
        /// Set when the current reply ends the exchange (end of data, cancel, missing file or
        /// failed download), and cleared by data chunks and by cached or downloaded headers.
        /// </summary>
        public bool IsLastDataFrame { get; private set; }
        /// <summary>
        /// Releases the open file, if any, and clears the field so a later header can open a new
        /// one; a second call does nothing.
        /// </summary>
        public void CloseStream()
        {
            if (this._mFileStream != null)
            {
                this._mFileStream.Close();
                this._mFileStream.Dispose();
                this._mFileStream = null;
            }
        }

        /// <summary>
        /// get response code
        /// </summary>
        /// <returns></returns>
        public string GetReply()
        {
            return _mReply;
        }


        public ProgressInfo GetProgressInfo()
        {
            return m_progressInfo;
        }


        /// <summary>
        /// The chooser's DialogResult as an int; ReadHexContent compares it with OK and Yes.
        /// </summary>
        public void SetDiagSel(int iSel)
        {
            m_diagSel = iSel;
        }

        /// <summary>
        /// Full path of the chosen file; ReadHexContent checks it with File.Exists before opening
        /// it.
        /// </summary>
        public void SetDiagFile(string filename)
        {
            m_diagFile = filename;
        }

        public string GetErrMsg()
        {
            return m_eMsg;
        }

        public string GetShowInfo()
        {
            return this.mShowInfo;
        }

        public FileDialogInfo GetFileDialogInfo()
        {
            return m_DialogInfo;
        }
    }
}
