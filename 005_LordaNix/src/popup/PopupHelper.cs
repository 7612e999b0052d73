/*
 * Wraps lookups of diagnosis resource text by supid through MResource, checks an OBD connection
 * flag in a reply buffer, and asks the device manager to connect to an OBD address given as dotted
 * parts.
 */
using LordaNix.PC_CCDP.device;
using static LordaNix.PC_CCDP.device.DiagnosisResource;
using static PC_Update.tools.YTool;
using System;
using System.Collections.Generic;

namespace LordaNix.popup
{
    public class PopupHelper
    {
        public static String GetTip_(String supid, bool asIc)
        {
            return MResource.QueryNameFromSupid(supid);
        }

        public static AntistealTxt GetTipAntisteal(string supid, bool asIc)
        {
            return MResource.QueryFromSupid(supid);
        }

        /// <summary>
        /// The list overloads get a dictionary from MResource for a whole batch of supids in one
        /// call.
        /// </summary>
        public static Dictionary<String, String> GetTips_(List<String> supids, bool asIc)
        {
            return MResource.QueryNameFromSupid(supids);
        }

        public static Dictionary<String, AntistealTxt> GetTips(List<String> supids, bool asIc)
        {
            return MResource.QueryFromSupid(supids);
        }

        /// <summary>
        /// OBD连接状态
        /// </summary>
        /// <returns></returns>
        public static Boolean GetOBDConnectStatus(Byte[] buffer)
        {
            int o = 0;
            o += 4;
            // Returns false when YArray.InItem gives -1 for 0x60 within what YArray.AtItem takes
            // from offset 4 with 30 as its third argument.
            if (YArray.InItem(YArray.AtItem(buffer, o, 30), 0x60) == -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 连接到OBD ADDRESS
        /// </summary>
        /// <param name="address"></param>
        public static void ConnectToOBD(string address)
        {
            // The address is split on dots and each of the first four positions is read with
            // YArray.AtItem, given 0000 as its third argument; a null address throws
            // NullReferenceException at Split.
            String[] parts = address.Split(".".ToCharArray());
            DeviceManager.Manager.Device.business_connect_obd(YArray.AtItem(parts, 0, "0000"),
                YArray.AtItem(parts, 1, "0000"),
                YArray.AtItem(parts, 2, "0000"),
                YArray.AtItem(parts, 3, "0000"));
        }
    }
}
