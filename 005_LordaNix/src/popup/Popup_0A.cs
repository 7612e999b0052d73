/*
 * Reads the 4-byte title ID at offset 2 of a popup-A frame and stores its looked-up text as both
 * reply and title; only the title is exposed.
 */
using static PC_Update.tools.YTool;
using System;

namespace LordaNix.popup
{
    public class Popup_0A
    {
        private String mTitle;
        private String mReply;

        public void ReadHexContent(Byte[] data, bool asIc)
        {
            int r = 2;
            String titleid = YHex.BytesToHex(YArray.AtItem(data, r, 4), 0, -1);
            mReply = PopupHelper.GetTip_(titleid, asIc);
            mTitle = mReply;
        }

        public String GetTitle()
        {
            return mTitle;
        }
    }
}
