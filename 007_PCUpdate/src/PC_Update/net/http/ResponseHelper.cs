/*
 * Compares dotted version strings part by part as integers.
 */
#region

using System;
using PC_Update.tools;

#endregion

namespace PC_Update.net.http {
	public class ResponseHelper {
		/// <summary>
		/// Returns 1, -1 or 0 by comparing the first sz parts (at most four) from left to right,
		/// e.g. "1.2.10" against "1.2.9" gives 1 at the third part, unlike text order.
		/// </summary>
		public static int CompareVersion(string v1, string v2, int sz = 4) {
			var v1Arr = ParseVersion(v1, sz);
			var v2Arr = ParseVersion(v2, sz);

			if (v1Arr[0] > v2Arr[0])
				return 1;

			if (v1Arr[0] < v2Arr[0])
				return -1;

			if (sz > 1) {
				if (v1Arr[1] > v2Arr[1])
					return 1;

				if (v1Arr[1] < v2Arr[1])
					return -1;
			}

			if (sz > 2) {
				if (v1Arr[2] > v2Arr[2]) {
					return 1;
				}

				if (v1Arr[2] < v2Arr[2]) {
					return -1;
				}
			}

			if (sz > 3) {
				if (v1Arr[3] > v2Arr[3]) {
					return 1;
				}

				if (v1Arr[3] < v2Arr[3]) {
					return -1;
				}
			}

			return 0;
		}

		public static int[] ParseVersion(string v, int sz = 4) {
			if (string.IsNullOrEmpty(v))
				return new[] {1, 0, 0, 1};

			int[] rs = new int[sz];

			var count = 0;
			foreach (var s in v.Split(".".ToCharArray())) {
				if (count == sz)
					break;
				rs[count] = YTool.YParser.ParseToInt(s);
				count++;
			}

			return rs;
		}
	}
}
