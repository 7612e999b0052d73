/*
 * Looks up interface strings by TextIndex in one shared YTextMap, where each entry holds a Chinese
 * and an English text. The value of CurrentLang decides which of the two Get returns, and it
 * starts as Chinese until a caller sets it.
 */
using System;
using System.Collections.Generic;

namespace PC_Update.i18n {
	public class Lang {
		/// <summary>
		/// Numeric language codes compared with YTextMap.CurrentLang; only LanguageEng changes what
		/// Get returns.
		/// </summary>
		public static int LanguageChn = 1, LanguageEng = 2, LanguageFra = 3;
		public static String LanguageNameChn = "简体中文", LanguageNameEng = "English", LanguageNameFra = "France";
	}

	class YText {
		public string Chn;
		public string Eng;
	}

	public class YTextMap {
		private Dictionary<TextIndex, YText> _mDictionary;
		private static readonly YTextMap MTextMap = new YTextMap();

		public static YTextMap TextMap => MTextMap;

		public int CurrentLang { get; set; }

		/// <summary>
		/// Any value other than LanguageEng, LanguageFra included, yields the Chinese text; an id
		/// missing from the dictionary throws KeyNotFoundException.
		/// </summary>
		public string Get(TextIndex id) {
			if (CurrentLang == Lang.LanguageEng)
				return _mDictionary[id].Eng;
			
			return _mDictionary[id].Chn;
		}

		private YTextMap() {
			CurrentLang = Lang.LanguageChn;
			Initialize();
		}

		private void Initialize() {
			_mDictionary = new Dictionary<TextIndex, YText>() {
				{TextIndex.CheckNewVersion, new YText() {
					Chn = "正在检测版本信息...",
					Eng = "Checking the version information..."}},
				{TextIndex.AlreayNewest, new YText() {
					Chn = "已经是最新版本",
					Eng = "It's the latest version."}},
				{TextIndex.HttpDownloadError, new YText() {
					Chn = "下载失败，请检查网络",
					Eng = "Download failed, please check the network"}},
				{TextIndex.ResourceUpdateMessageNetLinkFail, new YText() {
					Chn = "连接服务器失败，请检查网络",
					Eng = "Cannot connect to server ,please check network"}},
				{TextIndex.LoadingUnzip, new YText() {
					Chn = "正在解压缩:",
					Eng = "Extracting file: "}}
			};
		}
	}
}
