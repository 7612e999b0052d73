/*
 * Parses a popup-6 frame: a list of 4-byte button text IDs, then, for subtype 0x01, group IDs
 * whose values arrive as null-separated ASCII strings at the end of the frame. All IDs are
 * resolved to texts through PopupHelper.GetTips, group texts are filled from the result, and two
 * GUI notifications are raised. The getters expose the lists and the lookup table.
 */
using CCDPDeviceRefDll;
using LordaNix.PC_CCDP.device;
using static PC_Update.tools.YTool;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace LordaNix.popup
{
    public class Popup_06
    {
        /// <summary>
        /// One display row: GroupId is the 4-byte ID in hex, GroupText its looked-up name, and
        /// GroupValue the string sent in the frame.
        /// </summary>
        public class GroupItem
		{
			public string GroupId
			{
				get;
				set;
			}

			public string GroupText
			{
				get;
				set;
			}

			public string GroupValue
			{
				get;
				set;
			}
		}

        private List<Popup_06.GroupItem> mTextLists;
        private List<string> mButtonTxtIds;
        private Dictionary<string, AntistealTxt> mButtonIds;

        /// <summary>
        /// Offsets start at 2, where the byte gives the count of 4-byte button IDs. Frames whose
        /// subtype is not 0x01 store nothing.
        /// </summary>
        public unsafe void ReadHexContent(Byte[] data)
        {
            int r = 2;
            List<string> all_ids = new List<string>();
            List<string> buttonTxtIds = new List<string>();

            byte bCount = YArray.AtItem(data, r);
            r++;
            for (int i = 0; i < bCount; ++i)
            {
                byte[] raw_bytes = YArray.AtItem(data, r, 4);
                r += 4;
                string id = YHex.BytesToHex(raw_bytes, 0, -1);
                buttonTxtIds.Add(id);
                all_ids.Add(id);
            }

            byte subType = YArray.AtItem(data, r);
            r++;
            // popup6_display
            if (subType == 0x01)
            {
                List<GroupItem> mGroupItems = new List<GroupItem>();
                byte gCount = YArray.AtItem(data, r);
                r++;
                for (int j = 0; j < gCount; ++j)
                {
                    byte[] groupIdBytes = YArray.AtItem(data, r, 4);
                    r += 4;
                    string groupid = YHex.BytesToHex(groupIdBytes, 0, -1);
                    all_ids.Add(groupid);
                    mGroupItems.Add(new GroupItem() { GroupId = groupid, GroupText = "", GroupValue = "" });
                }
                // The rest of the frame is split on nulls and group i takes string i. For example,
                // "12\0ON" gives the first group "12" and the second "ON".
                byte[] raw = YArray.AtItem(data, r, data.Length - r);
                String[] strs = (raw != null ? Encoding.ASCII.GetString(raw) : "").Split('\0');
                foreach (var item in mGroupItems) {
                    item.GroupValue = YArray.AtItem(strs, mGroupItems.IndexOf(item), "");
                }

                this.mButtonTxtIds = buttonTxtIds;
                Dictionary<String, AntistealTxt> dic = PopupHelper.GetTips(all_ids, false);

                this.mButtonIds = dic;
                // With no lookup result, no notification is raised and mTextLists keeps its old
                // list, although the button IDs and the table are already replaced.
                if (dic != null)
                {
                    unsafe
                    {
                        sbyte* pPopup6 = (sbyte*)Marshal.StringToHGlobalAnsi("").ToPointer();
                        ListenerManager.manager().NoticeNotify(NotifyCmd.POP06Notify, true, pPopup6);
                    }
                    foreach (var item in mGroupItems)
                    {
                        item.GroupText = YMap.GetValue(dic, item.GroupId, null)?.Name ?? "";
                    }
                    // mTextLists is replaced only between the two notifications, so a POP06Notify
                    // listener still sees the previous list.
                    this.mTextLists = mGroupItems;
                    unsafe
                    {
                        sbyte* pPopup6_2 = (sbyte*)Marshal.StringToHGlobalAnsi("").ToPointer();
                        ListenerManager.manager().NoticeNotify(NotifyCmd.POP06Notify2, true, pPopup6_2);
                    }
                }
            }
        }

        public List<GroupItem> getTextLists()
        {
            return mTextLists;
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
