/*
 * Declares integer command codes for popup notifications, grouped under POP prefixes with two to
 * twelve codes each; no code in this file reads or compares them.
 */
namespace LordaNix.popup
{
    /// <summary>
    /// 弹出命令
    /// </summary>
    public class NotifyCmd
    {
        /// <summary>
        /// Each is a mutable public static int rather than a const, so its value is read at run
        /// time, code elsewhere can reassign it, and a switch cannot use it as a case label.
        /// </summary>
        public static int POP01Notify = 1;
        public static int POP01Notify2 = 2;
        public static int POP02Notify = 257;
        public static int POP02Notify2 = 258;

        public static int POP05Notify = 1281;
        public static int POP05Notify2 = 1282;

        public static int POP05Notify3 = 1283;
        public static int POP05Notify4 = 1284;
        public static int POP05Notify5 = 1285;
        public static int POP05Notify6 = 1286;
        public static int POP05Notify7 = 1287;
        public static int POP05Notify8 = 1288;
        public static int POP05Notify9 = 1289;
        public static int POP05Notify10 = 1296;
        public static int POP05Notify11 = 1297;
        public static int POP05Notify12 = 1298;

        public static int POP06Notify = 1537;
        public static int POP06Notify2 = 1538;

        public static int POP07Notify = 1793;
        public static int POP07Notify2 = 1794;

        public static int POP09Notify = 2305;
        public static int POP09Notify2 = 2306;

        public static int POP0ANotify = 2561;
        public static int POP0ANotify2 = 2562;

        public static int POP0BNotify = 2817;
        public static int POP0BNotify2 = 2818;
        public static int POP0BNotify3 = 2819;
        public static int POP0BNotify4 = 2820;

        public static int POP0CNotify = 3073;
        public static int POP0CNotify2 = 3074;

        public static int POP0DNotify = 3329;
        public static int POP0DNotify2 = 3330;

        public static int POP0ENotify = 3585;
        public static int POP0ENotify2 = 3586;

        public static int POP0FNotify = 3841;
        public static int POP0FNotify2 = 3842;

        public static int POP10Notify = 4097;
        public static int POP10Notify2 = 4098;
    }
}
