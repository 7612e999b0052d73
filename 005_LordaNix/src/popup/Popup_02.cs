/*
 * Turns a popup message frame into its message text, button ids and the resolved texts for all of
 * them, using the same layout as Popup_01 but with no asIc choice. Every id is resolved in one
 * PopupHelper.GetTips call with false, and the message text is the Name of the entry under the
 * message id. The getters return what the last ReadHexContent call stored.
 */
using LordaNix.PC_CCDP.device;
using static PC_Update.tools.YTool;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LordaNix.popup
{
    public class Popup_02
    {
        // ja12. 显示文本提示框
        private string mTextContent;
        private List<string> mButtonTxtIds;
        private Dictionary<string,AntistealTxt> mButtonIds;


        public void ReadHexContent( byte[] data )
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
            for (int i = 0; i < btnCount; i++)
            {
                byte[] btnBtyeId = YArray.AtItem( data, ptr, 4 );
                ptr += 4;
                string btnId = YHex.BytesToHex( btnBtyeId, 0, -1 );
                btnTxtIds.Add( btnId );
                txtIds.Add( btnId );
            }
            Dictionary<string,AntistealTxt> ctrlTxtList = PopupHelper.GetTips( txtIds, false );
            // A message id with no entry in the result leaves the text empty rather than null.
            AntistealTxt ati = YMap.GetValue( ctrlTxtList, txtId, null );
            string _content = (ati != null ? ati.Name : "");
            mTextContent = _content;
            mButtonTxtIds = btnTxtIds;
            mButtonIds = ctrlTxtList;
        }
        public string getTextContent()
        {
            return mTextContent;
        }

        /// <summary>
        /// Holds only the button ids; the message id is not in this list, though it is a key in the
        /// dictionary from getControls.
        /// </summary>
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
