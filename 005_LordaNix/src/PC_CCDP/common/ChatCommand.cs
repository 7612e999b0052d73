/*
 * Holds the shared string and integer codes used for chat: result words, conversation category
 * numbers, transfer modes, message type identifiers, group member operations, media and mention
 * kinds, and command message types. The app key and secret are private constants that are reached
 * only through AppKey and AppSecret. Group numbers are classified by comparing them against two
 * benchmarks, so the same id can satisfy IsSupportGroup and also one of the narrower sale or tech
 * checks. The nested H5Command groups command name strings under FromJs and ToJs, and its
 * JavascriptParameter turns a parameter dictionary into JSON text.
 */
using LordaNix.PC_CCDP.json;
using System.Collections.Generic;

namespace LordaNix.PC_CCDP.common
{
    public class ChatCommand
    {
        /// <summary>
        /// Result words are static readonly, so callers can read them but cannot reassign them.
        /// </summary>
        public static readonly string ChatResultOk = "success";
        public static readonly string ChatResultFailed = "failed";

        /// <summary>
        /// Conversation category codes run from 1 to 8 with no gaps, so any mapping to or from
        /// these categories depends on these exact numbers.
        /// </summary>
        public static readonly int ChatCategoryPrivate = 1;
        public static readonly int ChatCategoryDiscussion = 2;
        public static readonly int ChatCategoryGroup = 3;
        public static readonly int ChatCategoryChatRoom = 4;
        public static readonly int ChatCategoryCustomerService = 5;
        public static readonly int ChatCategorySystem = 6;
        public static readonly int ChatCategoryMc = 7;
        public static readonly int ChatCategoryMp = 8;

        /// <summary>
        /// Transfer mode codes run from 1 to 3. Only the numbers are defined here; what each mode
        /// does is up to the code that reads them.
        /// </summary>
        public static readonly int ChatTransferTypeJustSend = 1;
        public static readonly int ChatTransferTypeCacheOnServer = 2;
        public static readonly int ChatTransferTypeCacheOnServerAndPush = 3;

        /// <summary>
        /// Message type identifiers are exact string values. All of them except ChatHex carry the
        /// "RC:" prefix.
        /// </summary>
        public static readonly string ChatTxtMsg = "RC:TxtMsg";
        public static readonly string ChatReadNtf = "RC:ReadNtf";
        public static readonly string ChatImgMsg = "RC:ImgMsg";
        public static readonly string ChatVcMsg = "RC:VcMsg";
        public static readonly string ChatImgTextMsg = "RC:ImgTextMsg";
        public static readonly string ChatFileMsg = "RC:FileMsg";
        public static readonly string ChatLbsMsg = "RC:LBSMsg";
        public static readonly string ChatInfoNtf = "RC:InfoNtf";
        public static readonly string ChatProfileNtf = "RC:ProfileNtf";
        public static readonly string ChatCmdNtf = "RC:CmdNtf";
        public static readonly string ChatCmdMsg = "RC:CmdMsg";
        public static readonly string ChatContactNtf = "RC:ContactNtf";
        public static readonly string ChatGrpNtf = "RC:GrpNtf";
        public static readonly string ChatDizNtf = "RC:DizNtf";
        public static readonly string ChatHex = "APP:HEX";
        public static readonly string ChatYhMsg = "RC:YHMsg";

        /// <summary>
        /// Group member operation names come in pairs: an action and the operation that reverses
        /// it.
        /// </summary>
        public static readonly string ChatAddGroupMember = "AddGroupMember";
        public static readonly string ChatRemoveGroupMember = "RemoveGroupMember";

        public static readonly string ChatBanGroupMember = "BanGroupMember";
        public static readonly string ChatLiftBanGroupMember = "LiftBanGroupMember";

        /// <summary>
        /// Field names and values differ here: ChatConfineGroupMember holds "ConfinedGroupMember"
        /// and ChatSetGroupAdvocate holds "SetGroupLord", so search by the value when tracing where
        /// one is used.
        /// </summary>
        public static readonly string ChatConfineGroupMember = "ConfinedGroupMember";
        public static readonly string ChatLiftConfinmentGroupMember = "LiftConfinedGroupMember";

        public static readonly string ChatSetGroupAdvocate = "SetGroupLord";

        /// <summary>
        /// Media kind codes run from 1 to 4 and mention modes from 1 to 2; only the numbers are
        /// fixed here.
        /// </summary>
        public static readonly int ChatMediaImage = 1;
        public static readonly int ChatMediaAudio = 2;
        public static readonly int ChatMediaVideo = 3;
        public static readonly int ChatMediaFile = 4;

        public static readonly int ChatMentionedAll = 1;
        public static readonly int ChatMentionedUsers = 2;

        // private,group,discuss 操作消息
        public static readonly string CmdMessageTypePrivateGroupCreate = "CMD_REFESHGROUPINFO";
        public static readonly string CmdMessageTypePrivateGroupDismiss = "CMD_SERVICE_CLOSE_BY_SERVER";

        /// <summary>
        /// These constants are private, and the only way out is through AppKey and AppSecret below.
        /// Changing a value here therefore changes what every caller receives.
        /// </summary>
        private const string AppKeyRunning = "YOUR_APP_KEY";
        private const string AppSecretRunning = "YOUR_APP_SECRET";

        // 群组的benchmark
        // 以下，( 100000000 ~ 199999999 ) 是销售顾问，200000000 以上是技术支持
        public static readonly int PrivateSaleGroupBenchmark = 100000000;
        /// <summary>
        /// The tech benchmark is also the exclusive upper bound of the sale range in
        /// IsSaleSupportGroup.
        /// </summary>
        public static readonly int PrivateTechGroupBenchmark = 200000000;

