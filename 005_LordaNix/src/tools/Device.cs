/*
 * Parses text and hex messages from devices and a Bluetooth module. Comma-separated announcements
 * become DeviceInfo, and CRLF-terminated inquiry replies become a de-duplicated device list. The
 * last A55A frame in a buffer yields a configuration status, and hex data frames are split by
 * their two leading marker bytes. SetOnlineMode writes the shared YCache.Cache.Online flag, and
 * broadcast_bind starts a background lookup before handing the bind to
 * DeviceManager.Manager.Device.
 */
using ICSharpCode.SharpZipLib.Zip;
using LordaNix.tools;
using System;
using System.Collections.Generic;
using System.Text;
using LordaNix.PC_CCDP.common;
using System.Threading;
using System.Windows.Forms;
using LordaNix.PC_CCDP.device;
using static PC_Update.tools.YTool;

namespace LordaNix.tools
{
    public class Device
    {
        static public DeviceInfo GetDeviceInfo(String msg)
        {
            // Fields are positional: 0 id, 1 hex-encoded name, 2 ip, 3 port, 4 wifiS, 5 stm8, 6
            // fpga, each read with an empty-string default.
            String[] items = msg.Split(",".ToCharArray());
            string deviceId = YArray.AtItem(items, 0, "");
            string deviceName = YArray.AtItem(items, 1, "");//这里是编码后的32位data头字符串 
            string ip = YArray.AtItem(items, 2, "");
            string port = YArray.AtItem(items, 3, "");
            string wifiS = YArray.AtItem(items, 4, "");
            string stm8 = YArray.AtItem(items, 5, "");
            byte[] deviceName_byte = YHex.HexToBytes(deviceName);
            String deviceName_ascii = Encoding.ASCII.GetString(deviceName_byte).TrimEnd((char)0);
            string fpga = YArray.AtItem(items, 6, "");
            return new DeviceInfo { deviceId = deviceId, deviceName = deviceName, ip = ip, port = port, stm8 = stm8, deviceNameBytes = deviceName_byte, deviceNameAscii = deviceName_ascii, fpga = fpga, wifiS = wifiS};
        }

        #region 蓝牙配置相关
        /// <summary>
        /// These three values are what QueryBluetoothDeviceConfiguredInfo stores in status, chosen
        /// by the frame's type byte 0x00, 0x01 or anything else.
        /// </summary>
        static public int BluetoothDeviceStatusConfigureConnecting = 0; //配置中
        static public int BluetoothDeviceStatusConfigureConnect = 1; //配置成功：接收到数据的某个状态代表配置成功
        static public int BluetoothDeviceStatusStopAndReconfigure = 2; //接受到这个数据代表蓝牙停止然后重新配置

        // 确定是否是查询蓝牙设备的指令
        static public bool QueryBluetoothDeviceExist(string buffer)
        {
            // A buffer of two or more characters must end with CRLF, otherwise false is returned;
            // shorter buffers skip this check.
            if (buffer.Length >= 2)
            {
                if (buffer[buffer.Length - 2] != '\r' || buffer[buffer.Length - 1] != '\n')
                {
                    return false;
                }
            }
            // The test is greater than zero, so a marker at the very first position does not count
            // here, whereas QueryBluetoothDeviceConnected accepts position 0.
            if (YString.IndexOf(buffer, "+INQS", true) > 0)
            {
                return true;
            }
            if (YString.IndexOf(buffer, "+INQ", true) > 0)
            {
                return true;
            }
            return false;
        }
        static public bool QueryBluetoothDeviceInQE(string buffer)
        {
            if (YString.IndexOf(buffer, "+INQE", true) > 0)
            {
                return true;
            }
            return false;
        }

        // 查询到的蓝牙设备信息
        public class BluetoothDeviceInfo
        {
            public string mac;
            public string name;
        }

