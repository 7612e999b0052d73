/*
 * Parses a popup-9 progress frame. Subtype 0xFF only raises POP09Notify, while other subtypes read
 * a title ID and an optional percentage, and 0x00 and 0x01 then raise POP09Notify2. Title and
 * progress are read back through the getters.
 */
using CCDPDeviceRefDll;
using static PC_Update.tools.YTool;
using System;
using System.Runtime.InteropServices;

namespace LordaNix.popup
{
    unsafe public class Popup_09
    {
        private String mTitle;
        private int mProgress;

        public void ReadHexContent(Byte[] data, bool asIc) {
            int r = 2;

            byte subType = YArray.AtItem(data, r);
            r++;

            // 0xFF carries no title, so mTitle and mProgress keep their earlier values.
            if (subType == 0xFF)
            {
                unsafe
                {
                    sbyte* pPopup9 = (sbyte*)Marshal.StringToHGlobalAnsi("").ToPointer();
                    ListenerManager.manager().NoticeNotify(NotifyCmd.POP09Notify, true, pPopup9);
                }
            }
            else
            {
                string titleid = YHex.BytesToHex(YArray.AtItem(data, r, 4), 0, -1);
                r += 4;
                mTitle = PopupHelper.GetTip_(titleid, asIc);


                int cur_percent = 0;

                // Only 0x01 carries a percentage byte, at offset 7; the other subtypes reset
                // progress to 0.
                if (subType == 0x01)
                {
                    cur_percent = YArray.AtItem(data, r);
                    r++;
                }

                mProgress = cur_percent;


                if (subType == 0x00 || subType == 0x01)
                {
                    unsafe
                    {
                        sbyte* pPopup9_2 = (sbyte*)Marshal.StringToHGlobalAnsi("").ToPointer();
                        ListenerManager.manager().NoticeNotify(NotifyCmd.POP09Notify2, true, pPopup9_2);
                    }
                }
            }
        }

        public String GetTitle()
        {
            return mTitle;
        }

        public int GetProgress()
        {
            return mProgress;
        }

        /// <summary>
        /// Reads the same subtype byte at offset 2 that ReadHexContent branches on, without parsing
        /// the rest of the frame.
        /// </summary>
        public static int GetSubFunction(byte[] buffer)
        {
            int r = 2;

            return YArray.AtItem(buffer, r);
        }
    }
}
