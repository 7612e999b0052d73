/*
 * Parses a popup-7 frame into a title, button text IDs and either a menu (subtype 0x01) or a table
 * (0x04) of rows, columns and free strings. Each 4-byte ID is turned into hex and looked up as
 * text through PopupHelper. All the IDs are also gathered into one lookup table kept for the GUI.
 * Results stay in fields until the next frame and are read through the getters.
 */
using LordaNix.PC_CCDP.device;
using static PC_Update.tools.YTool;
using System;
using System.Collections.Generic;
using System.Text;

namespace LordaNix.popup
{
    unsafe public class Popup_07
    {
        /// <summary>
        /// RowClick holds the flag byte that follows each row ID in the frame.
        /// </summary>
        public class RowItem
        {
            public String RowId { get; set; }
            public String RowText { get; set; }
            public Byte RowClick { get; set; }
        }
        public class ColumnItem
        {
            public String ColumnId { get; set; }
            public String ColumnText { get; set; }
        }
        public class GroupItem
        {
            public String GroupId { get; set; }
            public String GroupText { get; set; }
            public String GroupValue { get; set; }
        }

        private String mTitle;
        private List<RowItem> mRowItems;
        private List<ColumnItem> mColItems;
        private List<String> mStringItems;

        private List<string> mButtonTxtIds;
        private Dictionary<string, AntistealTxt> mButtonIds;

        /// <summary>
        /// The layout from offset 2 is: a 4-byte title ID, a text count, that many 4-byte IDs, a
        /// subtype byte, then the subtype body. For a table with one text, 2 rows and 3 columns,
        /// the subtype sits at 11 and the counts at 12 and 13. Rows then take 14–23, columns take
        /// 24–35, and the strings start at 36.
        /// </summary>
        public void ReadHexContent(Byte[] data)
        {
            int r = 2;

            List<string> all_ids = new List<string>();
            byte[] title_byte_arr = YArray.AtItem(data, r, 4);
            r += 4;
            string title_id = YHex.BytesToHex(title_byte_arr, 0, -1);
            all_ids.Add(title_id);
            this.mTitle = PopupHelper.GetTip_(title_id, false);


            List<string> buttonTxtIds = new List<string>();
            byte textCount = YArray.AtItem(data, r);
            r++;
            for (int i = 0; i < textCount; ++i)
            {
                byte[] raw_bytes = YArray.AtItem(data, r, 4);
                r += 4;
                string id = YHex.BytesToHex(raw_bytes, 0, -1);
                buttonTxtIds.Add(id);
                all_ids.Add(id);
            }

            Byte subType = YArray.AtItem(data, r);
            r++;
            // popup7_menu
            if (subType == 0x01)
            {
                Byte subCount = YArray.AtItem(data, r);
                r++;

                // Each menu row is a 4-byte ID followed by one flag byte.
                List<RowItem> mRowItems = new List<RowItem>();
                for (int i = 0; i < subCount; ++i)
                {
                    Byte[] buttonIdInBytes = YArray.AtItem(data, r, 4);
                    r += 4;
                    Byte betterBeBold = YArray.AtItem(data, r);
                    r++;
                    string hex = YHex.BytesToHex(buttonIdInBytes, 0, -1);
                    all_ids.Add(hex);
                    mRowItems.Add(new RowItem() { RowId = YHex.BytesToHex(buttonIdInBytes, 0, -1), RowText = PopupHelper.GetTip_(hex, false), RowClick = betterBeBold });
                }
                // Menu strings stop two bytes before the end of the frame, so those last two bytes
                // are not included.
                byte[] raw = YArray.AtItem(data, r, data.Length - r - 2);
                String[] strs = (raw != null ? Encoding.ASCII.GetString(raw) : "").Split('\0');

                List<String> strings = new List<String>();
                strings.AddRange(strs);

                this.mRowItems = mRowItems;
                // A menu has no columns, so any earlier column list is cleared.
                this.mColItems = null;
                this.mStringItems = strings;
            }
            else if (subType == 0x04)
            {
                Byte subCount = YArray.AtItem(data, r);
                r += 1;
                Byte colCount = YArray.AtItem(data, r);
                r += 1;

                List<RowItem> rowList = new List<RowItem>();
                for (int i = 0; i < subCount; ++i)
                {
                    Byte[] aBuffer = YArray.AtItem(data, r, 4);
                    r += 4;
                    Byte betterBeBold = YArray.AtItem(data, r);
                    r += 1;
                    string rowId = YHex.BytesToHex(aBuffer, 0, -1);
                    all_ids.Add(rowId);
                    rowList.Add(new RowItem() { RowId = YHex.BytesToHex(aBuffer, 0, -1), RowText = PopupHelper.GetTip_(rowId, false), RowClick = betterBeBold });
                }

                List<ColumnItem> colList = new List<ColumnItem>();
                for (int j = 0; j < colCount; ++j)
                {
                    Byte[] aBuffer = YArray.AtItem(data, r, 4);
                    r += 4;
                    string columnId = YHex.BytesToHex(aBuffer, 0, -1);
                    all_ids.Add(columnId);
                    colList.Add(new ColumnItem() { ColumnId = YHex.BytesToHex(aBuffer, 0, -1), ColumnText = PopupHelper.GetTip_(columnId, false) });
                }
                // Table strings run to the very end of the frame and are split on nulls.
                byte[] raw = YArray.AtItem(data, r, data.Length - r);
                String[] strs = (raw != null ? Encoding.ASCII.GetString(raw) : "").Split('\0');

                List<String> strings = new List<String>();
                strings.AddRange(strs);

                this.mRowItems = rowList;
                this.mColItems = colList;
                this.mStringItems = strings;

            }
            // Any other subtype leaves the earlier rows, columns and strings in place, while the
            // button IDs and the lookup table are replaced for every frame.
            this.mButtonTxtIds = buttonTxtIds;
            Dictionary<String, AntistealTxt> dic = PopupHelper.GetTips(all_ids, false);
            this.mButtonIds = dic;
        }

        public String GetTitle()
        {
            return mTitle;
        }

        public List<RowItem> GetRowItems()
        {
            return mRowItems;
        }

        public List<ColumnItem> GetColItems()
        {
            return mColItems;
        }

        public List<String> GetStringItems()
        {
            return mStringItems;
        }

        public List<String> GetButtonTxts()
        {
            return mButtonTxtIds;
        }

        public Dictionary<String, AntistealTxt> GetButtonIds()
        {
            return mButtonIds;
        }
    }
}
