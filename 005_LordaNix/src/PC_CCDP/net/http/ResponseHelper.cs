/*
 * Compares dotted version strings and unwraps server replies shaped as
 * <Root><CodeType>n</CodeType><CodeData>…</CodeData></Root>. DiagnosisClient uses CompareVersion
 * to decide whether to update and DecodeXmlResult to read POST replies.
 */
using LordaNix.PC_CCDP.log;
using static PC_Update.tools.YTool;
using System;

namespace LordaNix.PC_CCDP.net.http {
    public class ResponseHelper {
        #region 版本号比较
        public static int CompareVersion(string v1, string v2, int sz = 4) {
            var vt1 = ParseVersion(v1, sz);
            var vt2 = ParseVersion(v2, sz);
            if (vt1[0] > vt2[0]) {
                return 1;
            }
            if (vt1[0] < vt2[0]) {
                return -1;
            }
            if (sz > 1) {
                if (vt1[1] > vt2[1]) {
                    return 1;
                }
                if (vt1[1] < vt2[1]) {
                    return -1;
                }
            }

            if (sz > 2) {
                if (vt1[2] > vt2[2]) {
                    return 1;
                }
                if (vt1[2] < vt2[2]) {
                    return -1;
                }
            }
            if (sz > 3) {
                if (vt1[3] > vt2[3]) {
                    return 1;
                }
                if (vt1[3] < vt2[3]) {
                    return -1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Fields past sz are ignored: "1.2.3.4.5" gives [1,2,3,4]. Each field is converted by
        /// YParser.ParseToInt.
        /// </summary>
        public static int[] ParseVersion(string v, int sz = 4) {
            if (string.IsNullOrEmpty(v)) {
                return new[] { 1, 0, 0, 1 };
            }
            var vr = new int[sz];
            var i = 0;
            foreach (var str in v.Split(".".ToCharArray())) {
                if (i == sz) {
                    break;
                }
                vr[i] = YParser.ParseToInt(str);
                i++;
            }
            return vr;
        }
        #endregion


        #region 报文解析协议
        public const string RootS = "<Root>";
        public const string RootE = "</Root>";
        public const string CodeTypeS = "<CodeType>";
        public const string CodeTypeE = "</CodeType>";
        public const string CodeDataS = "<CodeData>";
        public const string CodeDataE = "</CodeData>";
        /// <summary>
        /// status is cleared first. It becomes true only when CodeData is present and the first
        /// character after &lt;CodeType&gt; is "0". Without &lt;Root&gt; the input is returned
        /// unchanged.
        /// </summary>
        public static string DecodeXmlResult(string s, ref bool status) {
            status = false;
            var index = YString.IndexOf(s, RootS, true);
            if (index == -1) {
                return s;
            }

            // Takes the text between <Root> and the end of the string, less the length of </Root>,
            // so the reply is expected to end with </Root>.
            var rtstr = s.Substring(index + RootS.Length, s.Length - RootE.Length - RootS.Length - index);
            index = YString.IndexOf(rtstr, CodeTypeS, true);
            if (index == -1) {
                return rtstr;
            }

            // Only one character of the code is read.
            var ctn = rtstr.Substring(index + CodeTypeS.Length, 1);


            index = YString.IndexOf(rtstr, CodeDataS, true);
            if (index == -1) {
                return rtstr;
            }
            if (ctn == "0") {
                status = true;
            }

            try {
                var start = index + CodeDataS.Length;

                // Assumes a one-character code followed by CodeData. For example,
                // "<CodeType>0</CodeType><CodeData>XYZW</CodeData>" has length 47; 47 - 10 - 11 -
                // 10 - 11 - 1 = 4, so "XYZW" is returned.
                var length = rtstr.Length - CodeDataS.Length - CodeDataE.Length - CodeTypeS.Length - CodeTypeE.Length - 1;
                var message = rtstr.Substring(start, length);
                return message;
            }
            catch (Exception ex) {
                PCLogger.error(ex.Message);
                PCLogger.warn(ex.Source);
            }
            return rtstr;
        }
        #endregion
    }
}
