/*
 * Key names that YCache looks up among the ccdp.xml key/value pairs.
 */
#region

using System;

#endregion

namespace PC_Update.res {
	public class YString {
		public static String KeyHttpHost = "HttpHost";
		public static String KeyHttpPort = "HttpPort";
		public static String KeyHttpName = "HttpName";
		public static String KeyLangName = "Language";
	}
}
