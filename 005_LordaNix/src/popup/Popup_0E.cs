/*
 * Parses a table popup packet into a title, button ids and rows of cells, where each cell holds a
 * 4-byte id plus the width and alignment of its column. For content mode 1, all ids are resolved
 * through PopupHelper so cells and title get display names, and the new rows replace the stored
 * table. The getters return what the latest call stored, so ReadHexContent must run first.
 */
using System.Collections.Generic;
using CCDPDeviceRefDll;
using LordaNix.PC_CCDP.device;
using static PC_Update.tools.YTool;

namespace LordaNix.popup
{
    public class Popup_0E
    {
        /*
        0x0E， 表格
        备注：以表格形式显示
        （标题)按钮N组
         */

        public class RowItem
        {
            /// <summary>
            /// Item is the cell id as hex text and Name its looked-up name; Width and Alignment are
            /// copied from the column headers, Width being a byte value widened to float.
            /// </summary>
            public string Item;
            public float Width;
            public int Alignment;
            public string Name;
        }

        /// <summary>
        /// Color is the raw byte sent before the row; Items has one entry per column.
        /// </summary>
        public class Row
        {
            public byte Color;
            public List<RowItem> Items;
        }

        private byte _mContentType;
        private string mReply;
        private List<Row> _mGroupItems;
        private string mTitle;
        private List<string> mButtonIds;
        private Dictionary<string, AntistealTxt> mButtonmap;


        public Popup_0E()
        {
            _mGroupItems = new List<Row>();
        }

        /// <summary>
        /// Layout from index 2: a 4-byte title id, a count byte and that many 4-byte button ids, a
        /// mode byte, then for mode 1 a column count, a row count, one width byte and one alignment
        /// byte per column, and for each row a color byte followed by one 4-byte id per column.
        /// Example: 2 columns and 3 rows take 1+1+2+2 header bytes, then 3 rows of 1+2*4 = 9 bytes,
        /// 33 bytes after the mode byte.
        /// </summary>
        public void ReadHexContent(byte[] data)
        {

            var dataPosition = 2;
            var buttonIds = new List<string>();
            var bufTitle = YArray.AtItem(data, dataPosition, 4);
            dataPosition += 4;
            var titleId = YHex.BytesToHex(bufTitle);
            buttonIds.Add(titleId);
            var keyIds = new List<string>();
            var countB = YArray.AtItem(data, dataPosition);
            dataPosition += 1;
            for (int i = 0; i < countB; i++)
            {
                var bufKeyid = YArray.AtItem(data, dataPosition, 4);
                dataPosition += 4;
                var keyid = YHex.BytesToHex(bufKeyid);
                keyIds.Add(keyid);
                buttonIds.Add(keyid);
            }

            var mode = YArray.AtItem(data, dataPosition);
            dataPosition += 1;
            // Stored first so that any path that does not reach the lookup keeps the hex id as the
            // title.
            this.mTitle = titleId;
            if (mode == 1)
            {
                _mContentType = mode;

                var column = YArray.AtItem(data, dataPosition);
                dataPosition += 1;
                var rowcb = YArray.AtItem(data, dataPosition);
                dataPosition += 1;

                var widthlist = new List<int>();
                // All widths come before all alignments, as two separate runs rather than
                // interleaved per column.
                for (int i = 0; i < column; i++)
                {
                    var width = YArray.AtItem(data, dataPosition);
                    dataPosition += 1;
                    widthlist.Add(width);
                }
                var listalignment = new List<int>();
                for (int i = 0; i < column; i++)
                {
                    var alignment = YArray.AtItem(data, dataPosition);
                    dataPosition += 1;
                    listalignment.Add(alignment);
                }

                // Rows build in a fresh list, so the stored table stays in place until the lookup
                // returns a map.
                var items = new List<Row>();
                for (int i = 0; i < rowcb; i++)
                {
                    var color = YArray.AtItem(data, dataPosition);
                    dataPosition += 1;

                    var row = new Row
                    {
                        Color = color,
                        Items = new List<RowItem>()
                    };
                    for (int j = 0; j < column; j++)
                    {
                        var bufValue = YArray.AtItem(data, dataPosition, 4);
                        dataPosition += 4;
                        var value = YHex.BytesToHex(bufValue);
                        row.Items.Add(new RowItem
                        {
                            Width =
                                widthlist[j],
                            Item =
                                value,
                            Alignment = listalignment[j]
                        });
                        // Cell ids join the lookup list, which already holds the title and button
                        // ids.
                        buttonIds.Add(value);
                    }
                    items.Add(row);
                }

                var dMaps = PopupHelper.GetTips(buttonIds, false);
                // Rows and title are replaced only when the lookup is not null. Otherwise the
                // previous table remains and the title holds the hex id.
                if (dMaps != null)
                {
                    var dTitle = YMap.GetValue(dMaps, titleId);

                    foreach (var row in items)
                    {
                        foreach (var item in row.Items)
                        {
                            var value = YMap.GetValue(dMaps, item.Item);
                            if (value != null)
                            {
                                item.Name = value.Name;
                            }
                        }
                    }

                    // A title id absent from the map gives an empty title, not the hex id.
                    this.mTitle = dTitle != null ? dTitle.Name : "";

                    this._mGroupItems = items;
                }

                // Assigned even when null, unlike the rows.
                this.mButtonmap = dMaps;
            }

            // Only the button ids are stored, not the title or cell ids gathered for the lookup.
            this.mButtonIds = keyIds;
        }

        public string GetTitle()
        {
            return this.mTitle;
        }


        public List<Row> GetListItems()
        {
            return this._mGroupItems;
        }

        public List<string> GetButtonIds()
        {
            return this.mButtonIds;
        }

        public Dictionary<string, AntistealTxt> GetButtonMap()
        {
            return this.mButtonmap;
        }

        public byte GetContentType()
        {
            return this._mContentType;
        }
    }
}
