/*
 * Holds the UI's shared look and language settings: fixed fonts and colours as static fields, a
 * table of language ids and names, and YTextMap. YTextMap keeps the current language id in one
 * static field that every language property reads. Text lookup itself is handed on to YStrings, so
 * YTextMap only tracks which language is active and how it is named.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LordaNix.PC_CCDP.CCDPCommon
{
    /// <summary>
    /// Top-level font set, a separate type from the nested Common.YFont below; each entry is Times
    /// New Roman in points, with GDI character set 134 passed to the constructor.
    /// </summary>
    public class YFont
    {
        /// <summary>
        /// Each static Font is a single instance shared by every user of the field, so disposing it
        /// would affect every control that uses it.
        /// </summary>
        public static Font EnF9 = new Font("Times New Roman", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
        public static Font EnF10 = new Font("Times New Roman", 10f, FontStyle.Regular, GraphicsUnit.Point, 134);
        public static Font EnF12 = new Font("Times New Roman", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
        public static Font EnF14 = new Font("Times New Roman", 14f, FontStyle.Regular, GraphicsUnit.Point, 134);
    }
    public class Common
    {
        public class YFont
        {
            public static Font TextFont9 = new Font("Consolas", 9f);

            public static Font TextFont10 = new Font("Consolas", 10f);

            public static Font TextFont11 = new Font("Consolas", 11f);

            public static Font TextFont12 = new Font("Consolas", 12f);

            public static Font TextFont13 = new Font("Consolas", 13f);

            public static Font TextFont14 = new Font("Consolas", 14f);
            /// <summary>
            /// The only entry that does not use Consolas; if that face is not installed, the Font
            /// constructor substitutes a system default font.
            /// </summary>
            public static Font TextFont宋体12 = new Font("宋体", 12f);

            public static Font TextFont10Bold = new Font("Consolas", 10f, FontStyle.Bold);
        }//YFont
        public class YColor
        {

            /// <summary>
            /// Line, minor text and placeholder colours are separate fields that happen to share
            /// Silver, so changing one leaves the others as they are.
            /// </summary>
            public static Color LineColor = Color.Silver;

            public static Color MajorTextColor = SystemColors.ControlText;

            public static Color MinorTextColor = Color.Silver;

            public static Color PlaceholdColor = Color.Silver;

            public static Color MarkColor = SystemColors.AppWorkspace;

            /// <summary>
            /// Item background colours by state: the hover colour, the normal background and the
            /// selected colour.
            /// </summary>
            public class ItemColor
            {

                public static Color HoverColor = Color.WhiteSmoke;

                public static Color BackgroundColor = Color.White;

                public static Color SelectedColor = Color.Orange;
            }
        }//YColor
    }

    public class AsyncBoundObject
    {
        /// <summary>
        /// Shows a modal message box, so the calling thread waits until the user closes it.
        /// </summary>
        public void sm(string str)
        {
            MessageBox.Show(str);
        }
    }//class

    public class Lang
    {
        /// <summary>
        /// Numeric language ids that are compared against YTextMap.CurrentLang; the name properties
        /// treat any other id as Chinese.
        /// </summary>
        public static int LanguageChn = 1;
        public static int LanguageEng = 2;
        public static int LanguageFra = 3;
        public static string LanguageNameChn = "简体中文";
        public static string LanguageNameEng = "English";
        public static string LanguageNameFra = "France";
        public static string LanguageSimpleNameChn = "cn";
        public static string LanguageSimpleNameEng = "en";
        public static string LanguageSimpleNameFra = "fr";
    }

    public class YText
    {
        public string Chn;
        public string Eng;
        public string Fra;
    }

    /**
     * @description 固定语言文本常量。
     * */
    public class FixedText
    {
        public static string Marked = "√";
    }

    public class YTextMap
    {
        /// <summary>
        /// Starts as Chinese (1) until CurrentLang is set; the setter stores any int without
        /// checking it against the Lang ids.
        /// </summary>
        private static int _lang = Lang.LanguageChn;

        public static string Get(YText tx)
        {
            return YStrings.Get(tx);
        }//Get(YText tx)

        public static int CurrentLang
        {
            get
            {
                return _lang;
            }
            set
            {
                _lang = value;
            }
        }//CurrentLang

        /// <summary>
        /// Falls back to the Chinese name for an unknown id, so CurrentLang = 7 gives the same
        /// result as 1.
        /// </summary>
        public static string LanguageName
        {
            get
            {
                if (CurrentLang == Lang.LanguageChn)
                    return Lang.LanguageNameChn;
                if (CurrentLang == Lang.LanguageEng)
                    return Lang.LanguageNameEng;
                if (CurrentLang == Lang.LanguageFra)
                    return Lang.LanguageNameFra;
                return Lang.LanguageNameChn;
            }
        }//LanguageName

        public static string LanguageSimpleName
        {
            get
            {
                if (CurrentLang == Lang.LanguageChn)
                    return Lang.LanguageSimpleNameChn;
                if (CurrentLang == Lang.LanguageEng)
                    return Lang.LanguageSimpleNameEng;
                if (CurrentLang == Lang.LanguageFra)
                    return Lang.LanguageSimpleNameFra;
                return Lang.LanguageSimpleNameChn;
            }
        }//LanguageSimpleName

        /// <summary>
        /// Unlike the name properties, these flags test exact ids, so for an unknown id such as 7
        /// all three are false even though LanguageName reports Chinese.
        /// </summary>
        public static bool IsChn
        {
            get
            {
                return CurrentLang == Lang.LanguageChn;
            }
        }

        public static bool IsEng
        {
            get
            {
                return CurrentLang == Lang.LanguageEng;
            }
        }

        public static bool IsFra
        {
            get
            {
                return CurrentLang == Lang.LanguageFra;
            }
        }

        /// <summary>
        /// Passes straight through to string.Format; a placeholder index beyond the supplied items
        /// throws FormatException.
        /// </summary>
        public static string Format(string fmt, params object[] items)
        {
            return string.Format(fmt, items);
        }
    }//YTextMap
}
