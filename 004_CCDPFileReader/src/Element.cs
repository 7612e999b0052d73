/*
 * Null-tolerant helpers for reading from arrays, lists, dictionaries and delimited strings, for
 * emptiness tests, and for string equality and ordering. A position out of range, a missing key or
 * a null container returns the caller's default instead of throwing. The string comparisons treat
 * null and empty alike.
 */
using System;
using System.Collections.Generic;

namespace CCDPFileReader
{
    public class Element
    {
        public static T At<T>(T[] elements, int pos, T defautValue = default(T))
        {
            if (elements == null || pos < 0 || pos >= elements.Length)
                return defautValue;

            return elements[pos];
        }

        public static T At<T>(List<T> elements, int pos, T defautValue = default(T))
        {
            if (elements == null || pos < 0 || pos >= elements.Count)
                return defautValue;

            return elements[pos];
        }

        /// <summary>
        /// Returns dft when the map is null or lacks the key. A null key is still passed to
        /// ContainsKey, which throws ArgumentNullException.
        /// </summary>
        public static TV At<TK, TV>(Dictionary<TK, TV> map, TK key, TV dft = default(TV))
        {
            if (map == null)
            {
                return dft;
            }
            if (map.ContainsKey(key))
            {
                return map[key];
            }

            return dft;
        }


        /// <summary>
        /// For string arrays this non-generic overload is chosen over At&lt;T&gt;, so a missing
        /// position yields "" rather than null.
        /// </summary>
        public static string At(string[] values, int pos, string dft = "")
        {
            if (values == null || pos < 0 || pos >= values.Length)
                return dft;

            return values[pos];
        }

        /// <summary>
        /// Writes into the given array in place and returns that same array. A null array or an
        /// out-of-range position leaves it untouched.
        /// </summary>
        public static string[] Set(string[] values, int pos, string val )
        {
            if (values == null || pos < 0 || pos >= values.Length)
                return values;

            values[pos] = val;

            return values;
        }

        /// <summary>
        /// Splits on each character of mark, not on mark as a whole. For example, At("a;b,c", 2,
        /// ",;") returns "c". A null or empty value gives dft.
        /// </summary>
        public static string At(string value, int pos, string mark = ",", string dft = "")
        {
            if (string.IsNullOrEmpty(value))
                return dft;

            return At(value.Split(mark.ToCharArray()), pos, dft);
        } 

        public static bool Empty<T>(T[] items)
        {
            if (items == null || items.Length == 0)
                return true;

            return false;
        }

        public static bool Empty<T>(List<T> items)
        {
            if (items == null || items.Count == 0)
                return true;

            return false;
        }

        public static bool Contains( List<string> items, string item, bool bIgnoreCase = true  )
        {
            if( Empty(items) || string.IsNullOrEmpty(item) )
                return false;

            // Equals here resolves to the string overload below, so matching ignores case and an
            // empty entry never matches.
            return items.Exists((it) => Equals(it, item));
        }

        public static bool Contains(string[] items, string item, bool bIgnoreCase = true)
        {
            if (Empty(items) || string.IsNullOrEmpty(item))
                return false;

            return Array.Exists(items, (it) => Equals(it, item));
        }

        public static bool BothEmpty(string src, string dst)
        {
            if (string.IsNullOrEmpty(src) && string.IsNullOrEmpty(dst))
                return true;

            return false;
        }

        /// <summary>
        /// Two null or empty strings are unequal here; BothEmpty covers that case.
        /// </summary>
        public static bool Equals(string src, string dst, bool bIgnoreCase = true)
        {
            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dst))
                return false;

            return src.Equals(dst, bIgnoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Never returns 0. Compare(3, 3) and Compare(5, 2) both give 1; only a smaller s1 gives
        /// -1.
        /// </summary>
        public static int Compare(int s1, int s2)
        {
            if (s1 < s2)
                return -1;

            return 1;
        }

        /// <summary>
        /// Null and empty strings sort first and are equal to each other, so Compare(null, "a") is
        /// -1 and Compare("", null) is 0. Otherwise a current-culture comparison decides.
        /// </summary>
        public static int Compare(string s1, string s2, bool ingnoreCase = true)
        {
            if( string.IsNullOrEmpty(s1) && string.IsNullOrEmpty(s2)  )
                return 0;

            if( string.IsNullOrEmpty(s1) && !string.IsNullOrEmpty(s2)  )
                return -1;

            if (!string.IsNullOrEmpty(s1) && string.IsNullOrEmpty(s2))
                return 1;

            return string.Compare( s1, s2, ingnoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture );
        }
    }
}
