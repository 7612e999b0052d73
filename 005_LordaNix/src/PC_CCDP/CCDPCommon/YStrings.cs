/*
 * Holds the application's user-visible texts as paired Chinese and English strings, grouped into
 * nested classes by screen or feature, and picks one language when a text is shown. Each entry is
 * a static YText built with an object initializer that sets its Chn and Eng members. A nested
 * class's static fields are all created together the first time any member of that nested class is
 * touched. Callers hand an entry to Get, which reads YTextMap.IsChn on every call and returns Chn
 * when it is true and Eng otherwise. Entries with {0} or {1} are composite format strings that
 * callers fill by position after Get has chosen the language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace LordaNix.PC_CCDP.CCDPCommon
{
    /// <summary>
    /// Has no instance state: the only method is the static Get, and everything else is a nested
    /// class of static YText fields. Most fields are plain public static and can be reassigned by
    /// any code; the groups from RemoteFile onward are static readonly and cannot.
    /// </summary>
    public class YStrings
    {


        /// <summary>
        /// Resolves one bilingual entry to the text for the current language. The flag is read at
        /// call time, not cached, so a change to YTextMap.IsChn affects the next call, while
        /// strings already returned keep their old language. There is no fallback between
        /// languages: if the chosen member is null or empty, that value is returned unchanged.
        /// Example: Get(Global.Ok) yields "确定" while IsChn is true and "OK" while it is false.
        /// </summary>
        public static string Get(YText text)
        {
            // Chinese is returned only when the flag is true; a false flag falls through to
            // English, so English is the default branch.
            if (YTextMap.IsChn)
            {
                return text.Chn;
            }
            return text.Eng;
        }

        /// <summary>
        /// Generic captions and button words shared by many dialogs; other groups such as
        /// MessageBox and Hex hold separate YText instances with the same words, and editing one
        /// leaves the others unchanged.
        /// </summary>
        public class Global
        {
            /// <summary>
            /// Both language variants hold the same text, so Get returns the same caption whatever
            /// the flag is.
            /// </summary>
            public static YText Caption = new YText {Chn = "ACDP-II", Eng = "ACDP-II"};
            public static YText Ok = new YText {Chn = "确定", Eng = "OK"};
            public static YText Cancel = new YText {Chn = "取消", Eng = "Cancel"};
            public static YText Del = new YText { Chn = "删除", Eng = "Delete"};
            /// <summary>
            /// The Chinese text is the same as Ok, but the English differs, so the two entries only
            /// look different when English is active.
            /// </summary>
            public static YText Submit = new YText { Chn = "确定", Eng = "Submit" };

            public static YText Search = new YText { Chn = "搜索", Eng = "Search" };
            /// <summary>
            /// The English text ends with a space and the Chinese one does not, so whatever a
            /// caller appends follows a space in English and directly follows the prompt in
            /// Chinese.
            /// </summary>
            public static YText PleaseInput = new YText { Chn = "请输入", Eng = "Please enter " };
        }

        /// <summary>
        /// Short labels whose names tie them to the main frame. MainFrameTech, MainFrameTech1 and
        /// MainFrameTech2 are three different texts, so picking the wrong field changes the label
        /// without any compile-time or runtime error.
        /// </summary>
        public class Bottom
        {
            /// <summary>
            /// Same text in both languages, so the label does not change when the language flag
            /// changes.
            /// </summary>
            public static YText MainFrameBox = new YText {Chn = "ACDP", Eng = "ACDP"};
            public static YText MainFrameTech = new YText { Chn = "技师圈", Eng = "Technicians" };
            public static YText MainFrameTech1 = new YText { Chn = "我的客服", Eng = "Customer Support" };
            public static YText MainFrameTech2 = new YText { Chn = "我的客户", Eng = "My Customer" };
            public static YText MainFrameMessage = new YText { Chn = "消息", Eng = "News" };
            public static YText MainFrameMine = new YText { Chn = "我的", Eng = "Me" };
            public static YText MainFrameLearn = new YText { Chn = "教程", Eng = "Learn" };
            
        }


        /// <summary>
        /// Messages sorted by kind: Incorrect holds error and refusal texts, and Question holds
        /// prompts that ask the user to decide something.
        /// </summary>
        public class Tips
        {
            /// <summary>
            /// Error texts shown when an action cannot go on; the field names identify the failing
            /// condition, and the texts only report it.
            /// </summary>
            public class Incorrect
            {
                public static YText NotLogin = new YText {Chn = "没有登录", Eng = "Not login yet"};
                public static YText NotConnectDevice = new YText {Chn = "还没有连接ACDP设备", Eng = "ACDP device is not connected yet"};
                public static YText DeviceStatusIncorret = new YText { Chn = "设备状态同步失败", Eng = "Device state synchronization failure" };
                public static YText InvalidPassword = new YText { Chn = "无效的密码，请重新输入", Eng = "Invalid password" };
                public static YText HttpDownloadError = new YText { Chn = "下载失败，请检查网络", Eng = "Download failed, please check the network" };
                /// <summary>
                /// Takes two positional arguments in both languages: {0} is the item named as
                /// lacking authorization and {1} the module name on the second line, after the
                /// \r\n. The spaces in the English text are U+00A0 no-break spaces, so a wrapping
                /// text control will not break lines between those words; replacing them with
                /// ordinary spaces changes how the message wraps. Example:
                /// string.Format(Get(NoLic), a, b) puts a on the first line and b after the
                /// module-name label on the second.
                /// </summary>
                public static YText NoLic = new YText { Chn = "该设备尚未获得:{0}授权\r\n授权模块名称：{1}", Eng = "The\u00A0device\u00A0does\u00A0not\u00A0obtain\u00A0authorization\u00A0of\u00A0{0} module.\r\nThe module name is {1}" };
                public static YText NoDev = new YText { Chn = "未找到程序,请更新资源文件", Eng = "No program found, please update the resource file" };
                public static YText FileEmpty = new YText { Chn = "不能发送空文件", Eng = "Cannot send empty files" };
                /// <summary>
                /// The size limit exists here only as text in both languages; nothing in this class
                /// checks a file size, so if the real limit changes, both variants must be edited
                /// by hand to match it.
                /// </summary>
                public static YText FileTooLarge = new YText { Chn = "发送的文件大小不能超过4M", Eng = "The size of the file sent cannot exceed 4M" };
                /// <summary>
                /// Covers failure to reach the server, as opposed to HttpDownloadError, which
                /// covers a failed download; both tell the user to check the network.
                /// </summary>
                public static YText NetLinkFail = new YText { Chn = "连接服务器失败，请检查网络", Eng = "Cannot connect to server ,please check network" };
                public static YText NoGroupIcon = new YText { Chn = "请选择群头像", Eng = "Select group icon" };
                public static YText NoGroupName = new YText { Chn = "请输入群名称", Eng = "Input group name" };
                /// <summary>
                /// Asks the user to clear the cache and retry; the Chinese and English texts carry
                /// the same two instructions.
                /// </summary>
                public static YText ReadResourceFileFail = new YText { Chn = "读取配置文件失败，请清除缓存重新尝试", Eng = "Read configuration file failed, please clear the cache and retry." };
                public static YText SelectSuitableItem = new YText { Chn = "请选择合适的项", Eng = "Please select suitable item" };
            }

            /// <summary>
            /// Prompts phrased as yes/no questions, meant to be paired with confirmation buttons
            /// such as those in the MessageBox group.
            /// </summary>
            public class Question
            {
                /// <summary>
                /// Takes one argument, {0}, the new version, placed in the first line; the \r\n
                /// starts a second line that gives the manual download route in case installing the
                /// update fails.
                /// </summary>
                public static YText HasNewVersion = new YText {Chn = "检查到有{0}版本程序文件需要更新，是否更新到最新？\r\n如果下载安装失败，请去www.device-portal.example官网下载安装。", Eng = "Found new version {0} app file to update, Do you want to update?\r\nIf fail to install the updates，please go to official web www.device-portal.example to download it."};
                /// <summary>
                /// Takes two arguments in both languages: {0} is the version and {1} the address
                /// from which it can be downloaded.
                /// </summary>
                public static YText HasNewVersion2 = new YText { Chn = "检查到有{0}版本程序文件需要更新，如有需要请去以下网址下载：{1}", Eng = "Found new version {0} app file to update, Download from this web address if you need: {1}" };
                /// <summary>
                /// Asks the user to switch the application language to Chinese and says the switch
                /// takes effect after a restart.
                /// </summary>
                public static YText SwitchToChineseApp = new YText { Chn = "您的设备为中国版,请将应用语言切换为中文,切换后重启应用生效,是否切换？", Eng = "Your device is Chinese version, please switch the application language to Chinese, restart the application after switching, switch or not?" };
                public static YText ShouldQuitApp = new YText{Chn = "是否确定退出ACDP应用？", Eng = "Quit ACDP Application or not?"};
                public static YText Nothing = new YText { Chn = "抱歉，没有找到相关的用户信息", Eng = "Sorry, no relevant user information is found" };
                /// <summary>
                /// Server switching is described in both languages as needing a restart and
                /// possibly a fresh download of base resources, the same warning Lang.LangSwicth
                /// gives for language switching.
                /// </summary>
                public static YText RestartAppForServer = new YText { Chn = "更换服务器需要重启应用，可能需要重新下载基础资源，是否切换", Eng = "Changing the server requires restarting the application. It may be necessary to re download the basic resources and switch." };
                /// <summary>
                /// Same Chinese text as Hex.Tipantisteel2, but a separate instance whose English
                /// differs slightly.
                /// </summary>
                public static YText ForceQuitBusiness = new YText { Chn = "设备正在业务中，是否强制退出应用？", Eng = "Device is in function, exit?" };
            }
        }

        /// <summary>
        /// Window and page titles. Several repeat texts from other groups, for example ChatMessage
        /// matches Bottom.MainFrameTech1 and Technicians matches Bottom.MainFrameTech, yet each is
        /// its own instance and must be edited on its own.
        /// </summary>
        public class Title
        {
            public static YText Setting = new YText {Chn = "设置", Eng = "Setting"};
            public static YText Hotspot = new YText { Chn = "WiFi热点", Eng = "WiFi Hotspot" };
            public static YText SwitchLang = new YText { Chn = "语言切换", Eng = "Switch Language" };
            /// <summary>
            /// The English text ends with a trailing space that Setup.SwitchSrv does not have.
            /// </summary>
            public static YText SwitchServer = new YText { Chn = "切换服务器", Eng = "Switch the server " };
                
            public static YText DeviceList = new YText { Chn = "设备列表", Eng = "Device List" };
            /// <summary>
            /// Two titles for the two parts of first-time setup, device reset and WIFI
            /// configuration; the Bluetooth group holds the texts shown on those steps.
            /// </summary>
            public static YText BluetoothReset = new YText { Chn = "初次使用设置（复位）", Eng = "Initial use settings(ACDP reset)" };
            /// <summary>
            /// Same English as Bluetooth.ListWifiTitle while the Chinese texts differ, so the two
            /// titles look alike only when English is active.
            /// </summary>
            public static YText BluetoothWifi = new YText { Chn = "初次使用设置（WIFI配置）", Eng = "Initial use settings(WIFI setting)" };

            public static YText Login = new YText { Chn = "登录", Eng = "Login" };
            public static YText ForgetPassword = new YText { Chn = "找回密码", Eng = "Retrieve Password" };
            public static YText Registere = new YText { Chn = "注册", Eng = "Register" };

            public static YText Technicians = new YText { Chn = "技师圈", Eng = "Technicians" };
            public static YText SearchTechnician = new YText { Chn = "查找技师", Eng = "Search technician" };

            public static YText Detail = new YText { Chn = "详情", Eng = "Detail" };

            public static YText More = new YText { Chn = "更多", Eng = "More" };
            public static YText NewFriend = new YText { Chn = "新朋友", Eng = "New friend" };
            public static YText Groups = new YText { Chn = "群列表", Eng = "Group List" };

            public static YText AddGroupMember = new YText { Chn = "添加群成员", Eng = "Add Group Member" };
            public static YText GroupMember = new YText { Chn = "群成员", Eng = "Group Member" };
            public static YText AddGroup = new YText { Chn = "创建群", Eng = "Create group" };

            /// <summary>
            /// Same text as Bottom.MainFrameTech1 in both languages.
            /// </summary>
            public static YText ChatMessage = new YText { Chn = "我的客服", Eng = "Customer Support" };

            public static YText Mine = new YText { Chn = "我的", Eng = "Me" };
            public static YText MineInformation = new YText { Chn = "个人资料", Eng = "Personal information" };
            public static YText Device = new YText { Chn = "设备", Eng = "Device" };
            public static YText ChangePassword = new YText { Chn = "修改密码", Eng = "Change Password" };
            public static YText About = new YText { Chn = "关于", Eng = "About" };

            /// <summary>
            /// Same text as Me.ItemDeviceAuth; the Authorize group holds the labels used on that
            /// list.
            /// </summary>
            public static YText AuthTitle = new YText { Chn = "模块列表", Eng = "Module List" };
            public static YText TechnicianSetup = new YText { Chn = "技师设置", Eng = "Technician settings" };
            public static YText Help = new YText { Chn = "帮助", Eng = "Help" };
            public static YText HexShare = new YText { Chn = "分享", Eng = "Share" };
            public static YText FriendList = new YText { Chn = "好友列表", Eng = "Friend list" };

            public static YText LearnTitle = new YText { Chn = "教程", Eng = "Learn" };
            public static YText RemotePhoneTitle = new YText { Chn = "远端手机", Eng = "Remote Phone List" };
            public static YText RemoteFileTitle = new YText { Chn = "远端文件", Eng = "Remote File" };

            public static YText Store = new YText { Chn = "商城", Eng = "Store" };


        }

        /// <summary>
        /// File-type filters in the pipe-separated form file dialogs take: each entry is a
        /// description, a '|', then its patterns, with ';' joining several patterns of one entry.
        /// Both languages localize only the descriptions, and the patterns stay the same.
        /// </summary>
        public class Filter
        {
            /// <summary>
            /// A single entry, so one '|' separates its description from its pattern.
            /// </summary>
            public static YText AllFiles = new YText {Chn = "所有文件(*.*)|*.*", Eng = "All Files(*.*)|*.*"};


            /// <summary>
            /// Two entries, so three '|' in total: the picture description with five extensions
            /// joined by ';', then "all files" with *.*. An entry added or removed must keep the
            /// description|pattern alternation, or the filter string stops parsing.
            /// </summary>
            public static YText ImageFilter = new YText
            {
                Chn = "图片|*.jpg;*.png;*.gif;*.jpeg;*.bmp|所有文件(*.*)|*.*",
                Eng = "Picture|*.jpg;*.png;*.gif;*.jpeg;*.bmp|All Files(*.*)|*.*"
            };
        }


        /// <summary>
        /// Hint text for an empty account input box.
        /// </summary>
        public class Placeholder
        {
            public static YText Account = new YText { Chn = "请输入账号", Eng = "Please enter the account number" };
        }



      

        /// <summary>
        /// Progress texts for the stages of a device session, mostly in Doing/Done pairs: the Doing
        /// text ends with "..." and the Done text reports success. The Warn entries and
        /// DiagFileError tell the user the session is about to exit.
        /// </summary>
        public class Diagniosis
        {
            /// <summary>
            /// Pair for reading the identity card: TcpSecurityDoing while in progress,
            /// TcpSecurityDone after success.
            /// </summary>
            public static YText TcpSecurityDoing = new YText {Chn = "正在读取身份卡...", Eng = "Reading identity card..."};
            public static YText TcpSecurityDone = new YText {Chn = "读取身份卡成功", Eng = "Read identity card succeed"};
            public static YText TcpDeviceDoing = new YText {Chn = "正在读取设备信息...", Eng = "Reading device information..."};
            public static YText TcpDeviceDone = new YText {Chn = "读取设备信息成功", Eng = "Read device information succeed"};
            public static YText LoginDoing = new YText {Chn = "正在登录...", Eng = "Logging in ..."};
            public static YText LoginDone = new YText {Chn = "登录成功", Eng = "Login succeed"};
            /// <summary>
            /// The deduction-correction stage; DeductDone is its success text.
            /// </summary>
            public static YText DeductDoing = new YText {Chn = "正在执行扣点修正...", Eng = "Started deduction of tokens..."};
            public static YText DeductDone = new YText {Chn = "执行扣点修正成功", Eng = "Success of deduction tokens"};
            public static YText StartFunDoing = new YText {Chn = "正在启动功能...", Eng = "Enabling function"};
            public static YText StartFunDone = new YText {Chn = "启动功能成功", Eng = "Enable function succeed"};
            public static YText DownloadDoing = new YText {Chn = "正在下载文件...", Eng = "Downloading file..."};
            public static YText DownloadDone = new YText {Chn = "下载文件成功", Eng = "Download file succeed"};
            /// <summary>
            /// Ends with a colon, so a caller appends a file name or progress value after it; the
            /// same holds for LoadProgram.
            /// </summary>
            public static YText DownloadProgress = new YText {Chn = "正在下载文件：", Eng = "Download file:"};
            public static YText StartProgramDoing = new YText {Chn = "正在启动应用程序...", Eng = "Starting application"};
            public static YText StartProgramDone = new YText {Chn = "启动应用程序成功", Eng = "Start application succeed"};
            /// <summary>
            /// Prefix for the name of the program being loaded; WaitForDirect covers the wait after
            /// loading.
            /// </summary>
            public static YText LoadProgram = new YText {Chn = "正在加载应用程序：", Eng = "Starting application:"};
            public static YText WaitForDirect = new YText {Chn = "正在等待应用启动...", Eng = "Waiting for load application"};
            public static YText StartDiagniosisDoing = new YText {Chn = "正在启动服务...", Eng = "Starting function"};
            public static YText StartDiagniosisDone = new YText {Chn = "启动服务成功", Eng = "Start function succeed"};
            public static YText ConnectObdDoing = new YText {Chn = "正在连接设备...", Eng = "Connecting device"};
            public static YText ConnectObdDone = new YText {Chn = "连接设备成功", Eng = "Device Connection succeeded"};
            public static YText DisconnectObdDoing = new YText {Chn = "正在断开连接...", Eng = "Disconnecting"};
            public static YText DisconnectObdDone = new YText {Chn = "断开连接成功", Eng = "Disconnect succeed"};
            public static YText QuitDiagniosisDoing = new YText {Chn = "正在退出业务...", Eng = "Exiting operator"};
            public static YText QuitDiagniosisDone = new YText {Chn = "退出业务成功", Eng = "Exit operator succeed"};
            public static YText StopDiagniosisDoing = new YText {Chn = "正在结束业务...", Eng = "Finishing operator"};
            public static YText StopDiagniosisDone = new YText {Chn = "结束业务成功", Eng = "Finish operator succeed"};
            /// <summary>
            /// Both warnings state an exit will follow, so they suit a message box shown just
            /// before a session is ended.
            /// </summary>
            public static YText StartDiagnoseWarn1 = new YText {Chn = "无法确定需要执行的功能参数，即将退出", Eng = "Unknown parameter, about to exit"};
            public static YText ConnectToObdWarn1 = new YText {Chn = "没有找到防盗支持项，即将退出", Eng = "Cannot find antisteel support item, about to exit"};
            /// <summary>
            /// Direction words for transfers: DiagDownloading for data sent down to the device,
            /// DiagUploading for data sent up.
            /// </summary>
            public static YText DiagDownloading = new YText {Chn = "正在下传数据...", Eng = "Downloading data..."};
            public static YText DiagUploading = new YText {Chn = "正在上传数据...", Eng = "Uploading data..."};
            public static YText DiagFileError = new YText {Chn = "文件传输出现异常，即将退出", Eng = "File trasport error, about to exit"};
            public static YText DiagWrite = new YText {Chn = "正在写入数据，请稍后...", Eng = "Writing data, please wait..."};
            public static YText DiagVerify = new YText {Chn = "正在校验数据，请稍后..", Eng = "Verifying data, please wait..."};
            /// <summary>
            /// Prefix for a save path that a caller appends.
            /// </summary>
            public static YText DiagSave = new YText {Chn = "文件保存路径：", Eng = "File save path"};
            /// <summary>
            /// Both DiagDataErr and DiagDataErr2 report data problems: the first a wrong message
            /// format, the second a failed check of an uploaded file.
            /// </summary>
            public static YText DiagDataErr = new YText {Chn = "报文格式错误：", Eng = "Data format error"};
            public static YText DiagDataErr2 = new YText {Chn = "上传文件校验错误", Eng = "Data verify error"};
            /// <summary>
            /// Ends with \r\n in both languages, so the default path a caller appends starts on its
            /// own line.
            /// </summary>
            public static YText DiagSaveDefault = new YText {Chn = "由于没有选择文件存储路径，文件将保持到默认路径：\r\n", Eng = "No select file save path, file will save to default path: \r\n"};
            /// <summary>
            /// Worded as a retry question after a timeout, so it needs a dialog that offers a retry
            /// choice, such as MessageBox.Retry.
            /// </summary>
            public static YText DiagResend = new YText { Chn = "操作超时,是否重试", Eng = "Operation timeout, retry" };
        }

        /// <summary>
        /// Labels and values for the authorization view. Most labels end with a colon and are
        /// followed by a value that a caller appends, such as a device ID or time.
        /// </summary>
        public class Authorize
        {
            public static YText AuthAlready = new YText {Chn = "已授权如下功能", Eng = "The following functions have been authorized"};
            public static YText AuthUpdate = new YText {Chn = "更新授权", Eng = "License Update"};
            public static YText AuthNotConnected = new YText {Chn = "请连接ACDP设备", Eng = "Please connect to ACDP"};
            public static YText AuthCurrent = new YText {Chn = "当前设备：", Eng = "Current device: "};
            public static YText AuthDeviceId = new YText {Chn = "设备ID：", Eng = "Device ID: "};
            public static YText AuthFunctionId = new YText {Chn = "授权ID：", Eng = "Authorization ID:  "};
            /// <summary>
            /// The English labels in this group carry different numbers of trailing spaces;
            /// trimming or changing them changes the gap before the value appended after each
            /// label.
            /// </summary>
            public static YText AuthModuleName = new YText {Chn = "模块名称：", Eng = "Module name:         "};
            public static YText AuthFunctionName = new YText {Chn = "功能名称：", Eng = "Function name: "};
            public static YText AuthAuthTime = new YText {Chn = "授权时间：", Eng = "Authorization time:  "};
            public static YText AuthFileStatus = new YText {Chn = "授权状态：", Eng = "Authorization status:"};
            /// <summary>
            /// The English status words start with a space and the Chinese ones do not, so the gap
            /// after the "Authorization status:" label differs by language.
            /// </summary>
            public static YText AuthFileYetDownload = new YText {Chn = "已授权", Eng = " Authorized"};
            public static YText AuthFileNotDownload = new YText {Chn = "未授权", Eng = " Unauthorized"};
        }

        /// <summary>
        /// Texts for the hex data editor and device programmer screens. The numbered series
        /// (TipPinN, TipHexEditN) are found only by number; the numbers carry no meaning here, and
        /// several hold the same text, for example TipHexEdit5 and TipHexEdit21, or TipHexEdit45
        /// and TipHexEdit52.
        /// </summary>
        public class Hex
        {
            public static YText TipCap = new YText {Chn = "诺沃汽车编程器", Eng = "Norvo Auto Programmer"};
            public static YText TipOpenFile = new YText {Chn = "请先加载数据", Eng = "Load data first please"};
            public static YText TipHasModified = new YText {Chn = "数据已经修改，是否保存？", Eng = "Data is overwrite, to save?"};
            /// <summary>
            /// Warns that leaving now loses changes, unlike TipHasModified, which offers to save
            /// them.
            /// </summary>
            public static YText TipHasModifiedWhenModified = new YText {Chn = "数据已经修改，退出将丢失，是否继续？", Eng = "Data is overwrite, exit will abandon, continue?"};
            /// <summary>
            /// Reports that an imported file's length differs from the length of the data block it
            /// is meant to fill.
            /// </summary>
            public static YText TipDataLengthNotMatch = new YText {Chn = "导入的文件长度与数据块长度不一致！", Eng = "The length of the imported file is inconsistent with the length of the data block!"};
            public static YText TipNotCorrectAddress = new YText {Chn = "请输入合适的起始和结束地址", Eng = "Please input fine start and end address"};
            /// <summary>
            /// Six hex digits give addresses from 000000 up to FFFFFF, that is 0 to 16,777,215. The
            /// text states the rule, and this class does not check input against it.
            /// </summary>
            public static YText TipNotCorrectLength = new YText {Chn = "请输入6个十六进制字符的起始和结束地址", Eng = "Please input 6 hex character start and end address"};
            /// <summary>
            /// Fill data of 2 hex digits is one byte (00–FF) and 4 digits is two bytes;
            /// HexDataImportChars repeats the same rule as a short hint beside the input.
            /// </summary>
            public static YText TipNotCorrectFillData = new YText {Chn = "请输入2个或4个十六进制字符的数据", Eng = "Please input 2 or 4 hex character data"};
            /// <summary>
            /// Together with TipStartAddressMustLess and TipLengthNotMultiple, gives the address
            /// checks in words: end within file length, end not below start, and an even length
            /// between them.
            /// </summary>
            public static YText TipOverflowMax = new YText {Chn = "结束地址不能超过当前文件长度", Eng = "Ending address cannot exceed the length of current file "};
            public static YText TipStartAddressMustLess = new YText {Chn = "结束地址不能小于起始地址", Eng = "Ending address cannot be shorter than start address"};
            public static YText TipLengthNotMultiple = new YText {Chn = "请确保起始和结束地址之间的长度是2的倍数", Eng = "Please confirm distance between start and end address is times of 2"};
            public static YText TipErrorMenuFile = new YText {Chn = "读取配置文件错误，请确认配置文件路径正确", Eng = "Read configuration file error, please confirm configuration file path correct"};
            public static YText TipNotBindDevice = new YText {Chn = "还没有绑定设备，请进入设置页面绑定设备", Eng = "Unbind device, please enter setting page to bind device"};
            public static YText TipNotSelectDevice = new YText {Chn = "还没有选择器件，请先选择器件", Eng = "No select device, please select device"};
            public static YText TipNotSupportAntiSteel = new YText {Chn = "没有找到防盗支持项", Eng = "Cannot find antisteel support item"};
            /// <summary>
            /// Takes one argument, {0}, the name of the device already loaded.
            /// </summary>
            public static YText TipAlreadySelect = new YText {Chn = "器件{0}已经加载", Eng = "device {0} is loaded"};
            public static YText TipAlreadyLoadDataFromDevice = new YText {Chn = "已经从设备加载数据，是否备份这份数据?", Eng = "Already load data from device, is backup this data ?"};
            public static YText TipNotChooseFileToStore = new YText {Chn = "保存文件失败，请选择文件保存路径", Eng = "Save file failed, please select file save path"};
            /// <summary>
            /// Same field names as in the Share group, but these are separate instances, and their
            /// texts may differ from those.
            /// </summary>
            public static YText HexShareToFriend = new YText { Chn = "正在分享给好友", Eng = "Shareding to friend" };
            public static YText HexShareSharing = new YText { Chn = "正在分享", Eng = "Sharing" };
            public static YText HexShareFileName = new YText { Chn = "请输入文件名", Eng = "Share file name" };

            public static YText HexShareTitle = new YText { Chn = "分享", Eng = "Share" };
            public static YText HexShareOk = new YText { Chn = "确定", Eng = "OK" };
            public static YText HexShareCancel = new YText { Chn = "取消", Eng = "Cancel" };

            /// <summary>
            /// Pin-test texts. TipPin10 through TipPin16 end with \r\n, so joined in order they
            /// build a multi-line report, and TipPin12 followed by TipPin13–TipPin16 gives a
            /// heading and a four-item numbered checklist.
            /// </summary>
            public static YText TipPin1 = new YText { Chn = "空脚（可不理会）", Eng = "Empty feet(Can be ignore)" };
            public static YText TipPin2 = new YText { Chn = "接触不良", Eng = "Poor connection" };
            public static YText TipPin3 = new YText { Chn = "注意(!)", Eng = "Notice(!)" };
            public static YText TipPin4 = new YText { Chn = "下一步", Eng = "Next" };
            public static YText TipPin5 = new YText { Chn = "可靠焊接", Eng = "Good connection" };
            /// <summary>
            /// Same text as TitleObp in both languages; TipPin7 and TipPin18 share their Chinese
            /// text too.
            /// </summary>
            public static YText TipPin6 = new YText { Chn = "在适配器板上(OBP)引脚检测", Eng = "OBP pin test" };

            public static YText TipPin7 = new YText { Chn = "引脚检测", Eng = "Pin Test" };
            public static YText TipPin8 = new YText { Chn = "警告：", Eng = "Warning:" };
            public static YText TipPin9 = new YText { Chn = "异常：", Eng = "Abnormal fault" };
            public static YText TipPin10 = new YText { Chn = "没有连接\r\n", Eng = "Disconnect\r\n" };
            public static YText TipPin11 = new YText { Chn = "找不到器件\r\n", Eng = "Pin test failed\r\n" };
            public static YText TipPin12 = new YText { Chn = "注意：\r\n", Eng = "Notice:\r\n" };
            /// <summary>
            /// The numbered items 1 to 4 are part of the text, so joining them in another order
            /// misnumbers the checklist.
            /// </summary>
            public static YText TipPin13 = new YText { Chn = "1.芯片GND脚是否焊接好。\r\n", Eng = "1.Whether the chip GND foot is welded well.\r\n" };
            public static YText TipPin14 = new YText { Chn = "2.芯片是否焊反。\r\n", Eng = "2.Whether the chip is welded or not. \r\n" };
            public static YText TipPin15 = new YText { Chn = "3.芯片是否损坏。\r\n", Eng = "3.Whether the chip is damaged or not.\r\n" };
            public static YText TipPin16 = new YText { Chn = "4.芯片型号是否选错。\r\n", Eng = "4.Whether the chip model is wrong.\r\n" };
            public static YText TipPin17 = new YText { Chn = "检测正常", Eng = "Normal detection" };

            public static YText TipPin18 = new YText { Chn = "引脚检测", Eng = "Pin test" };
            /// <summary>
            /// Titles for the two test modes, ICP for in-circuit and OBP for on-adapter-board, as
            /// stated in the Chinese text.
            /// </summary>
            public static YText TitleIcp = new YText { Chn = "在电路中(ICP)引脚检测", Eng = "ICP pin test" };
            public static YText TitleObp = new YText { Chn = "在适配器板上(OBP)引脚检测", Eng = "OBP pin test" };


            /// <summary>
            /// Button captions in brackets (full-width in Chinese, square in English) for the
            /// editor's commands; the Block entries use B- as a short prefix in English.
            /// </summary>
            public static YText TipHexEdit1 = new YText { Chn = "【器件】", Eng = "[Device]" };
            public static YText TipHexEdit2 = new YText { Chn = "【加载】", Eng = "[Load]" };
            public static YText TipHexEdit3 = new YText { Chn = "【读取】", Eng = "[Read]" };
            public static YText TipHexEdit4 = new YText { Chn = "【保存】", Eng = "[Save]" };
            /// <summary>
            /// Same text as TipHexEdit21, and TipHexEdit20 is its counterpart for leaving edit
            /// mode, so a toggle button can swap between the two.
            /// </summary>
            public static YText TipHexEdit5 = new YText { Chn = "【进入修改】", Eng = "[Edit]" };
            public static YText TipHexEdit6 = new YText { Chn = "【块选择】", Eng = "[B-select]" };
            public static YText TipHexEdit7 = new YText { Chn = "【分享】", Eng = "[Share]" };
            public static YText TipHexEdit8 = new YText { Chn = "【好友】", Eng = "[Friend]" };
            public static YText TipHexEdit9 = new YText { Chn = "【退出】", Eng = "[Exit]" };
            public static YText TipHexEdit10 = new YText { Chn = "【编程】", Eng = "[Program]" };
            public static YText TipHexEdit11 = new YText { Chn = "【校验】", Eng = "[Check]" };
            public static YText TipHexEdit12 = new YText { Chn = "【填充】", Eng = "[Fill]" };
            public static YText TipHexEdit13 = new YText { Chn = "【块起始】", Eng = "[B-start]" };
            public static YText TipHexEdit14 = new YText { Chn = "【块结束】", Eng = "[B-end]" };
            public static YText TipHexEdit15 = new YText { Chn = "【块保存】", Eng = "[B-save]" };
            public static YText TipHexEdit16 = new YText { Chn = "【检测】", Eng = "[Detect]" };


            public static YText TipHexEdit17 = new YText { Chn = "是否强制退出编辑器？", Eng = "Confirm whether to exit the programmer" };
            /// <summary>
            /// Takes two arguments, {0} the start address and {1} the end address, both shown as
            /// hex.
            /// </summary>
            public static YText TipHexEdit18 = new YText { Chn = "起始地址(HEX)：{0}，结束地址(HEX)：{1}", Eng = "Start address(HEX)：{0}，end address(HEX)：{1}" };
            /// <summary>
            /// Takes {0} the address and {1} the data at that address, both shown as hex.
            /// </summary>
            public static YText TipHexEdit19 = new YText { Chn = "地址(HEX)：{0}，当前数据(HEX)：{1}", Eng = "Address(HEX)：{0}，current data(HEX)：{1}" };
            public static YText TipHexEdit20 = new YText { Chn = "【退出修改】", Eng = "[Exit edit]" };
            public static YText TipHexEdit21 = new YText { Chn = "【进入修改】", Eng = "[Edit]" };
            public static YText TipHexEdit22 = new YText { Chn = "【块取消】", Eng = "[Block cancel]" };
            public static YText TipHexEdit23 = new YText { Chn = "【块选择】", Eng = "[Block select]" };
            public static YText TipHexEdit24 = new YText { Chn = "是否保存当前的数据?", Eng = "Save current data?" };
            public static YText TipHexEdit25 = new YText { Chn = "数据已经修改，是否保存?", Eng = "Data is modify, saving?" };
            public static YText TipHexEdit26 = new YText { Chn = "正在读取器件数据...", Eng = "Reading device data..." };
            /// <summary>
            /// Paired with TipHexEdit28: this one covers a file whose addresses exceed the selected
            /// device's range, and the other a file below that range; both ask whether to go on
            /// loading.
            /// </summary>
            public static YText TipHexEdit27 = new YText { Chn = "你加载的文件地址大于选择器件的地址范围，是否继续加载?", Eng = "The loaded address of the fil is greater than the address range of the selected device. Do you  continue to load?" };
            public static YText TipHexEdit28 = new YText { Chn = "你加载的文件地址小于选择器件的地址范围，是否继续加载?", Eng = "The loaded address of the fil is letter than the address range of the selected device. Do you  continue to load?" };

            public static YText TipHexEdit29 = new YText { Chn = "文件：", Eng = "File：" };
            public static YText TipHexEdit30 = new YText { Chn = "加载数据完成", Eng = "Load data finished" };
            public static YText TipHexEdit31 = new YText { Chn = "请先加载或读取数据", Eng = "Please load or read data first" };
            public static YText TipHexEdit32 = new YText { Chn = "还没有读取或加载数据", Eng = "No read or load data yet" };
            public static YText TipHexEdit33 = new YText { Chn = "还没有登录，无法获取好友列表", Eng = "No login, cannot get friend list" };
            public static YText TipHexEdit34 = new YText { Chn = "未加载数据", Eng = "No load data" };
            /// <summary>
            /// Asks before overwriting an existing file.
            /// </summary>
            public static YText TipHexEdit35 = new YText { Chn = "文件已经存在，是否覆盖?", Eng = "The file already exists,whether to cover" };
            public static YText TipHexEdit36 = new YText { Chn = "器件：", Eng = "Device：" };
            public static YText TipHexEdit37 = new YText { Chn = "还没有选择块数据", Eng = "No select block data" };
            public static YText TipHexEdit38 = new YText { Chn = "正在检测芯片引脚连接状态...", Eng = "Checking chip pin link status" };
            public static YText TipHexEdit39 = new YText { Chn = "上一次分享还没有发送完成，请稍后...", Eng = "Last share no finished, please wait" };
            /// <summary>
            /// Share texts: TipHexEdit39 refuses a new share while the last one is still sending,
            /// and TipHexEdit40 reports success.
            /// </summary>
            public static YText TipHexEdit40 = new YText { Chn = "分享成功", Eng = "Share succeed" };

            /// <summary>
            /// Verify results come in two forms: TipHexEdit41 and TipHexEdit43 are bare results,
            /// while TipHexEdit42 and TipHexEdit44 put a "verify finished" prefix in front of the
            /// same results.
            /// </summary>
            public static YText TipHexEdit41 = new YText { Chn = "器件编程失败：数据校验不正确", Eng = "Device program failed: data verify failed" };
            public static YText TipHexEdit42 = new YText { Chn = "数据校验完成: 器件编程失败：数据校验不正确", Eng = "Device verify finished: device program failed: data verify incorrect" };
            public static YText TipHexEdit43 = new YText { Chn = "数据校验正确", Eng = "Data verify correct" };
            public static YText TipHexEdit44 = new YText { Chn = "数据校验完成: 数据校验正确", Eng = "Data verify finished: data verify correct" };
            public static YText TipHexEdit45 = new YText { Chn = "读取器件数据完成", Eng = "Read device data finished" };
            public static YText TipHexEdit46 = new YText { Chn = "检测芯片引脚连接状态完成.", Eng = "Check chip pin link status finished" };
            /// <summary>
            /// Progress texts for the programmer's write, read and verify actions; the matching
            /// completion texts are TipHexEdit51, TipHexEdit52 and TipHexEdit44.
            /// </summary>
            public static YText TipHexEdit47 = new YText { Chn = "正在写入编程数据...", Eng = "Writing program data..." };
            public static YText TipHexEdit48 = new YText { Chn = "正在读取器件数据...", Eng = "Read device data..." };
            public static YText TipHexEdit49 = new YText { Chn = "正在进行数据校验...", Eng = "Verifying data..." };
            public static YText TipHexEdit50 = new YText { Chn = "清除器件数据完成", Eng = "Clear device data finished" };
            public static YText TipHexEdit51 = new YText { Chn = "写入器件数据完成", Eng = "Write device data finished" };
            public static YText TipHexEdit52 = new YText { Chn = "读取器件数据完成", Eng = "Read device data finished" };
            public static YText TipHexEdit53 = new YText { Chn = "文件长度不能为空", Eng = "The length of the file can not be empty" };

            /// <summary>
            /// Texts for the dialog where a connection method is chosen before going on;
            /// DeviceMakesureReadFileFail covers a pin-test configuration that cannot be read.
            /// </summary>
            public static YText DeviceMakesureTitle = new YText { Chn = "诺沃编程器", Eng = "Norvo Programmer" };
            public static YText DeviceMakesureConnectWay = new YText { Chn = "请选择连接方式：", Eng = "Connect way:" };
            public static YText DeviceMakesureExit = new YText { Chn = "退出", Eng = "Exit" };
            public static YText DeviceMakesureOk = new YText { Chn = "下一步", Eng = "Next" };
            public static YText DeviceMakesureReadFileFail = new YText { Chn = "读取引脚检测配置文件失败", Eng = "Read pin configuration file failed" };

            /// <summary>
            /// Navigation and error texts for device selection; TipDevChoose4 ends with \r\n, so a
            /// caller may append details on the next line.
            /// </summary>
            public static YText TipDevChoose1 = new YText { Chn = "上一级", Eng = "Back" };
            public static YText TipDevChoose2 = new YText { Chn = "退出", Eng = "Close" };
            public static YText TipDevChoose3 = new YText { Chn = "器件选择", Eng = "Norvo Programmer" };
            public static YText TipDevChoose4 = new YText { Chn = "读取配置文件失败，请确保文件存在\r\n", Eng = "Read configuration file failed, please confirm file exists\r\n" };

            /// <summary>
            /// Labels for the import dialog, where start and end addresses are typed in as hex and
            /// the data comes from a file or from cyclic filling.
            /// </summary>
            public static YText HexDataImportTitle = new YText { Chn = "诺沃编程器", Eng = "Norvo Programmer" };
            public static YText HexDataImportStart = new YText { Chn = "起始地址（HEX）：", Eng = "Start address(HEX):" };
            public static YText HexDataImportEnd = new YText { Chn = "结束地址（HEX）：", Eng = "End address(HEX):" };
            public static YText HexDataImportFile = new YText { Chn = "导入文件", Eng = "Load file" };
            public static YText HexDataImportFileName = new YText { Chn = "导入的文件名", Eng = "File Name" };
            public static YText HexDataImportCyclic = new YText { Chn = "循环填充数据", Eng = "Cyclic filling" };
            public static YText HexDataImportChars = new YText { Chn = "(2或4个十六进制字符)", Eng = "(2 or 4 hex characters)" };
            public static YText HexDataImportBlockSelect = new YText { Chn = "块选择", Eng = "Block select" };
            public static YText HexDataImportOk = new YText { Chn = "确定", Eng = "OK" };
            public static YText HexDataImportCancel = new YText { Chn = "取消", Eng = "Cancel" };

            /// <summary>
            /// Labels for the block selection dialog, which asks only for start and end addresses.
            /// </summary>
            public static YText HexDataChooseTitle = new YText { Chn = "诺沃编程器", Eng = "Norvo Programmer" };
            public static YText HexDataChooseStart = new YText { Chn = "起始地址（HEX）：", Eng = "Start address(HEX):" };
            public static YText HexDataChooseEnd = new YText { Chn = "结束地址（HEX）：", Eng = "End address(HEX):" };
            public static YText HexDataChooseOk = new YText { Chn = "确定", Eng = "OK" };
            public static YText HexDataChooseCancel = new YText { Chn = "取消", Eng = "Cancel" };


            public static YText Tipantisteel1 = new YText { Chn = "宝马模块编程", Eng = "BMW Module Programmer" };

            /// <summary>
            /// Same Chinese text as Tips.Question.ForceQuitBusiness, but a separate instance.
            /// </summary>
            public static YText Tipantisteel2 = new YText { Chn = "设备正在业务中，是否强制退出应用？", Eng = "Device is in funtion, exit?" };




        }

        /// <summary>
        /// Entries of the settings menu.
        /// </summary>
        public class Setup
        {
            public static YText Init = new YText { Chn = "初次使用设置", Eng = "Initial use settings" };
            public static YText InitUSB = new YText { Chn = "初次使用设置（使用USB线）", Eng = "Initial use settings (Use USB line)" };
            public static YText Update = new YText {Chn = "应用程序和资源更新", Eng = "Application and resource update"};
            public static YText SwitchSrv = new YText {Chn = "切换服务器", Eng = "Switch the server"};
            public static YText SwitchLang = new YText {Chn = "语言切换", Eng = "Language switching"};
            public static YText Hotspot = new YText { Chn = "热点", Eng = "Hotspot" };
            public static YText BindToDevice = new YText {Chn = "电脑绑定到ACDP设备", Eng = "PC Bound to ACDP-II device"};
            /// <summary>
            /// Same text in both languages as Tips.Incorrect.InvalidPassword, kept as a separate
            /// instance.
            /// </summary>
            public static YText SrvInvalidPassword = new YText { Chn = "无效的密码，请重新输入", Eng = "Invalid password" };
            public static YText Clear = new YText { Chn = "清空缓存", Eng = "Clear cache" };
            public static YText Remote = new YText { Chn = "App文件管理", Eng = "App File Manager" };

            /// <summary>
            /// Menu text for the choice between the two lines in the Net group.
            /// </summary>
            public static YText  Net = new YText {Chn = "网络线路切换", Eng = "Network line switch"};
        }

        /// <summary>
        /// Language names and the switch warning. Get only chooses between Chn and Eng, so LangFra
        /// is just the name of that language written in Chinese or English; no French text is ever
        /// returned.
        /// </summary>
        public class Lang
        {
            public static YText LangChn = new YText {Chn = "简体中文", Eng = "Simplified Chinese"};
            public static YText LangEng = new YText {Chn = "英文", Eng = "English"};
            public static YText LangFra = new YText { Chn = "法文", Eng = "France" };
            /// <summary>
            /// Like Tips.Question.RestartAppForServer, warns that a restart and possibly a long
            /// resource download follow the switch.
            /// </summary>
            public static YText LangSwicth = new YText {Chn = "更换语言需要重启应用，可能需要重新下载基础资源（耗时较长），是否切换", Eng = "Changing the language requires restarting the application. It may be necessary to re download the basic resources (time-consuming) and switch."};
        }

        /// <summary>
        /// Hotspot settings: Set1 and Set2 are the start and stop actions, and Set3 and Set4 are
        /// the matching status words shown after WifiStatus.
        /// </summary>
        public class Hotspot
        {
            public static YText ConfigWifi = new YText { Chn = "配置WIFI热点：", Eng = "Config Hotspot:" };
            public static YText WifiStatus = new YText { Chn = "无线热点状态：", Eng = "Hotspot status:" };
            public static YText WifiName = new YText { Chn = "WIFI名称：", Eng = "WIFI Name:" };
            public static YText Password = new YText { Chn = "WIFI密码：", Eng = "WIFI Password:" };


            public static YText Set1 = new YText { Chn = "启动热点", Eng = "Start" };
            public static YText Set2 = new YText { Chn = "关闭热点", Eng = "Stop" };

            /// <summary>
            /// The eight-character password rule appears here only as text; this class does not
            /// check password length.
            /// </summary>
            public static YText PasswordTip = new YText { Chn = "提示：请输入8位字符密码", Eng = "Please Input 8 passwords:" };
            public static YText Set3 = new YText { Chn = "已启动", Eng = "Started" };
            public static YText Set4 = new YText { Chn = "已关闭", Eng = "Stoped" };
        }

        /// <summary>
        /// Texts for first-time setup over Bluetooth: open a serial port, scan for and choose a
        /// device, enter WIFI name and password, then watch the configure and connect results. The
        /// status texts from Configuring down to RetryConnect follow that order.
        /// </summary>
        public class Bluetooth
        {
            /// <summary>
            /// Three numbered steps separated by blank lines (\r\n\r\n) in both languages; the
            /// English escapes the quotes around SET so they are part of the text.
            /// </summary>
            public static YText ResetTip = new YText
            {
                Chn =
                    "1、PC连接到WIFI并确定已接入互联网\r\n\r\n2、ACDP已经接入电源\r\n\r\n3、长按ACDP设备上的“SET”键，大约7秒，直到设备的蜂鸣器长鸣，释放“SET”键",
                Eng =
                    "1. The PC is connected to the WIFI and confirm it has access to the Internet. \r\n\r\n2. ACDP hardware access power. \r\n\r\n3. Press and hold the the \"SET\" button on the ACDP device for about 7 seconds until the device's buzzer sounds, then release the \"SET\" button."
            };

            public static YText ResetNext = new YText { Chn = "下一步", Eng = "Next" };

            public static YText Serialport = new YText { Chn = "蓝牙串口", Eng = "BlueTooth serial port" };
            /// <summary>
            /// OpenPort and ClosePort are the two captions of one serial-port action, and Scan and
            /// StopScan pair the same way for scanning.
            /// </summary>
            public static YText OpenPort = new YText { Chn = "打开串口", Eng = "Open" };

            public static YText SelectPort = new YText { Chn = "请选择串口：", Eng = "Serial port:" };

            public static YText SelectDevice = new YText { Chn = "请选择蓝牙设备", Eng = "BlueTooth device" };
            public static YText Scan = new YText { Chn = "开始扫描", Eng = "Scan" };

            public static YText Config = new YText { Chn = "配置WIFI", Eng = "Config WIFI" };
            public static YText Start = new YText { Chn = "开始配置", Eng = "Start configuration" };

            public static YText WifiType = new YText { Chn = "WIFI加密类型：", Eng = "WIFI Type" };

            public static YText Password = new YText { Chn = "WIFI密码：", Eng = "WIFI Password:" };

            public static YText WifiName = new YText { Chn = "WIFI名称：", Eng = "WIFI Name:" };

            public static YText Device = new YText { Chn = "蓝牙模块：", Eng = "Device:" };

            /// <summary>
            /// Both texts are wrapped in double dashes, which sets them apart from real port names
            /// in the same list.
            /// </summary>
            public static YText NoSerialport = new YText { Chn = "--没有搜索到串口--", Eng = "--No serial port--" };

            public static YText SelectPort2 = new YText { Chn = "--请选择串口--", Eng = "--Select serial port--" };

            public static YText SelectPort3 = new YText { Chn = "请选择串口", Eng = "Please select serial port" };

            /// <summary>
            /// Covers a port that could not be opened; the Chinese text names both causes, a
            /// missing port and one already in use.
            /// </summary>
            public static YText Occupied = new YText { Chn = "打开串口失败，请检查串口存在并且没有被占用", Eng = "Open serial port failed, please check whether serial port is occupied" };
        
            public static YText ClosePort = new YText { Chn = "关闭串口", Eng = "Close" };

            public static YText OpenPortFirst = new YText { Chn = "请先打开串口", Eng = "Open serial port first" };

            public static YText StopScan = new YText { Chn = "停止扫描", Eng = "Stop" };

            /// <summary>
            /// Shown when no nearby WIFI can be found, asking for the name to be typed in instead.
            /// </summary>
            public static YText ManualWifi = new YText { Chn = "无法获取到周边WIFI，请手动输入", Eng = "Cannot find WIFI, please input manual" };

            /// <summary>
            /// NoDevice, NoWifi and NoPassword cover the three inputs that must be filled before
            /// configuration starts.
            /// </summary>
            public static YText NoDevice = new YText { Chn = "请选择ACDP蓝牙设备", Eng = "Please select ACDP bluetooth device" };

            public static YText NoWifi = new YText { Chn = "请输入WIFI名称", Eng = "Please input WIFI name" };

            public static YText NoPassword = new YText { Chn = "请输入WIFI密码", Eng = "Please input WIFI password" };

            /// <summary>
            /// Configuring is the in-progress text; RetryConfig covers failure while the WIFI
            /// settings are written, and Connecting, Ok and RetryConnect cover the later step of
            /// joining the network.
            /// </summary>
            public static YText Configuring = new YText { Chn = "正在配置ACDP设备WIFI...", Eng = "Configuring..." };
            public static YText Cancel = new YText { Chn = "取消配置", Eng = "Cancel" };

            public static YText RetryConfig = new YText { Chn = "配置ACDP设备WIFI失败，请重新尝试.", Eng = "configure ACDP device WIFI failed, please retry" };

            public static YText Connecting = new YText { Chn = "ACDP设备已经写入WIFI配置，正在连接...", Eng = "ACDP device has written WIFI setting, connecting..." };

            public static YText Ok = new YText { Chn = "ACDP设备连接WIFI成功", Eng = "ACDP device connect to WIFI succeed" };

            public static YText RetryConnect = new YText { Chn = "ACDP设备连接WIFI失败，请重新尝试", Eng = "ACDP device connect to WIFI failed, please retry" };

            public static YText ListWifiTitle = new YText { Chn = "初次使用设置（WIFI选择）", Eng = "Initial use settings(WIFI setting)" };

            /// <summary>
            /// Label that goes before the signal-strength value appended to it.
            /// </summary>
            public static YText Rssi = new YText { Chn = "信号强度：", Eng = "RSSI "};
        }

        /// <summary>
        /// Device search and status texts and buttons for the business screens.
        /// </summary>
        public class Business
        {

            public static YText BoxSearching = new YText {Chn = "正在搜索设备...", Eng = "Searching device"};

            /// <summary>
            /// The Chinese text says the device is not bound, and the English says no device was
            /// found.
            /// </summary>
            public static YText BoxNotBind = new YText {Chn = "设备未绑定", Eng = "No Device found"};

            public static YText BoxOnBusy = new YText { Chn = "设备正忙", Eng = "Device is in apply" };
            public static YText Help = new YText { Chn = "帮助", Eng = "Help" };


            public static YText TipBusiness2 = new YText {Chn = "获取的数据格式不正确，请重新尝试", Eng = "Data format incorrect, please retry"};

            public static YText TipBusiness3 = new YText {Chn = "请先选择设备并等待设备绑定", Eng = "Please select device and wait for device to bind"};
            public static YText Detail = new YText { Chn = "详情", Eng = "Detail" };
            public static YText ViewPicture = new YText { Chn = "查看原图", Eng = "View" };

            /// <summary>
            /// The Chinese caption has a space between its two characters, and the English caption
            /// has none.
            /// </summary>
            public static YText Back = new YText { Chn = "返 回", Eng = "Back" };
            public static YText OpenHexEditor = new YText { Chn = "启用专用编程器", Eng = "Open HEX Editor" };

       }

        /// <summary>
        /// Short fragments rather than whole sentences: read in order they report a process
        /// occupying a port and then ask, through Terminal, whether to end it, so they only make
        /// sense when joined that way.
        /// </summary>
        public class Process
        {
            public static YText Check = new YText {Chn = "检测到进程", Eng = "Detected process"};
            public static YText Occupied = new YText {Chn = "占用", Eng = "Occupied"};
            public static YText Port = new YText {Chn = "端口：", Eng = "Port:"};
            public static YText Terminal = new YText {Chn = "是否结束进程？", Eng = "Is End Process?"};
        }

        /// <summary>
        /// Labels for binding a device: the current bound name, a list of devices to choose from,
        /// the unbound state, and the unbind action.
        /// </summary>
        public class DeviceBind
        {
            public static YText CurrentDeviceName = new YText { Chn = "当前绑定的设备名称", Eng = "Current bound device name" };

            public static YText BindDeviceList = new YText { Chn = "可选设备列表，请选择设备进行绑定", Eng = "Optional device list, select device to bind" };

            public static YText Unbound = new YText {Chn = "未绑定", Eng = "Unbound"};

            public static YText Untie = new YText {Chn = "解绑", Eng = "Untie"};
        }

        /// <summary>
        /// Same field names as the share texts in Hex, but separate instances, so editing one group
        /// does not change the other.
        /// </summary>
        public class Share
        {
            public static YText HexShareToFriend = new YText { Chn = "正在分享给好友", Eng = "Sharing to friend" };
            public static YText HexShareSharing = new YText { Chn = "正在分享", Eng = "Sharing" };
            public static YText HexShareFileName = new YText { Chn = "请输入文件名", Eng = "Share file name" };
        }

        /// <summary>
        /// Progress messages for downloading and unpacking archives.
        /// </summary>
        public class Fmt
        {
            /// <summary>
            /// Takes two arguments, {0} and {1}, in the same order in both languages.
            /// </summary>
            public static YText FmtDownloadZip = new YText { Chn = "正在下载{0} {1}...", Eng = "Downloading {0} {1}..." };
            /// <summary>
            /// Takes one argument, {0}, the item just downloaded.
            /// </summary>
            public static YText FmtUnZip = new YText { Chn = "已经下载完成{0}，正在解压...", Eng = "Download {0} finished，unzipping..." };
            /// <summary>
            /// The Chinese text uses {0} and the English has no placeholder; string.Format ignores
            /// arguments it does not use, so the English message shows no name.
            /// </summary>
            public static YText FmtDoneUnZip = new YText { Chn = "已经解压完成{0}", Eng = "Unzipping finished" };
        }

        /// <summary>
        /// Chat texts; both suffixes begin with a hyphen, so appending one to a name leaves a
        /// separator between them.
        /// </summary>
        public class Chat
        {
            public static YText SaleSupportSuffix = new YText {Chn = "-SFAQ(ACDP)", Eng = "-ACDP Sales FAQ"};
            public static YText TechSupportSuffix = new YText {Chn = "-TFAQ(ACDP)", Eng = "-ACDP Technical FAQ"};
            public static YText Uploading = new YText {Chn = "正在发送文件", Eng = "Sending file"};
        }


        /// <summary>
        /// Inside YStrings the simple name Environment refers to this nested class, not
        /// System.Environment, so code in YStrings that needs the system class must write
        /// System.Environment in full.
        /// </summary>
        public class Environment
        {
            /// <summary>
            /// Takes {0}, the detected operating system, and asks whether to continue.
            /// </summary>
            public static YText LessOSystem = new YText { Chn = "检查到您的系统为{0}，为了更好的使用ACDP，我们建议您在Windows 7或以上版本操作系统下使用ACDP，是否继续使用？", Eng = "Check that your system is {0}. For better use of ACDP, we recommend that you use ACDP for operating systems with Windows 7 or above, continue to use?" };
            /// <summary>
            /// Takes {0}, the detected browser version, and asks whether to continue.
            /// </summary>
            public static YText LessIe = new YText { Chn = "检查到您的IE版本为{0}，为了更好的使用ACDP，我们建议您安装IE 11，是否继续使用？", Eng = "Check that your IE version is {0}. For better use of ACDP, we recommend that you install IE 11, continue to use?" };
        }

        /// <summary>
        /// From this group onward the fields are static readonly: the references cannot be
        /// reassigned after the nested class is initialized, unlike the plain static fields above.
        /// </summary>
        public class RemoteFile
        {
            public static readonly YText OpenFtpFail = new YText { Chn = "打开链接失败，请确认手机端已经开启FTP服务且地址正确", Eng = "Failed to open the link. Make sure that the FTP service has been started on the phone and the address is correct." };
            /// <summary>
            /// The \r\n splits the message into the scanning status and a note that phone and PC
            /// must share a local network.
            /// </summary>
            public static readonly YText Scanning = new YText { Chn = "正在扫描周围手机...\r\n请确保手机和PC处于同一个局域网内", Eng = "Scanning around mobile phones...\r\n Make sure the phone and PC are in the same LAN" };
            public static readonly YText ConnectFail = new YText { Chn = "连接手机失败，请重新扫描尝试", Eng = "Failed to connect to mobile phone. Please re-scan and try again." };
        }

        /// <summary>
        /// Entries of the personal menu, plus the login and logout actions.
        /// </summary>
        public class Me
        {
            public static readonly YText LoginX = new YText { Chn = "立即登录", Eng = "Login" };
            public static readonly YText ItemSystemSetting = new YText { Chn = "系统设置", Eng = "System settings" };
            public static readonly YText ItemPersonalInfo = new YText { Chn = "个人资料", Eng = "Personal information" };
            public static readonly YText ItemMyDevice = new YText { Chn = "我的设备", Eng = "My Device" };
            public static readonly YText ItemChangePassword = new YText { Chn = "修改密码", Eng = "Change Password" };
            public static readonly YText ItemDeviceAuth = new YText { Chn = "模块列表", Eng = "Module List" };
            public static readonly YText ItemSlience = new YText { Chn = "消息免打扰", Eng = "Message not to be disturbed" };
            public static readonly YText ItemAbout = new YText { Chn = "关于", Eng = "About" };
            public static readonly YText Logout = new YText { Chn = "退出登录", Eng = "Logout" };
            public static readonly YText ItemFtp = new YText { Chn = "我的文件", Eng = "My File" };
            public static readonly YText ItemVin = new YText { Chn = "VIN查询", Eng = "Search VIN" };
            public static readonly YText ItemMoveAuth = new YText { Chn = "转移授权信息", Eng = "Move authorization information" };
        }

        /// <summary>
        /// Texts for adding, refreshing, syncing and transferring licenses; the transfer texts run
        /// from the current device ID to the exchange code and then the new device's SN code.
        /// </summary>
        public class AddLicense
        {
            /// <summary>
            /// The English escapes the quotes around the target page name so they are part of the
            /// text.
            /// </summary>
            public static readonly YText IfBuy = new YText { Chn = "如已购买，是否跳转到“模块列表”添加授权", Eng = "If you have already purchased, whether to jump to the \"Module List\" to add the authorization?" };
            public static readonly YText IfBuyTip = new YText { Chn = "提示", Eng = "Tip" };
            public static readonly YText IfBuyOK = new YText { Chn = "确定", Eng = "OK" };

            public static readonly YText TipAddLicense = new YText { Chn = "添加授权", Eng = "Add" };
            public static readonly YText TipRefreshLicense = new YText { Chn = "更新授权", Eng = "Refresh" };
            /// <summary>
            /// Label with a colon, meant to be followed by the card number input.
            /// </summary>
            public static readonly YText TipCardNo = new YText { Chn = "授权卡号：", Eng = "Card No." };
            public static readonly YText TipCommit = new YText { Chn = "提交", Eng = "Commit" };
            public static readonly YText TipInput = new YText { Chn = "输入授权卡号", Eng = "Input Card No." };

            public static readonly YText TipAddLicense2 = new YText { Chn = "生成授权同步码", Eng = "Generate License Sync code" };
            public static readonly YText TipAddLicense3 = new YText { Chn = "同步授权信息", Eng = "Synchronize License" };
            public static readonly YText TipAddLicense4 = new YText { Chn = "副机授权同步更新", Eng = "Synchronize License to sub-device" };
            public static readonly YText TipMoveLicense = new YText { Chn = "授权转移", Eng = "License Transfer" };
            public static readonly YText TipMoveLicense2 = new YText { Chn = "当前设备ID", Eng = "Curret Device ID" };
            public static readonly YText TipMoveLicense3 = new YText { Chn = "请输入授权兑换码", Eng = "Please enter License Transfer Code" };
            public static readonly YText TipMoveLicense4 = new YText { Chn = "(经销商或厂家提供)", Eng = "(Provided by Manufacturer or Distributor)" };
            public static readonly YText TipMoveLicense5 = new YText { Chn = "请输入新设备SN码", Eng = "Please enter the new device SN code" };
            public static readonly YText TipMoveLicense6 = new YText { Chn = "设备SN码位置示列▼", Eng = "Device SN code location as following picture ▼" };
            public static readonly YText TipMoveLicense7 = new YText { Chn = "提交", Eng = "Submite" };

        }

        /// <summary>
        /// Button captions for message dialogs; inside YStrings the simple name MessageBox refers
        /// to this class, so another type of that name must be written with its namespace.
        /// </summary>
        public class MessageBox
        {
            public static readonly YText Yes = new YText { Chn = "是", Eng = "Yes" };
            public static readonly YText No = new YText { Chn = "否", Eng = "No" };
            public static readonly YText Cancel = new YText { Chn = "取消", Eng = "Cancel" };
            public static readonly YText OK = new YText { Chn = "确定", Eng = "OK" };
            public static readonly YText Retry = new YText { Chn = "重试", Eng = "Retry" };
            public static readonly YText Abort = new YText { Chn = "中止", Eng = "Abort" };
            public static readonly YText Ignore = new YText { Chn = "忽略", Eng = "Ignore" };
        }

        /// <summary>
        /// Names of the two network lines offered in the line switch that Setup.Net opens.
        /// </summary>
        public class Net
        {
            public static readonly YText Line1 = new YText { Chn = "网络线路1", Eng = "Network line 1" };
            public static readonly YText Line2 = new YText { Chn = "网络线路2", Eng = "Network line 2" };
        }
    }
}
