/*
 * Reads a 4-byte title id at index 2, resolves it through PopupHelper with the caller's asIc flag,
 * and keeps the text for GetTitle.
 */
using static PC_Update.tools.YTool;

namespace LordaNix.popup
{
    public class Popup_10_1
    {
        private string mTitle;
        private string mReply;
        public void ReadHexContent(byte[] data, bool asIc)
        {
            var dataPosition = 2;

            var titleb = YArray.AtItem(data, dataPosition, 4);
            dataPosition += 4;
            var titleHex = YHex.BytesToHex(titleb);

            //title & content
            this.mReply = PopupHelper.GetTip_(titleHex, asIc);
            this.mTitle = this.mReply;
        }

        public string GetTitle()
        {
            return this.mTitle;
        }
    }
}
