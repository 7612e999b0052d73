/*
 * Keeps one process-wide current language code and maps it to a display name and a short name. Any
 * code other than the Chinese or English constant falls back to the Chinese names. Text lookup for
 * a YText pair is passed straight to YStrings.Get.
 */
namespace CCDPCommon {
	public class Lang {
		public static int LanguageChn = 1;
		public static int LanguageEng = 2;

		public static string LanguageNameChn = "简体中文";
		public static string LanguageNameEng = "English";
		
		public static string LanguageSimpleNameChn = "cn";
		public static string LanguageSimpleNameEng = "en";
	}

	public class YText {
		public string Chn;
		public string Eng;
	}

	public class FixedText {
		public static string Marked = "√";
	}

	public class YTextMap {
		/// <summary>
		/// Static, so every caller shares one setting; it starts as Chinese until CurrentLang is
		/// assigned.
		/// </summary>
		private static int _lang = Lang.LanguageChn;
		
		public static string Get(YText tx) {
			return YStrings.Get(tx);
		}
		
		public static int CurrentLang {
			get {return _lang;}
			set {_lang = value;}
		}
		
		public static string LanguageName {
			get {
				if (CurrentLang == Lang.LanguageChn) {
					return Lang.LanguageNameChn;
				}else if (CurrentLang == Lang.LanguageEng) {
					return Lang.LanguageNameEng;
				}
				// Codes matching neither constant, such as 0 or 3, fall through to the Chinese
				// name.
				return Lang.LanguageNameChn;
			}
		}
		
		public static string LanguageSimpleName {
			get {
				if (CurrentLang == Lang.LanguageChn) {
					return Lang.LanguageSimpleNameChn;
				}else if (CurrentLang == Lang.LanguageEng) {
					return Lang.LanguageSimpleNameEng;
				}
				return Lang.LanguageSimpleNameChn;
			}
		}
		
		public static bool IsChn {
			get {return CurrentLang == Lang.LanguageChn;}
		}
		
		public static bool IsEng {
			get {return CurrentLang == Lang.LanguageEng;}
		}
		
		/// <summary>
		/// Thin wrapper over string.Format, which throws FormatException when fmt refers to an
		/// index past the end of items.
		/// </summary>
		public static string Format(string fmt, params object[] items) {
			return string.Format(fmt, items);
		}
	}
}
