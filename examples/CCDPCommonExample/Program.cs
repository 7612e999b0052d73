using System;
using CCDPCommon;

namespace CCDPCommonExample {
	// prints a few texts of 001_CCDPCommon in Chinese, then in English
	class Program {
		static void Main() {
			foreach (var lang in new[] {Lang.LanguageChn, Lang.LanguageEng}) {
				YTextMap.CurrentLang = lang;
				Console.WriteLine($"[{YTextMap.LanguageName} / {YTextMap.LanguageSimpleName}]");
				Console.WriteLine(YStrings.Get(YStrings.Global.Caption));
				Console.WriteLine(YStrings.Get(YStrings.Bottom.MainFrameTech));
				Console.WriteLine(YTextMap.Format(YStrings.Get(YStrings.Tips.Question.HasNewVersion), "1.0.2"));
			}
		}
	}
}
