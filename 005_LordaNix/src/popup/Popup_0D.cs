/*
 * Parses a multi-group selection popup packet into a title, button ids and a list of groups, each
 * holding a 4-byte id and an ASCII value. When the content mode is 1, the ids are looked up
 * through PopupHelper so groups and title get display names, and the lookup map and content type
 * are kept for the getters. ReadHexContent must run before the getters.
 */
using System.Collections.Generic;
using System.Text;
using CCDPDeviceRefDll;
using LordaNix.PC_CCDP.device;
using static PC_Update.tools.YTool;

namespace LordaNix.popup
{
    public class Popup_0D
    {
        /*
        0x0D， 多组选择界面
        备注：类似选择打印机家族型号，然后展示每个型号的序列号。
        每组标题）+（N组下拉选单
         */
        private byte _mContentType;
        private string mReply;
        private readonly List<GroupItem> _mGroupItems;
        private string mTitle;
        private List<string> mButtonIds;
        private Dictionary<string, AntistealTxt> mButtonmap;

        /// <summary>
        /// GroupValue is the raw ASCII text from the packet; GroupText starts empty and takes the
        /// looked-up name of GroupId when one exists.
        /// </summary>
        public class GroupItem
        {
            public string GroupId { get; set; }
            public string GroupText { get; set; }
            public string GroupValue { get; set; }
        }


        public Popup_0D()
        {
            _mGroupItems = new List<GroupItem>();
        }

        /// <summary>
        /// Layout from index 2: a 4-byte title id, a count byte and that many 4-byte button ids, a
        /// mode byte, and for mode 1 a group count followed by groups of a 4-byte id, a length byte
        /// and that many ASCII bytes. Group text keeps any null bytes, since it is not trimmed.
        /// </summary>
        public void ReadHexContent(byte[] data)
        {

            var dataPosition = 2;
            // Despite its name, this list gathers every id to look up, that is title, button and
            // group ids, while keyIds alone becomes the stored button list.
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
            // Any mode other than 1 keeps the previous groups, content type and button map, and
            // stores the hex title id as the title.
            if (mode == 1)
            {
                _mContentType = mode;
                _mGroupItems.Clear();
                var count = YArray.AtItem(data, dataPosition);
                dataPosition += 1;
                for (int i = 0; i < count; i++)
                {
                    var bufGroupid = YArray.AtItem(data, dataPosition, 4);
                    dataPosition += 4;
                    var gid = YHex.BytesToHex(bufGroupid);
                    buttonIds.Add(gid);


                    var length = YArray.AtItem(data, dataPosition);
                    dataPosition += 1;

                    var bufValue = YArray.AtItem(data, dataPosition, length);
                    dataPosition += length;
                    var value = bufValue != null ? Encoding.ASCII.GetString(bufValue) : "";


                    this._mGroupItems.Add(new GroupItem
                    {
                        GroupId = gid,
                        GroupText = "",
                        GroupValue = value
                    });
                }

                var dMaps = PopupHelper.GetTips(buttonIds, false);
                // A null or empty lookup leaves every GroupText empty and the title as the hex id;
                // a title id missing from a non-empty map gives an empty title.
                if (dMaps != null && dMaps.Count > 0)
                {
                    var dTitle = YMap.GetValue(dMaps, titleId);
                    foreach (var item in this._mGroupItems)
                    {
                        var id = YMap.GetValue(dMaps, item.GroupId);
                        if (id != null)
                        {
                            item.GroupText = id.Name;
                        }
                    }

                    titleId = dTitle != null ? dTitle.Name : "";
                }
                // The map is stored even when it is null or empty.
                this.mButtonmap = dMaps;
            }

            this.mTitle = titleId;
            this.mButtonIds = keyIds;
        }

        public string GetTitle()
        {
            return this.mTitle;
        }



        public List<GroupItem> GetListItems()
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