        // 从字符串中提取出搜索到得蓝牙设备信息
        static public List<BluetoothDeviceInfo> QueryBluetoothDeviceList(string buffer)
        {
            string[] separators = new string[] { "\r\n" };
            // Returns null rather than an empty list when the buffer does not end with CRLF, so
            // callers must tell that apart from a reply listing no devices.
            if (buffer.Length >= 2)
            {
                if (buffer[buffer.Length - 2] != '\r' || buffer[buffer.Length - 1] != '\n')
                {
                    return null;
                }
            }
            string[] lines = buffer.Split(separators, StringSplitOptions.RemoveEmptyEntries); //2017年5月16日 【临时加入】收到消息包含\r\n，移除
            List<BluetoothDeviceInfo> results = new List<BluetoothDeviceInfo>();
            foreach (string item in lines)
            {
                if (item.StartsWith("+DEV:"))
                {
                    // Takes the text after the first '=' up to any second '=', then splits it by
                    // commas: for "+DEV:1=001122334455,0,Phone" the mac is "001122334455" and the
                    // name "Phone"; field 1 is skipped.
                    string[] d = YArray.AtItem(item.Split("=".ToCharArray()), 1, "").Split(",".ToCharArray());
                    string mac = YArray.AtItem(d, 0, "");
                    string name = YArray.AtItem(d, 2, "");
                    if (mac.Length >= 12 && !string.IsNullOrEmpty(name))
                    {
                        BluetoothDeviceInfo info = new BluetoothDeviceInfo
                        {
                            mac = mac,
                            name = name,
                        }; //蓝牙搜索到的设备信息
                        // A repeated mac keeps the first entry seen, compared with exact string
                        // equality.
                        bool bExist = false;
                        foreach (BluetoothDeviceInfo ret in results)
                        {
                            if (ret.mac == mac)
                            {
                                bExist = true;
                                break;
                            }
                        }
                        if (!bExist)
                        {
                            results.Add(info);
                        }
                    }
                }
            }
            return results;
        }

        // 蓝牙是否已经被连接
        static public bool QueryBluetoothDeviceConnected(string buffer)
        {
            if (YString.IndexOf(buffer, "+Connected", true) >= 0)
            {
                return true;
            }
            if (YString.IndexOf(buffer, "+CONNECTED>>", true) >= 0)
            {
                return true;
            }
            return false;
        }

        // 蓝牙配置信息
        public class BlueToothDeviceConfiguredInfo
        {
            public string retstring;
            public bool isFound;
            public int status; // 蓝牙匹配上之后的标志位
        }

