/*
 * Parses a list-style popup packet into a title, a set of button ids and a list of entries, each
 * pairing a 4-byte id with ASCII text. All collected ids are then resolved through PopupHelper so
 * entries gain display text, and the results are kept for the getter methods. ReadHexContent must
 * run before the getters; until then they return null, except the list, which is empty.
 */
using System.Collections.Generic;
using System.Text;
using CCDPDeviceRefDll;
using LordaNix.PC_CCDP.device;
using static PC_Update.tools.YTool;

namespace LordaNix.popup
{
    public class Popup_0C
    {
        private string mReply;
        private readonly List<InnerItem> _items;
        private string mTitle;
        private List<string> mButtonIds;
        private Dictionary<string, AntistealTxt> mButtonmap;

        /// <summary>
        /// One list entry: Hex is the id as hex text, Ascii the text carried in the packet, and
        /// Text the name found for Hex, or null if none was found.
        /// </summary>
        public class InnerItem
        {
            public string Hex { get; set; }
            public string Text { get; set; }
            public string Ascii { get; set; }
        }


        public Popup_0C()
        {
            _items = new List<InnerItem>();
        }

        /// <summary>
        /// Layout from index 2: a 4-byte title id, a count byte and that many 4-byte button ids, a
        /// mode byte, and only for mode 1 a count byte followed by entries of a 4-byte id, a length
        /// byte and that many ASCII bytes. Example: two buttons and one entry with 3 text bytes
        /// take 4+1+8+1+1+4+1+3 = 23 bytes after index 2.
        /// </summary>
        public void ReadHexContent(byte[] data, bool asIc)
        {
            var dataPosition = 2;
            List<string> buttonIds = new List<string>();
            List<string> hexs = new List<string>();
            // Entries from the previous packet are dropped, so a packet whose mode is not 1 leaves
            // the list empty.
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
                    // Null bytes are trimmed from both ends of the text; if AtItem gives null, the
                    // text is empty.
                    var asciiBytes = YArray.AtItem(data, dataPosition, len);
                    dataPosition += len;
                    this._items.Add(new InnerItem
                    {
                        Hex = kid,
                        Ascii = asciiBytes != null ? Encoding.ASCII.GetString(asciiBytes).Trim('\0') : ""
                    });
                }
            }

            // hexs holds the title, button and entry ids, so one lookup covers all of them; asIc
            // is passed through unchanged.
            var dMaps = PopupHelper.GetTips(hexs, asIc);
            foreach (var inner in this._items)
            {
                var tip = YMap.GetValue(dMaps, inner.Hex);
                if (tip != null)
                {
                    inner.Text = tip.Name;
                }
            }

            // The title is resolved by a separate call rather than taken from dMaps.
            var dTitle = PopupHelper.GetTip_(titleId, asIc);

            this.mTitle = dTitle;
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
