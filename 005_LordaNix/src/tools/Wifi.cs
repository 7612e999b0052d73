/*
 * Parses Wi-Fi related replies into simple objects. JSON replies carry a "status" field: only "ok"
 * yields data, and the scan list comes back as WifiInfo items whose names arrive hex-encoded.
 * Comma-separated messages are split by position into strength records through YArray.AtItem, with
 * "" or "0" passed as the fallback for each field. DeviceInfo is a plain field holder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LordaNix.PC_CCDP.json;
using static PC_Update.tools.YTool;
using RestSharp.Deserializers;

namespace LordaNix.tools {
    public class WifiStrength
    {
        public string voltageH;
        public string voltageL;
        public string isBios;
    }
    public class WifiStrengthID
    {
        public string voltageH;
        public string voltageL;
        public string strength;
        public string isBios;
        public string id;
    }

    public class Wifi
    {
        /// <summary>
        /// Returns null for status "error" or "nothing", any other status, or an "ok" reply without
        /// "items". An empty items array gives an empty list.
        /// </summary>
        public static List<WifiInfo> GetWifiInfoList(String wifiString)
        {
            JsonObject json = new JsonObject(wifiString);
            string status = json.Get("status");
            if (status == "error" || status == "nothing")
            {
                return null;
            }
            else if (status == "ok")
            {
                JsonArray arrays = json.GetArray("items");
                if (arrays != null)
                {
                    List<WifiInfo> wifiInfos = new List<WifiInfo>();
                    for (int i = 0; i < arrays.Length(); ++i)
                    {
                        JsonObject obj = arrays.GetObject(i);
                        // Names are hex strings of UTF-8 bytes, so "414243" decodes to "ABC". This
                        // also carries non-ASCII network names.
                        byte[] hwNameSsidBy = YHex.HexToBytes(obj.Get("name"));
                        string strName = Encoding.UTF8.GetString(hwNameSsidBy);
                        // Passes 0 as the fallback for the strength.
                        int strength = obj.GetInt("strength", 0);
                        wifiInfos.Add(new WifiInfo(){Name = strName,Strength = strength});
                    }
                    return wifiInfos;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the "connected" value only when status is "ok", and otherwise the literal
        /// "error". A connected value that is itself "error" therefore cannot be told apart.
        /// </summary>
        public static string GetWifiConnectedInfo(string wifiString)
        {
            JsonObject json = new JsonObject(wifiString);
            if (json.Get("status") == "ok")
            {
                return (json.Get("connected"));
            }
            return "error";
        }
        public static string GetWifiStatus(string wifiString)
        {
            JsonObject json = new JsonObject(wifiString);
            return json.Get("status");
        }

        /// <summary>
        /// Reads positions 2 to 4 and skips the first two, so "7,80,3.3,1.2,1" gives voltageH
        /// "3.3", voltageL "1.2" and isBios "1".
        /// </summary>
        public static WifiStrength GetWifiStrength(string msg)
        {
           var fields = msg.Split(",".ToCharArray());
            var voltageH = YArray.AtItem(fields, 2, "");
            var voltageL = YArray.AtItem(fields,3, "");
            var isBios = YArray.AtItem(fields,4, "0");
            return new WifiStrength() { voltageH = voltageH, voltageL = voltageL,isBios = isBios };
        }

        /// <summary>
        /// Same layout as GetWifiStrength but also keeps position 0 as id and position 1 as
        /// strength. "7,80,3.3,1.2,1" gives id "7" and strength "80".
        /// </summary>
        public static WifiStrengthID GetWifiStrengthID(string msg)
        {
            var fields = msg.Split(",".ToCharArray());

            var id = YArray.AtItem(fields, 0, "");
            var strength = YArray.AtItem(fields, 1, "");
            var voltageH = YArray.AtItem(fields, 2, "");
            var voltageL = YArray.AtItem(fields, 3, "");
            var bios = YArray.AtItem(fields, 4, "0");
            return new WifiStrengthID() { id = id, strength = strength, voltageH = voltageH, voltageL = voltageL, isBios = bios };
        }
    }


    /// <summary>
    /// Plain field holder that nothing in these files fills or reads; deviceName is kept alongside
    /// its raw bytes and an ASCII form.
    /// </summary>
    public class DeviceInfo
    {
        public string deviceId;
        public string deviceName;
        public string ip;
        public string port;
        public string wifiS;
        public string stm8;
        public byte[] deviceNameBytes;
        public string deviceNameAscii;
        public string fpga;
    }
}