        // 查询蓝牙连接设备的指令
        static public BlueToothDeviceConfiguredInfo QueryBluetoothDeviceConfiguredInfo(string buffer)
        {
            // When no usable frame is found, isFound stays false while status is 0, the same value
            // as BluetoothDeviceStatusConfigureConnecting, so callers must test isFound before
            // status.
            BlueToothDeviceConfiguredInfo retdate = new BlueToothDeviceConfiguredInfo
            {
                retstring = null,
                isFound = false,
                status = 0
            }; //设备返回的匹配信息
            // Uses the last A55A header and requires at least 22 hex characters, 11 bytes, from it
            // onward so that byte 9 exists.
            int i = YString.LastIndexOf(buffer, "A55A", true);
            if (i >= 0 && buffer.Length - i >= 11 * 2)
            {
                buffer = YString.Substring(buffer, i, -1);
                // Byte 9 of the decoded frame picks the status; 0x00, 0x01 and every other value
                // all set isFound and keep the frame text in retstring.
                byte type = YArray.AtItem(YHex.HexToBytes(buffer), 9);
                if (type == 0x00)
                {
                    retdate.retstring = buffer;
                    retdate.isFound = true;
                    retdate.status = BluetoothDeviceStatusConfigureConnecting; //蓝牙配置中
                }
                else if (type == 0x01)
                {
                    retdate.retstring = buffer;
                    retdate.isFound = true;
                    retdate.status = BluetoothDeviceStatusConfigureConnect; //蓝牙配置成功
                }
                else
                {
                    retdate.retstring = buffer;
                    retdate.isFound = true;
                    retdate.status = BluetoothDeviceStatusStopAndReconfigure; //重新配置
                }
            }
            return retdate;
        }
        #endregion
        // 解析设备的数据帧
        public class DeviceFrameInfo
        {
            public byte mark1;
            public byte mark2;
            public byte[] buffer;
            public byte flag;
            public byte win;
            public int length;
        }
        static public DeviceFrameInfo GetDeviceFrameInfo(string hexString)
        {
            byte[] bytes = YHex.HexToBytes(hexString);
            // When bytes is null or empty every field keeps these defaults; for unrecognised
            // markers or flags the package stays this one-byte zero array.
            byte mark1 = 0x00;
            byte mark2 = 0x00;
            byte win = 0x00;
            byte[] package = new byte[1];
            byte flag = 0;
            int length = 0;
            if (bytes != null && bytes.Length > 0)
            {
                int pos = 0;
                mark1 = YArray.AtItem(bytes, pos);
                mark2 = YArray.AtItem(bytes, 1 + pos);
                pos += 2;
                // 0x51 0x04 and 0x12 0x01 both take everything after the two marker bytes as the
                // package.
                if (mark1 == 0x51 && mark2 == 0x04)
                {//新版命名
                    package = YArray.AtItem(bytes, pos, bytes.Length - pos);
                }
                else if (mark1 == 0x12 && mark2 == 0x01)
                {//老版的命名
                    package = YArray.AtItem(bytes, pos, bytes.Length - pos);
                }
                else if (mark1 == 0x71 && mark2 == 0x09)
                {
                    // For 0x71 0x09, byte 2 is a flag. With 0x01 the payload starts at byte 3.
                    // With 0x60, byte 3 is skipped, win is read from byte 4, and the payload
                    // starts at byte 5. Example: hex "7109600AFF0102" gives flag 0x60, win 0xFF,
                    // package 01 02, length 7.
                    flag = YArray.AtItem(bytes, pos);
                    ++pos;
                    if (flag == 0x01)
                    {
                        package = YArray.AtItem(bytes, pos, bytes.Length - pos);
                    }
                    else if (flag == 0x60)
                    {
                        ++pos;
                        win = YArray.AtItem(bytes, pos);
                        ++pos;
                        package = YArray.AtItem(bytes, pos, bytes.Length - pos);
                    }
                }
                // length counts the whole decoded frame including markers, not the package size.
                length = bytes.Length;
            }
            return new DeviceFrameInfo
            {
                mark1 = mark1,
                mark2 = mark2,
                buffer = package,
                win = win,
                flag = flag,
                length = length,
            };
        }
        public static void SetOnlineMode(bool bOnline)
        {
            // ParseIndexHtml and ParseImage in xml read this flag to decide whether to download
            // and how to load images.
            YCache.Cache.Online = bOnline; //设备是外网
        }
        #region 设备回连（新方案）

        // 设备绑定网络(家庭模式外网②绑定)
        static public void broadcast_bind(string deviceId, string ip, short port, string deviceName = "", bool bBeforBind = false, string hostId = "") //hostId只在家庭模式内网使用
        {
            // Nothing happens when the certificate check fails for deviceId: no TCP start and no
            // lookup thread.
            if (!Certificate.CheckHardwareCertificate(deviceId))
            {
                return;
            }
            if(deviceName.Contains("E192.168."))
            {
                DeviceManager.Manager.Device.StartTcp6004_2(ip);
            }
            int type = 0;
            int day = 0;
            string host = "";
            string ret = "";
            // The lookup runs on its own thread, which is not joined, so the bind below is sent
            // without waiting for it; the ref results land in these locals captured by the lambda.
            Thread th = new Thread(() =>
            {
                PC_CCDP.common.Tools.GetDevAuxiInfoList(true, deviceName, deviceId, ref ret, ref type, ref day, ref host, true, true, hostId);
            });
            th.Start();
            DeviceManager.Manager.Device.broadcast_bind(deviceId, ip, port, 1000, 2000);//(设备回连方案3.1)
        }

        // 【立即绑定方案1】一次性的绑定，只能发送一次。
        static public void broadcast_bind_once()
        {
            // Delegates directly to the DeviceManager device, with no certificate check as in
            // broadcast_bind.
            DeviceManager.Manager.Device.broadcast_bind_once();
        }

        #endregion 
    }
}
