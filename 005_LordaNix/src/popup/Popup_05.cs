/*
 * Receives a file that the device sends in frames, saves it on disk, and reports progress and
 * results through ListenerManager notifications. Popup_05.GetSubFunction reads the action byte at
 * offset 2, and Popup_05Upload.ReadHexContent branches on the same byte. A header frame (action 4,
 * 5, 7, 8, 9, 12 or 13) parses the name, directory, size, MD5 and type, picks the save path and
 * usually opens the output file. Each following action 1 frame appends its payload until the
 * declared size is reached. The final frame closes the file, checks its MD5, hands it to
 * TechnicianClient.Ajax.OSSUpOneOssFile and sets the reply. For actions 4, 8 and 12 the dialog
 * choice must be stored through SetDiagSel and SetDiagFile while the dialog notification is
 * handled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using CCDPDeviceRefDll;
using LordaNix.PC_CCDP.CCDPCommon;
using LordaNix.PC_CCDP.common;
using LordaNix.PC_CCDP.device;
using LordaNix.PC_CCDP.net.http;
using LordaNix.PC_CCDP.log;
using LordaNix.tools;
using static PC_Update.tools.YTool;

namespace LordaNix.popup
{
    public class Popup_05
    {

        /// <summary>
        /// Returns the action byte at offset 2 as an int, the same byte that ReadHexContent
        /// branches on.
        /// </summary>
        public static int GetSubFunction( byte[] buffer )
        {
            int rawDataBufferPtr = 2;
            int bval = YArray.AtItem( buffer, rawDataBufferPtr );
            return bval;
        }
    }

    /// <summary>
    /// Holds one transfer at a time: a header frame resets the state and each data frame advances
    /// it, so a header must come before its data frames.
    /// </summary>
    public class Popup_05Upload
    {
        private string _mFileName;
        /// <summary>
        /// Size declared in the header; the transfer counts as done once _mAlreadReadFromDevice
        /// reaches it.
        /// </summary>
        private int _mFileSize;
        private string _mMd5;
        private string _mEncrypt;
        private string _mFileType;
        private FileStream _mFileStream;
        /// <summary>
        /// Running total of payload bytes from action 1 frames since the last header, counted even
        /// when no stream is open.
        /// </summary>
        private int _mAlreadReadFromDevice;
        /// <summary>
        /// Status code for the last frame: "00" to go on, "FF" for an MD5 mismatch, "FE" when the
        /// save dialog was declined, and empty for a rejected header; null until the first frame is
        /// handled.
        /// </summary>
        private string _mReply;

        private int _mFileIndex;
        private int _mFileCount;
        /// <summary>
        /// Path with forward slashes, used for hashing, renaming and the save message; empty after
        /// a declined dialog.
        /// </summary>
        private string _mStorePath;
        /// <summary>
        /// Set only by header actions that skip the dialog, so that the save message is shown once
        /// on completion.
        /// </summary>
        private bool _mShowStorePath;
        private readonly string _mTitle;
        private readonly string _mRelativePath;

        /// <summary>
        /// Progress snapshot exposed through GetProgressInfo; it is refilled before each
        /// POP05Notify.
        /// </summary>
        private ProgressInfo m_progressInfo = new ProgressInfo();
        private string mShowInfo;

        public struct ProgressInfo
        {
            public int current;
            public int max;
            public Control parent;
            public string sTitle;
            public int fileIndex;
            public int fileCount;
        }
        /// <summary>
        /// Dialog result and chosen name, written from outside through SetDiagSel and SetDiagFile
        /// and read during header handling.
        /// </summary>
        private int m_diagSel;
        private string m_diagFile;
        private string m_eMsg;
        /// <summary>
        /// Save dialog settings, filled just before POP05Notify6 so that a listener can build the
        /// dialog from them.
        /// </summary>
        private FileDialogInfo m_DialogInfo;

        public struct FileDialogInfo
        {
            public string InitialDirectory;
            public string FileName;
            public string Filter;
            public Control parent;
        }


        /// <summary>
        /// 上传诊断文件响应。
        /// </summary>
        public Popup_05Upload(string title, string relativePath)
        {
            // Index and count start at 1, and no reply exists until a frame is handled.
            _mTitle = title;
            _mRelativePath = relativePath;
            _mFileStream = null;
            _mAlreadReadFromDevice = 0;
            _mFileIndex = 1;
            _mFileCount = 1;
            _mReply = null;
        }

        public unsafe void ReadHexContent( byte[] data, Control parent )
        {
            // A null frame changes nothing and leaves the previous reply in place.
            if (data == null)
            {
                return;
            }
            int rawDataBufferPtr = 2;
            byte action =YArray.AtItem( data, rawDataBufferPtr );
            rawDataBufferPtr++;
            // Data frame: after the action byte come 8 skipped bytes, then a 4-byte payload length
            // at offset 11, then the payload from offset 15.
            if (action == 0x01)
            {
                rawDataBufferPtr += 4;
                rawDataBufferPtr += 4;
                byte[] fileLenBytes =YArray.AtItem( data, rawDataBufferPtr, 4 );
                rawDataBufferPtr += 4;
                int fileLen =YParser.ByteToInt32( fileLenBytes );
                byte[] data4ItemAry =YArray.AtItem( data, rawDataBufferPtr, fileLen );
                rawDataBufferPtr += fileLen;
                // The counter grows even without an open stream. Example: with a declared size of
                // 3000 and 1024-byte payloads, the third frame brings it to 3072 and ends the
                // transfer.
                _mAlreadReadFromDevice += fileLen;
                if (_mFileStream != null)
                {
                    Write( data4ItemAry );
                }

                // Using >= rather than == also ends the transfer when the last frame overshoots
                // the declared size.
                if (_mAlreadReadFromDevice >= _mFileSize)
                {
                    IsLastDataFrame = true;
                    // The stream is closed before hashing and renaming so that all bytes are
                    // flushed and the file is no longer held open.
                    CloseStream();
                    bool result = false;
                    // The hash of the stored file is uppercased and compared with the hex digest
                    // taken from the header.
                    if (Certificate.GetFileMD5Hash( _mStorePath ) .ToUpper() == _mMd5)
                    {
                        result = true;
                    }
                    string storePath = _mStorePath;
                    int storePathLen = storePath.Length;
                    bool bYH = false;
                    int YHLen = 0;
                    // A LastIndexOf result equal to the length minus 4 means the path ends with
                    // ".bin"; the match is case-sensitive, and the ".YH" check below uses 3 the
                    // same way.
                    if (_mStorePath.LastIndexOf( ".bin" ) == storePathLen - 4)
                    {
                        YHLen = 4;
                        bYH = true;
                    }
                    if (_mStorePath.LastIndexOf( ".YH" ) == storePathLen - 3)
                    {
                        YHLen = 3;
                        bYH = true;
                    }

                    // Only .bin and .YH files that fail the hash check are renamed; other failed
                    // files keep their name.
                    if (bYH && !result)
                    {
                        string oldStorePath = _mStorePath;
                        // For example, a/b/x.bin becomes a/b/x.ERR. _mStorePath then points at the
                        // renamed file for the upload and the save message. An x.ERR left from an
                        // earlier failed attempt is replaced.
                        _mStorePath = _mStorePath.Remove( storePathLen - YHLen, YHLen ) + ".ERR";
                        string f = oldStorePath.Replace( '/', Path.DirectorySeparatorChar );
                        string t = _mStorePath.Replace( '/', Path.DirectorySeparatorChar );
                        File.Delete( t );
                        File.Move( f, t );
                    }
                    // Each notification passes a pointer to an empty ANSI string allocated with
                    // Marshal; here the result flag carries the hash outcome.
                    IntPtr intPtr_pop05Notify2 = Marshal.StringToHGlobalAnsi( "" );
                    ListenerManager.manager().NoticeNotify( NotifyCmd.POP05Notify2, result, (sbyte*)intPtr_pop05Notify2.ToPointer() );
                    // When the hash failed, the path handed on is the renamed .ERR path, since
                    // _mStorePath was updated above.
                    TechnicianClient.Ajax.OSSUpOneOssFile( _mStorePath );

                    // The flag is cleared first, so the save message appears at most once per
                    // transfer.
                    if (_mShowStorePath)
                    {
                        _mShowStorePath = false;
                        if (!String.IsNullOrEmpty( _mStorePath ))
                        {
                            mShowInfo = YTextMap.Get( YStrings.Diagniosis.DiagSave ) + _mStorePath;
                            mShowInfo = mShowInfo.Replace( "//", "/" );
                            IntPtr intPtr_pop05Notify5 = Marshal.StringToHGlobalAnsi( "" );
                            ListenerManager.manager().NoticeNotify( NotifyCmd.POP05Notify5, true, (sbyte*)intPtr_pop05Notify5.ToPointer() );
                        }
                    }

                    IntPtr intPtr_pop05Notify8 = Marshal.StringToHGlobalAnsi( "" );
                    ListenerManager.manager().NoticeNotify( NotifyCmd.POP05Notify8, true, (sbyte*)intPtr_pop05Notify8.ToPointer() );

                    PCLogger.info( "052：" + m_progressInfo.current + ", " + m_progressInfo.max );
                    _mReply = "00";
                    // The reply reports the hash result: "00" on a match, "FF" otherwise.
                    if (result == false)
                    {
                        _mReply = "FF";
                    }

                }
                else
                {
                    // Intermediate frame: the progress snapshot is refreshed before POP05Notify so
                    // that listeners read current values.
                    IsLastDataFrame = false;
                    m_progressInfo.current = _mAlreadReadFromDevice;
                    m_progressInfo.max = _mFileSize;
                    m_progressInfo.parent = parent;
                    m_progressInfo.sTitle = _mTitle;
                    m_progressInfo.fileIndex = _mFileIndex;
                    m_progressInfo.fileCount = _mFileCount;

                    IntPtr intPtr_pop05Notify = Marshal.StringToHGlobalAnsi( "" );
                    ListenerManager.manager().NoticeNotify( NotifyCmd.POP05Notify, true, (sbyte*)intPtr_pop05Notify.ToPointer() );

                    PCLogger.info( "05：" + m_progressInfo.current + ", " + m_progressInfo.max );
                    _mReply = "00";
                }
            }
            // Header frame. Byte 3 gives the width of the rest of the header, and the 26 bytes
            // after the name are 4 for size, 16 for MD5, 2 for encryption, 2 for type, 1 for count
            // and 1 for index.
            if ((action == 4) || (action == 5) || (action == 7) || (action == 8) || (action == 9) || (action == 12) || (action == 13))
            {
                // A width of up to 58 means a 32-byte name and no directory field.
                int fileDataLenSup = 58;
                byte fileNameLen =YArray.AtItem( data, rawDataBufferPtr );
                rawDataBufferPtr++;
                int dwNameLen = 32;
                string dwFilePath = "";

                // Actions 13 and 12 read one combined path of width minus 26 bytes. The pointer is
                // not advanced, so the name read below starts at the same place and takes the
                // whole path. Example: a width of 70 gives a 44-byte path.
                if ((action == 13))
                {
                    fileDataLenSup = fileNameLen - 26;
                    // A width below 26 skips this block, which leaves the directory empty and the
                    // name width at 32.
                    if (fileDataLenSup >= 0)
                    {
                        byte[] FileNameByteArr =YArray.AtItem( data, rawDataBufferPtr, fileDataLenSup );
                        string pathName = System.Text.Encoding.ASCII.GetString( FileNameByteArr );
                        pathName = pathName.Replace( "/", "\\" );
                        dwNameLen = fileDataLenSup;
                        int dirPos = pathName.LastIndexOf( "\\" );
                        // Without a backslash the path has no directory part, so the relative path
                        // given to the constructor is used.
                        if (dirPos >= 0)
                        {
                            dwFilePath = pathName.Substring( 0, dirPos );
                        }
                        else
                        {
                            dwFilePath = _mRelativePath;
                        }

                    }
                }
                else if ((action == 12))
                {
                    fileDataLenSup = fileNameLen - 26;
                    if (fileDataLenSup >= 0)
                    {
                        byte[] FileNameByteArr =YArray.AtItem( data, rawDataBufferPtr, fileDataLenSup );
                        string pathName = System.Text.Encoding.ASCII.GetString( FileNameByteArr );
                        pathName = pathName.Replace( "/", "\\" );
                        dwNameLen = fileDataLenSup;
                        int dirPos = pathName.LastIndexOf( "\\" );
                        if (dirPos >= 0)
                        {
                            dwFilePath = pathName.Substring( 0, dirPos );
                        }
                        else
                        {
                            dwFilePath = _mRelativePath;
                        }
                    }

                }
                else
                {
                    // For the other header actions, a width above 58 carries a directory field
                    // before the name. Example: a width of 90 gives 64 bytes, of which 32 are
                    // directory and 32 are name.
                    if (fileNameLen > fileDataLenSup)
                    {
                        fileDataLenSup = fileNameLen - 26;
                        byte[] FileNameByteArr =YArray.AtItem( data, rawDataBufferPtr, fileDataLenSup - 32 );
                        // A missing directory field rejects the header with an empty reply and
                        // POP05Notify3.
                        if (FileNameByteArr == null)
                        {
                            _mReply = "";
                            IntPtr intPtr_pop05Notify3 = Marshal.StringToHGlobalAnsi( "" );
                            ListenerManager.manager().NoticeNotify( NotifyCmd.POP05Notify3, true, (sbyte*)intPtr_pop05Notify3.ToPointer() );
                            return;
                        }
                        dwFilePath = System.Text.Encoding.ASCII.GetString( FileNameByteArr );
                        // Zero padding at both ends is trimmed, and inner zero bytes become
                        // underscores.
                        dwFilePath = dwFilePath.Trim( "\0".ToCharArray() );
                        dwFilePath = dwFilePath.Replace( "\0", "_" );
                        dwFilePath = dwFilePath.Replace( "/", "\\" );
                        // The directory is the width minus the 32-byte name.
                        rawDataBufferPtr += fileDataLenSup - 32;
                    }
                    else
                    {
                        dwFilePath = _mRelativePath;
                    }
                }
                // The name field is 32 bytes wide, or the full path width for actions 12 and 13.
                byte[] FileNameByteArr1 =YArray.AtItem( data, rawDataBufferPtr, dwNameLen );
                if (null == FileNameByteArr1)
                {
                    _mReply = "";
                    IntPtr intPtr_pop05Notify3 = Marshal.StringToHGlobalAnsi( "" );
                    ListenerManager.manager().NoticeNotify( NotifyCmd.POP05Notify3, true, (sbyte*)intPtr_pop05Notify3.ToPointer() );
                    return;
                }
                rawDataBufferPtr += dwNameLen;
                _mFileName = System.Text.Encoding.ASCII.GetString( FileNameByteArr1 );
                // Question marks and inner zero bytes become underscores, and the padding at the
                // ends is dropped.
                _mFileName = _mFileName.Replace( '?', '_' );
                _mFileName = _mFileName.Trim( "\0".ToCharArray() );
                _mFileName = _mFileName.Replace( "\0", "_" );

                byte[] fileSizeBytes =YArray.AtItem( data, rawDataBufferPtr, 4 );
                rawDataBufferPtr += 4;
                _mFileSize =YParser.ByteToInt32( fileSizeBytes );

                byte[] hashValue =YArray.AtItem( data, rawDataBufferPtr, 16 );
                rawDataBufferPtr += 16;
                // Kept as hex text for the comparison made when the last data frame arrives.
                _mMd5 =YHex.BytesToHex( hashValue, 0, -1 );

                byte[] encryptTypeBytes =YArray.AtItem( data, rawDataBufferPtr, 2 );
                rawDataBufferPtr += 2;
                _mEncrypt =YHex.BytesToHex( encryptTypeBytes, 0, -1 );

                byte[] softTypeBytes =YArray.AtItem( data, rawDataBufferPtr, 2 );
                rawDataBufferPtr += 2;
                _mFileType =YHex.BytesToHex( softTypeBytes, 0, -1 );
                // The type is also appended as a decimal subfolder, so a type read as 5 puts the
                // file under the directory's "5" folder.
                dwFilePath = Path.Combine( dwFilePath, String.Format( "{0}", YParser.ByteToInt16( softTypeBytes ) ) );

                byte tempFileCount =YArray.AtItem( data, rawDataBufferPtr );
                rawDataBufferPtr++;
                _mFileCount = tempFileCount;

                byte tempFileIndex =YArray.AtItem( data, rawDataBufferPtr );
                // The index byte is read, but the pointer is not advanced past it because nothing
                // follows it.
                _mFileIndex = tempFileIndex;


                dwFilePath = dwFilePath.Replace( "/", @"\" );
                // A directory with any segment of two or more dots is rejected before anything is
                // created on disk.
                if (HasParentSegment( dwFilePath ))
                {
                    _mReply = "";
                    IntPtr intPtr_pop05Notify3 = Marshal.StringToHGlobalAnsi( "" );
                    ListenerManager.manager().NoticeNotify( NotifyCmd.POP05Notify3, true, (sbyte*)intPtr_pop05Notify3.ToPointer() );
                    return;
                }
                // Path.Combine returns the second part unchanged when it is rooted, and the
                // equality test detects this. In that case the device folder, the business car
                // type and the directory are joined as plain text.
                string fromDevFile = Resource.GetDevFromDevPath() + @"\";
                string savePath1 = Path.Combine( fromDevFile, dwFilePath );
                if (dwFilePath == savePath1)
                {
                    savePath1 = fromDevFile + DeviceManager.Manager.BusinessCarType + dwFilePath;
                }
                // Known device-folder prefixes are rewritten to other local folders; paths without
                // them pass unchanged.
                savePath1 = savePath1.Replace( @"\WebResource\aliyun\devfile\fromdev\ATmatch", @"\UserData\" );
                savePath1 = savePath1.Replace( @"\WebResource\aliyun\devfile\fromdev\spfun", @"\spfun\" );
                savePath1 = savePath1.Replace( @"\WebResource\aliyun\devfile\ic", @"\UserData\IC" );
                savePath1 = savePath1.Replace( @"\WebResource\aliyun\devfile\isn", @"\UserData\ISN" );
                // The file is written here and hashed under _mStorePath: one separator for both.
                savePath1 = savePath1.Replace( '\\', Path.DirectorySeparatorChar );
                // The target folder is created up front so that both the dialog and the file
                // stream can use it.
                if (!Directory.Exists( savePath1 ))
                {
                    Directory.CreateDirectory( savePath1 );
                }
                string savePath = "";
                // Actions 4, 8 and 12 ask for a target through the dialog notification; the other
                // actions save straight to the computed path.
                switch (action)
                {
                    case 0x04:
                    case 0x08:
                    case 0x0C: 
                        // Only the last segment of the sent name is kept, and rejoining it with
                        // savePath1 and splitting again yields the folder and name handed to the
                        // dialog.
                        if (action == 4)
                        {
                            _mFileName = _mFileName.Replace( @"\", "/" );
                            int nIndex = _mFileName.LastIndexOf( "/" );
                            if (nIndex >= 0)
                            {
                                _mFileName = _mFileName.Substring( nIndex + 1, _mFileName.Length - nIndex - 1 );
                            }
                            string savePath2 = savePath1 + @"\" + _mFileName;
                            savePath1 = Path.GetDirectoryName(savePath2);
                            _mFileName = Path.GetFileName(savePath2);
                        }
                        if (action == 8)
                        {
                            _mFileName = _mFileName.Replace( @"\", "/" );
                            int nIndex = _mFileName.LastIndexOf( "/" );
                            if (nIndex >= 0)
                            {
                                _mFileName = _mFileName.Substring( nIndex + 1, _mFileName.Length - nIndex - 1 );
                            }
                            string savePath2 = savePath1 + @"\" + _mFileName;
                            savePath1 = Path.GetDirectoryName(savePath2);
                            _mFileName = Path.GetFileName(savePath2);
                        }
                        if (action == 0x0C)
                        {
                            _mFileName = _mFileName.Replace( @"\", "/" );
                            int nIndex = _mFileName.LastIndexOf( "/" );
                            if (nIndex >= 0)
                            {
                                _mFileName = _mFileName.Substring( nIndex + 1, _mFileName.Length - nIndex - 1 );
                            }
                            string savePath2 = savePath1 + @"\" + _mFileName;
                            savePath1 = Path.GetDirectoryName(savePath2);
                            _mFileName = Path.GetFileName(savePath2);
                        }
                        // The dialog is not shown here. Its settings are stored for
                        // GetFileDialogInfo, with a ".yh" extension shown as ".YH".
                        var sfd = new SaveFileDialog
                        {
                            InitialDirectory = savePath1.Replace( @"/", @"\" ), 
                            FileName = _mFileName.Replace(".yh", ".YH"),
                            Filter = "*|*.bin;*.YH;*.txt|YH(*.YH)|*.YH|bin(*.bin)|*.bin|txt(*.txt)|*.txt"
                        };
                        m_DialogInfo.InitialDirectory = sfd.InitialDirectory;
                        m_DialogInfo.FileName = sfd.FileName;
                        m_DialogInfo.Filter = sfd.Filter;
                        m_DialogInfo.parent = parent;
                        IntPtr intPtr_pop05Notify6 = Marshal.StringToHGlobalAnsi( "" );
                        ListenerManager.manager().NoticeNotify( NotifyCmd.POP05Notify6, true, (sbyte*)intPtr_pop05Notify6.ToPointer() );

                        // m_diagSel is read right after the notification, so it holds whatever
                        // SetDiagSel stored by then; OK and Yes both accept.
                        int r = m_diagSel;
                        if (r == (int)DialogResult.OK || r == (int)DialogResult.Yes)
                        {
                            string strDir = m_diagFile;
                            // Because of Path.Combine, an absolute chosen name replaces the folder
                            // entirely.
                            savePath = Path.Combine( savePath1, strDir );
                            _mStorePath = savePath.Replace( "\\", "/" );
                        }
                        else
                        {
                            // Declining ends the transfer: the reply is "FE", there is no store
                            // path and no stream, and IsLastDataFrame marks the transfer finished.
                            savePath = Path.Combine( savePath1, _mFileName );
                            CloseStream();
                            _mReply = "FE";
                            IsLastDataFrame = true;
                            _mStorePath = "";
                            PCLogger.info( "052：" + m_progressInfo.current + ", " + m_progressInfo.max );
                            return;
                        }
                        // Dialog saves show no save message on completion.
                        _mShowStorePath = false;
                        break;

                    default:
                        // Actions 5, 7, 9 and 13 keep only the last segment of the sent name and
                        // save without asking.
                        if (action == 13)
                        {
                            _mFileName = _mFileName.Replace(@"\", "/");
                            int nIndex = _mFileName.LastIndexOf("/");
                            if (nIndex >= 0)
                            {
                                _mFileName = _mFileName.Substring(nIndex + 1, _mFileName.Length - nIndex - 1);
                            }
                        }
                        else
                        {
                            _mFileName = _mFileName.Replace(@"\", "/");
                            int nIndex = _mFileName.LastIndexOf("/");
                            if (nIndex >= 0)
                            {
                                _mFileName = _mFileName.Substring(nIndex + 1, _mFileName.Length - nIndex - 1);
                            }
                        }
                        savePath = Path.Combine( savePath1, _mFileName );
                        _mStorePath = savePath.Replace( "\\", "/" );
                        _mShowStorePath = true;
                        if (action == 0x0D)
                        {
                            var fileDir = Path.GetDirectoryName(_mStorePath);
                            if (!Directory.Exists(fileDir))
                            {
                                Directory.CreateDirectory(fileDir);
                            }
                        }
                        break;
                }
                // Any stream left from an earlier, unfinished transfer is closed before the new
                // file is opened.
                CloseStream();

                try
                {
                    // Actions 8 and 9 open no stream, so their data frames only advance the
                    // counter; actions 10 and 11 never reach this point.
                    if ((action != 8) && (action != 9) && (action != 10) && (action != 11))
                    {
                        _mFileStream = new FileStream(savePath, FileMode.Create, FileAccess.Write);
                    }
                }
                catch (Exception ex)
                {
                    // A failed open is logged and reported with POP05Notify4. The header still
                    // resets the progress and replies "00", with no stream open.
                    PCLogger.warn(ex.StackTrace);
                    PCLogger.warn(ex.Source);
                    IntPtr intPtr_pop05Notify4 = Marshal.StringToHGlobalAnsi("");
                    ListenerManager.manager().NoticeNotify(NotifyCmd.POP05Notify4, true, (sbyte*)intPtr_pop05Notify4.ToPointer());
                }

                // A new transfer starts at zero of the declared size.
                m_progressInfo.current = 0;
                m_progressInfo.max = _mFileSize;
                m_progressInfo.parent = parent;
                m_progressInfo.sTitle = _mTitle;
                m_progressInfo.fileIndex = _mFileIndex;
                m_progressInfo.fileCount = _mFileCount;
                IntPtr intPtr_pop05Notify = Marshal.StringToHGlobalAnsi("");
                ListenerManager.manager().NoticeNotify(NotifyCmd.POP05Notify, true, (sbyte*)intPtr_pop05Notify.ToPointer());

                PCLogger.info("052：" + m_progressInfo.current + ", " + m_progressInfo.max);
                IsLastDataFrame = false;
                _mAlreadReadFromDevice = 0;
                _mReply = "00";
                // The device receives the final save path, the action, and the encryption and type
                // hex strings.
                DeviceManager.Manager.Device.business_antisteel_Efile(
                    savePath,
                    action,
                    _mEncrypt,
                    _mFileType
                );
                // Prepared here with the computed path; the completion step overwrites it with the
                // store path when the save message is shown.
                mShowInfo = YTextMap.Get( YStrings.Diagniosis.DiagSave ) + savePath;
                mShowInfo = mShowInfo.Replace("//", "/");
            }
        }

        /// <summary>
        /// Splits on both separators and reports true for any segment that, once trailing spaces
        /// are dropped, is two or more characters made only of dots. For example, "a\..\b", "..."
        /// and ".. " match, while "." and "a..b" do not.
        /// </summary>
        private static bool HasParentSegment( string path )
        {
            foreach (string part in path.Split( '\\', '/' ))
            {
                string s = part.TrimEnd( ' ' );
                if (s.Length >= 2 && s.Trim( '.' ).Length == 0)
                {
                    return true;
                }
            }
            return false;
        }

        private void Write( byte[] data )
        {
            if (data == null)
                return;
            // Writes at the current stream position, so payloads land in the order they arrive.
            _mFileStream.Write( data, 0, data.Length );
        }

        private void CloseStream()
        {
            // The stream is closed and disposed, then set to null, so it is released once and
            // later checks see no open file.
            if (_mFileStream != null)
            {
                _mFileStream.Close();
                _mFileStream.Dispose();
                _mFileStream = null;
            }
        }

        /// <summary>
        /// True after the final data frame or a declined dialog; false after a header or an
        /// intermediate frame.
        /// </summary>
        public bool IsLastDataFrame { get; private set; }

        public string GetReply()
        {
            return _mReply;
        }

        public ProgressInfo GetProgressInfo()
        {
            // Returns a copy of the struct, so later frames do not change a copy already taken.
            return m_progressInfo;
        }

        public void SetDiagSel( int iSel )
        {
            m_diagSel = iSel;
        }

        public void SetDiagFile( String filename )
        {
            m_diagFile = filename;
        }

        public string GetErrMsg()
        {
            return m_eMsg;
        }

        public string GetShowInfo()
        {
            return mShowInfo;
        }

        public FileDialogInfo GetFileDialogInfo()
        {
            return m_DialogInfo;
        }
    }
}