        public static string AppKey()
        {
            return AppKeyRunning;
        }

        public static string AppSecret()
        {
            return AppSecretRunning;
        }

        public static bool IsSupportGroup(int groupId)
        {
            // Only the lower benchmark is checked, so sale groups and tech groups both count. For
            // example, 150000000 and 250000000 both return true, while 99999999 returns false.
            return groupId >= PrivateSaleGroupBenchmark;
        }

        /// <summary>
        /// For example, 150000000 returns true here and false from IsTechSupportGroup.
        /// </summary>
        public static bool IsSaleSupportGroup(int groupId)
        {
            // 100000000 is the first sale group; 200000000 is the first tech group.
            return groupId >= PrivateSaleGroupBenchmark && groupId < PrivateTechGroupBenchmark;
        }

        /// <summary>
        /// There is no upper bound, so every id from the tech benchmark up to int.MaxValue is a
        /// tech group.
        /// </summary>
        public static bool IsTechSupportGroup(int groupId)
        {
            // The bound is inclusive, so 200000000 is the first tech group.
            return groupId >= PrivateTechGroupBenchmark;
        }

        /// <summary>
        /// Nested holder for the command name strings, split into the FromJs and ToJs classes, plus
        /// the JSON parameter builder.
        /// </summary>
        public class H5Command
        {
            public class FromJs
            {
                public FromJs()
                {
                }

                /// <summary>
                /// These are plain public static fields, not readonly, so any code can reassign
                /// them at run time. The command text is the string value, not the field name; for
                /// example, CommandStartScreenshoot holds "cmdStartScreenshot".
                /// </summary>
                public static string CommandLoginRong = "cmdLoginRong";
                public static string CommandSendRong = "cmdSendRong";
                public static string CommandReceiveRong = "cmdReceiveRong";
                public static string CommandRongUnread = "cmdRongUnread";
                public static string CommandRongPicture = "cmdRongPicture";
                public static string CommandRongFile = "cmdRongFile";
                public static string CommandEnterList = "cmdEnterList";
                public static string CommandLeaveList = "cmdLeaveList";
                public static string CommandEnterChatPage = "cmdEnterChatPage";
                public static string CommandLeaveChatPage = "cmdLeaveChatPage";
                public static string CommandEnterPrivate = "cmdEnterPrivate";
                public static string CommandLeavePrivate = "cmdLeavePrivate";
                public static string CommandJoinGroup = "cmdJoinGroup";
                public static string CommandLeaveGroup = "cmdLeaveGroup";
                public static string CommandViewGroup = "cmdViewGroup";
                public static string CommandViewWebpage = "cmdViewWebpage";
                public static string CommandStartScreenshoot = "cmdStartScreenshot";
                public static string CommandReqFaq = "cmdReqFAQ";
                public static string CommandSendPicture = "cmdReqSendPicture";
                public static string CommandSendFile = "cmdReqSendFile";
                public static string CommandClipboard = "cmdClipboard";
            }

            public class ToJs
            {
                public ToJs()
                {
                }

                /// <summary>
                /// Like FromJs, these fields are assignable statics, and each one is identified by
                /// its string value.
                /// </summary>
                public static string CommandToken = "cmdToken";
                public static string CommandQuit = "cmdQuit";
                public static string CommandSetServer = "cmdSetServer";
                public static string CommandSetLang = "cmdSetLang";
                public static string CommandStartChat = "cmdStartChat";
                public static string CommandShareFile = "cmdShareFile";
                public static string CommandSilent = "cmdSilent";
                public static string CommandYhMsg = "cmdYhMsg";
                public static string CommandStopScreenshoot = "cmdStopScreenshoot";
                public static string CommandRspFaq = "cmdRspFAQ";
                public static string CommandRspSendPicture = "cmdRspSendPicture";
                public static string CommandRspSendFile = "cmdRspSendFile";
                public static string CommandTips = "cmdTips";
            }

            /// <summary>
            /// Builds a JSON object from the dictionary and returns its text. Entries with a null
            /// or empty key, or with a null value, are dropped. Strings, JsonObject values and
            /// JsonArray values go in as they are; anything else goes in as its ToString() text.
            /// The dictionary itself must not be null, because foreach over null throws.
            /// </summary>
            public static string JavascriptParameter(Dictionary<string, object> parameters)
            {
                JsonObject json = new JsonObject();
                foreach (var item in parameters)
                {
                    // Such entries are skipped rather than causing a failure, so they simply do
                    // not appear in the output.
                    if (string.IsNullOrEmpty(item.Key) || item.Value == null)
                    {
                        continue;
                    }

                    if (item.Value is string)
                    {
                        json.Put(item.Key, (string)item.Value);
                    }
                    else
                    {
                        if (item.Value is JsonObject)
                        {
                            json.Put(item.Key, (JsonObject)item.Value);
                        }
                        else
                        {
                            if (item.Value is JsonArray)
                            {
                                json.Put(item.Key, (JsonArray)item.Value);
                            }
                            else
                            {
                                // This is the fallback for every other type. Numbers, booleans and
                                // enums are written as strings, so the int 3 becomes "3" and true
                                // becomes "True", and the receiving side must parse them back.
                                json.Put(item.Key, item.Value.ToString());
                            }
                        }
                    }
                }
                return json.ToString();
            }
        }
    }
}
