using CCDPCommon;
using Xunit;

// the parts keep their state in statics (language, caches, device): tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.CCDPCommon {
	public class YStringsTests {
		[Fact]
		public void TextsFollowTheCurrentLanguage() {
			// The finally block puts Chinese back, because the language is static and shared with
			// the other tests.
			try {
				YTextMap.CurrentLang = Lang.LanguageChn;
				Assert.Equal("取消", YStrings.Get(YStrings.Global.Cancel));
				Assert.Equal("技师圈", YTextMap.Get(YStrings.Bottom.MainFrameTech));
				Assert.Equal("简体中文", YTextMap.LanguageName);
				Assert.Equal("cn", YTextMap.LanguageSimpleName);

				YTextMap.CurrentLang = Lang.LanguageEng;
				Assert.Equal("Cancel", YStrings.Get(YStrings.Global.Cancel));
				Assert.Equal("Technicians", YTextMap.Get(YStrings.Bottom.MainFrameTech));
				Assert.Equal("English", YTextMap.LanguageName);
				Assert.Equal("en", YTextMap.LanguageSimpleName);
				Assert.True(YTextMap.IsEng);

				// a code that is neither: English text, Chinese names, neither flag
				YTextMap.CurrentLang = 7;
				Assert.Equal("Cancel", YStrings.Get(YStrings.Global.Cancel));
				Assert.Equal("简体中文", YTextMap.LanguageName);
				Assert.Equal("cn", YTextMap.LanguageSimpleName);
				Assert.False(YTextMap.IsChn || YTextMap.IsEng);
				Assert.Equal("a-b", YTextMap.Format("{0}-{1}", "a", "b"));
			} finally {
				YTextMap.CurrentLang = Lang.LanguageChn;
			}
		}

		[Fact]
		public void BusyAndNotBoundReadApartInChinese() {
			// This test sets the language itself because it may run before or after the other one.
			YTextMap.CurrentLang = Lang.LanguageChn;
			Assert.NotEqual(YStrings.Get(YStrings.Business.BoxNotBind), YStrings.Get(YStrings.Business.BoxOnBusy));
		}
	}
}
