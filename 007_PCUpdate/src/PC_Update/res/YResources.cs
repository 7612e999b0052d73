/*
 * Derives fixed file-system locations from the application base directory and creates the update
 * download folder on demand.
 */
using System.IO;
using PC_Update.tools;

namespace PC_Update.res {
	public class YResources {
		public static string Root = System.AppDomain.CurrentDomain.BaseDirectory;
		public static string ConfigurePath = System.IO.Path.Combine(Root, "cfg");

		public static string WebPathPcVer = System.IO.Path.Combine(ConfigurePath, "PC.ver");


		public static string WebResourcePath = System.IO.Path.Combine(Root, "WebResource");
		public static string WebPcUpdatePath = System.IO.Path.Combine(WebResourcePath, "update");

		/// <summary>
		/// CreateDirectory also creates missing parents, so WebResource is created too if absent.
		/// </summary>
		public static void CreatePath() {
			if (!Directory.Exists(WebPcUpdatePath)) {
				Directory.CreateDirectory(WebPcUpdatePath);
			}
		}
	}
}
