/*
 * Parses a popup packet into a title, button ids and a list of entries that pair a 4-byte id with
 * ASCII text, then resolves the ids through PopupHelper to give the entries display names. The
 * title is looked up by a separate call, and all results stay in fields for the getters, so
 * ReadHexContent must run first.
 */
using System.Collections.Generic;
using System.Text;
using CCDPDeviceRefDll;
using LordaNix.PC_CCDP.CCDPCommon;
using LordaNix.PC_CCDP.device;
using static PC_Update.tools.YTool;

namespace LordaNix.popup
{
    public class Popup_0F
    {
        private string mReply;
        private string mTitle;
        private List<string> mButtonIds;
        private Dictionary<string, AntistealTxt> mButtonmap;

        /// <summary>
        /// Created once and cleared at the start of each parse, so GetListItems returns the same
        /// list object every time.
        /// </summary>
        private readonly List<InnerItem> _items = new List<InnerItem>();

        /// <summary>
        /// Text stays null when the lookup has no name for Hex.
        /// </summary>
        public class InnerItem
        {
            public string Hex { get; set; }
            public string Text { get; set; }
            public string Ascii { get; set; }
        }


        public Popup_0F()
        {
        }

        /// <summary>
        /// Layout from index 2: a 4-byte title id, a count byte with that many 4-byte button ids, a
        /// mode byte, and for mode 1 a count byte followed by entries of a 4-byte id, a length byte
        /// and that many ASCII bytes; other modes yield no entries.
        /// </summary>
        public void ReadHexContent(byte[] data, bool asIc)
        {
            var dataPosition = 2;
            List<string> buttonIds = new List<string>();
            List<string> hexs = new List<string>();
            this._items.Clear();

            var bufTitle = YArray.AtItem(data, dataPosition, 4);
            dataPosition += 4;
            var titleId = YHex.BytesToHex(bufTitle);
            hexs.Add(titleId);

            var countB = YArray.AtItem(data, dataPosition);
            dataPosition += 1;
            for (int i = 0; i < countB; i++)
            {
                var bufKeyid = YArray.AtItem(data, dataPosition, 4);
                dataPosition += 4;
                var bid = YHex.BytesToHex(bufKeyid);
                buttonIds.Add(bid);
                hexs.Add(bid);
            }

            var mode = YArray.AtItem(data, dataPosition);
            dataPosition += 1;
            if (mode == 1)
            {
                var countL = YArray.AtItem(data, dataPosition);
                dataPosition += 1;
                for (int i = 0; i < countL; i++)
                {
                    var bufKeyid = YArray.AtItem(data, dataPosition, 4);
                    dataPosition += 4;
                    var kid = YHex.BytesToHex(bufKeyid);
                    hexs.Add(kid);
                    var len = YArray.AtItem(data, dataPosition);
                    dataPosition += 1;
                    // The text is trimmed of null bytes at both ends; a null from AtItem gives
                    // empty text.
                    var asciiBytes = YArray.AtItem(data, dataPosition, len);
                    dataPosition += len;
                    this._items.Add(new InnerItem
                    {
                        Hex = kid,
                        Ascii = asciiBytes != null ? Encoding.ASCII.GetString(asciiBytes).Trim('\0') : ""
                    });
                }
            }

            // One lookup covers the title, button and entry ids, with asIc passed on unchanged.
            var dMaps = PopupHelper.GetTips(hexs, asIc);
            foreach (var inner in this._items)
            {
                var tip = YMap.GetValue(dMaps, inner.Hex);
                if (tip != null)
                {
                    inner.Text = tip.Name;
                }
            }

            var dTitle = PopupHelper.GetTip_(titleId, asIc);

            this.mTitle = dTitle;
            // Stores the button ids only; the title id is kept out of this list.
            this.mButtonIds = buttonIds;
            this.mButtonmap = dMaps;


        }

        public string GetTitle()
        {
            return this.mTitle;
        }


        public List<InnerItem> GetListItems()
        {
            return this._items;
        }

        public List<string> GetButtonIds()
        {
            return this.mButtonIds;
        }

        public Dictionary<string, AntistealTxt> GetButtonMap()
        {
            return this.mButtonmap;
        }
    }
}
