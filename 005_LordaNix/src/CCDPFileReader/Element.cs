/*
 * Null- and range-tolerant helpers for reading arrays, lists, maps and comma-separated strings,
 * and for comparing strings. When a container is null or an index falls outside it, they return a
 * caller-supplied default instead of throwing. The string At overload splits its input and hands
 * the pieces to the array At. Contains relies on Empty and Equals, so the rule that empty strings
 * never match carries through all of them.
 */
using System.Collections.Generic;

namespace LordaNix.CCDPFileReader
{
    public class Element
    {
        /// <summary>
        /// 获取元素
        /// 这个函数用于避免检查obj和size
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="elements"></param>
        /// <param name="pos"></param>
        /// <param name="defautValue"></param>
        /// <returns></returns>
        public static T At<T>(T[] elements, int pos, T defautValue = default(T))
        {
            // A negative pos, a pos equal to or past Length, or a null array all yield
            // defautValue; e.g. pos 3 on a three-item array returns the default.
            if (elements == null || pos < 0 || pos >= elements.Length)
            {
                return defautValue;
            }
            return elements[pos];
        }
        /// <summary>
        /// 获取元素
        /// 这个函数用于避免检查obj和size
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="elements"></param>
        /// <param name="pos"></param>
        /// <param name="defautValue"></param>
        /// <returns></returns>
        public static T At<T>(List<T> elements, int pos, T defautValue = default(T))
        {
            if (elements == null || pos < 0 || pos >= elements.Count)
            {
                return defautValue;
            }
            return elements[pos];
        }
        /// <summary>
        /// 获取MAP中某一key的值,类型安全
        /// </summary>
        /// <typeparam name="TK"></typeparam>
        /// <typeparam name="TV"></typeparam>
        /// <param name="map"></param>
        /// <param name="key"></param>
        /// <param name="dft"></param>
        /// <returns></returns>
        public static TV At<TK, TV>(Dictionary<TK, TV> map, TK key, TV dft = default(TV))
        {
            if (map == null)
            {
                return dft;
            }
            // A missing key and a null map both give dft, so a stored value equal to dft cannot be
            // told apart from an absent key.
            if (map.ContainsKey(key))
            {
                return map[key];
            }
            return dft;
        }
        public static string At(string[] values, int pos, string dft = "")
        {
            if (values == null || pos < 0 || pos >= values.Length)
            {
                return dft;
            }
            return values[pos];
        }
        /// <summary>
        /// Writes in place and returns the same array; an out-of-range pos or a null array leaves
        /// it untouched and returns it as given.
        /// </summary>
        public static string[] Set(string[] values, int pos, string val)
        {
            if (values == null || pos < 0 || pos >= values.Length)
            {
                return values;
            }
            values[pos] = val;
            return values;
        }
        public static string At(string value, int pos, string mark = ",", string dft = "")
        {
            if (string.IsNullOrEmpty(value))
            {
                return dft;
            }
            // Splits on every character of mark and keeps empty pieces: At("a,,b", 2) returns "b",
            // while At("a,b", 2) returns dft because only two pieces exist.
            return At(value.Split(mark.ToCharArray()), pos, dft);
        }
        public static bool Empty<T>(T[] items)
        {
            if (items == null || items.Length == 0)
            {
                return true;
            }
            return false;
        }
        public static bool Empty<T>(List<T> items)
        {
            if (items == null || items.Count == 0)
            {
                return true;
            }
            return false;
        }
        public static bool Contains(List<string> items, string item, bool bIgnoreCase = true)
        {
            if (Empty(items) || string.IsNullOrEmpty(item))
            {
                return false;
            }
            // Matching goes through Equals below, so with the default bIgnoreCase the test is
            // case-insensitive under the current culture.
            return items.Exists(it => { return Equals(it, item, bIgnoreCase); });
        }
        public static bool Contains(string[] items, string item, bool bIgnoreCase = true)
        {
            if (Empty(items) || string.IsNullOrEmpty(item))
            {
                return false;
            }
            return System.Array.Exists(items, it => { return Equals(it, item, bIgnoreCase); });
        }
        public static bool BothEmpty(string src, string dst)
        {
            if (string.IsNullOrEmpty(src) && string.IsNullOrEmpty(dst))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Unlike string.Equals, two empty or null strings are not equal here; BothEmpty covers
        /// that case separately.
        /// </summary>
        public static bool Equals(string src, string dst, bool bIgnoreCase = true)
        {
            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dst))
            {
                return false;
            }
            return src.Equals(dst, bIgnoreCase?System.StringComparison.CurrentCultureIgnoreCase : System.StringComparison.CurrentCulture);
        }
        /// <summary>
        /// 不考虑相等的情况
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <returns></returns>
        public static int Compare(int s1, int s2)
        {
            // Equal values give 1, so Compare(3, 3) returns 1 and Compare(2, 3) returns -1; 0 is
            // never returned.
            return s1 >= s2 ? 1 : -1;
        }
        /// <summary>
        /// 仅在s2为空的情况下返回1
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="ingnoreCase"></param>
        /// <returns></returns>
        public static int Compare(string s1, string s2, bool ingnoreCase = true)
        {
            // Null and empty count as the smallest value: Compare("", "a") is -1, Compare("a",
            // null) is 1, and two empty inputs give 0; only non-empty pairs reach the culture
            // comparison.
            if (string.IsNullOrEmpty(s1) && string.IsNullOrEmpty(s2))
            {
                return 0;
            }
            if (string.IsNullOrEmpty(s1) && !string.IsNullOrEmpty(s2))
            {//s1 < s2
                return -1;
            }
            if (!string.IsNullOrEmpty(s1) && string.IsNullOrEmpty(s2))
            { //s1 > s2
                return 1;
            }
            return string.Compare(s1, s2, ingnoreCase ? System.StringComparison.CurrentCultureIgnoreCase : System.StringComparison.CurrentCulture);
        }
    }
}
