/*
 * Turns a popup message frame into its message text, button ids and the resolved texts for all of
 * them. ReadHexContent reads every id as a hex string, takes the message text from
 * PopupHelper.GetTip_ with the asIc flag, and resolves the message id and every button id together
 * through PopupHelper.GetTips. The getters return what the last ReadHexContent call stored, or
 * null before any call.
 */
using LordaNix.PC_CCDP.device;
using static PC_Update.tools.YTool;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LordaNix.popup
{
    public class Popup_01
    {
        // ja11. 显示文本提示框
        private string mTextContent;
        private List<string> mButtonTxtIds;
        private Dictionary<string,AntistealTxt> mButtonIds;

        public void ReadHexContent( byte[] data, bool asIc )
        {
            int ptr = 2;
            List<string> txtIds = new List<string>();
            byte[] txtIdsByte = YArray.AtItem( data, ptr, 4 );
            ptr += 4;
            string txtId = YHex.BytesToHex( txtIdsByte, 0, -1 );
            txtIds.Add( txtId );
            byte btnCount = YArray.AtItem( data, ptr );
            ptr++;
            List<string> btnTxtIds = new List<string>();
            // Button ids follow the count byte back to back: with a count of 2 they sit at offsets
            // 7 and 11, so the frame spans 15 bytes.
            for (int i = 0; i < btnCount; i++)
            {
                byte[] btnBtyeId = YArray.AtItem( data, ptr, 4 );
                ptr += 4;
                string btnId = YHex.BytesToHex( btnBtyeId, 0, -1 );
                btnTxtIds.Add( btnId );
                txtIds.Add( btnId );
            }
            string tip = PopupHelper.GetTip_( txtId, asIc );
            mTextContent = tip;
            mButtonTxtIds = btnTxtIds;
            Dictionary<string,AntistealTxt> ctrlTxtList = PopupHelper.GetTips( txtIds, asIc );
            mButtonIds = ctrlTxtList;
        }


        public string getTextContent()
        {
            return mTextContent;
        }

        public List<string> getTextIds()
        {
            return mButtonTxtIds;
        }

        public Dictionary<string, AntistealTxt> getControls()
        {
            return mButtonIds;
        }
    }
}
