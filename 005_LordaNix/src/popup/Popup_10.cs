/*
 * Reads a 4-byte title id at index 2 of a packet and looks up its text, which GetTitle then
 * returns.
 */
using static PC_Update.tools.YTool;

namespace LordaNix.popup
{
    public class Popup_10
    {
        public static string UrlCn = "http://helpcenter.example/cn/problem-answer/";
        public static string UrlEn = "http://helpcenter.example/en/problem-answer/";


        private string mReply;
        private string mUrl;
        private string mTitle;

        public Popup_10()
        {
        }

        public void ReadHexContent(byte[] data)
        {
            var dataPosition = 2;


            var titleb = YArray.AtItem(data, dataPosition, 4);
            dataPosition += 4;
            var titleHex = YHex.BytesToHex(titleb);

            //title & content
            this.mReply = PopupHelper.GetTip_(titleHex, false);
            // Reply and title hold the same looked-up string, and the lookup always uses false for
            // its second argument.
            this.mTitle = this.mReply;
        }

        public string GetUrl()
        {
            return this.mUrl;
        }

        public string GetTitle()
        {
            return this.mTitle;
        }
    }
}
