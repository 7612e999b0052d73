/*
 * Static readers that pull typed values out of a string-to-object map, falling back to a default
 * when the map, key or value is missing or can't be used. GetFromMap does the lookup and turns the
 * value into text. The int, bool, double and long readers call it and then parse that text with
 * Convert. A parse failure has its stack trace logged as a warning through PCLogger.
 */
using System;
using System.Collections.Generic;
using LordaNix.PC_CCDP.log;

namespace LordaNix.PC_CCDP.tech.database
{
    public class SqLiteTool
    {
        /// <summary>
        /// 从map中获取String类型数据
        /// </summary>
        /// <param name="map"></param>
        /// <param name="key"></param>
        /// <param name="dft"></param>
        /// <returns></returns>
        public static string GetFromMap(Dictionary<string, object> map, string key, string dft = "")
        {
            // A null map or empty key returns dft, and so do a missing key and a null value below;
            // any other value comes back through its ToString.
            if (map == null || String.IsNullOrEmpty(key))
            {
                return dft;
            }
            if (map.ContainsKey(key))
            {
                object o = map[key];
                if (o != null)
                {
                    return o.ToString();
                }
            }
            return dft;
        }

        public static int GetIntFromMap(Dictionary<string, object> map, string key, int dft = 0)
        {
            // GetFromMap is called with its own default of "", so an empty result means the key
            // was missing, null or empty text, and dft is returned without parsing. Example: "12"
            // gives 12, while "12.5" throws a FormatException, is logged, and gives dft.
            string strval = GetFromMap(map, key);
            if (String.IsNullOrEmpty(strval))
            {
                return dft;
            }
            try
            {
                return Convert.ToInt32(strval);
            }
            catch (Exception e)
            {
                PCLogger.warn(e.StackTrace);
            }
            return dft;
        }

        public static bool GetBoolFromMap(Dictionary<string, object> map, string key, bool dft = false)
        {
            string strval = GetFromMap(map, key);
            if (String.IsNullOrEmpty(strval))
            {
                return dft;
            }
            try
            {
                // Convert.ToBoolean accepts "True" or "false" in any case but not "1", which is
                // logged and returns dft.
                return Convert.ToBoolean(strval);
            }
            catch (Exception e)
            {
                PCLogger.warn(e.StackTrace);
            }
            return dft;
        }

        public static double GetDoubleFromMap(Dictionary<string, object> map, string key, double dft = 0.0)
        {
            string strval = GetFromMap(map, key);
            if (String.IsNullOrEmpty(strval))
            {
                return dft;
            }
            try
            {
                // Parsing uses the current culture's decimal separator.
                return Convert.ToDouble(strval);
            }
            catch (Exception e)
            {
                PCLogger.warn(e.StackTrace);
            }
            return dft;
        }

        public static long GetLongFromMap(Dictionary<string, object> map, string key, long dft = 0)
        {
            string strval = GetFromMap(map, key);
            if (String.IsNullOrEmpty(strval))
            {
                return dft;
            }
            try
            {
                return Convert.ToInt64(strval);
            }
            catch (Exception e)
            {
                PCLogger.warn(e.StackTrace);
            }
            return dft;
        }
    }
}
