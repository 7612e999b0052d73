/*
 * Wraps a Newtonsoft JObject with case-insensitive key lookups that return a default instead of
 * throwing. Put methods add new properties, Replace methods remove a key and then add it, and the
 * object prints as compact or indented JSON. Text that fails to parse is logged through
 * PCLogger.error and leaves an empty object, so a JsonObject built from a string never holds a
 * null JObject. Nested values come back as new JsonArray or JsonObject wrappers built from the
 * stored token. Putting a wrapper stores the token from its Value().
 */
using System;
using LordaNix.PC_CCDP.log;
 
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LordaNix.PC_CCDP.json
{
    public class JsonObject
    {
        /// <summary>
        /// Keeps the text passed to the string constructor, with null replaced by an empty string;
        /// the other constructors leave it null.
        /// </summary>
        protected string Source;

        private readonly JObject _jobj;

        public JsonObject()
        {
            _jobj = new JObject();
        }

        /**
	 * 用字符串构造一个对象
	 * @param s
	 */

        public JsonObject(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = "";
            }
            Source = s;
            try
            {
                // A null parse result gives an empty object. Text that parses to an array or a
                // scalar fails the JObject cast and lands in the catch, which logs the message and
                // also falls back to an empty object.
                _jobj = (JObject)JsonConvert.DeserializeObject(s) ?? new JObject();
            }
            catch (Exception e)
            {
                PCLogger.error(e.Message);
                _jobj = new JObject();
            }
        }

        public JsonObject(JToken token)
        {
            // Throws when the token can't become an object; GetObject relies on catching that.
            _jobj = JObject.FromObject(token);
        }

        /**
	 * 底层JSONObject对象
	 * @return
	 */

        public JToken Value()
        {
            return _jobj;
        }


        /**
	 * 返回json长度
	 * @return
	 */

        public int Length()
        {
            return _jobj.Count;
        }

        /**
	 * 判断是否包含key对应的值
	 * @param key
	 * @return
	 */

        public bool Contain(string key)
        {
            JToken token;
            // The key match ignores case under the current culture, so Contain("NAME") finds
            // "name".
            return _jobj.TryGetValue(key, StringComparison.CurrentCultureIgnoreCase, out token);
        }

        /**
	 * 删除某一个key值
	 * @param key
	 */

        public bool Remove(string key)
        {
            try
            {
                // Removal matches the key exactly, so a key that Contain finds only under
                // different casing is not removed, and false is returned.
                return _jobj.Remove(key);
            }
            catch (Exception ) { }
            return false;
        }

        /**
         * 根据key获取string类型的数据
         * @param key
         * @return
         */

        public string Get(string key)
        {
            string ret = "";

            try
            {
                JToken pvalue;
                // A missing key and JSON null both return "". The string cast turns a number such
                // as 5 into "5", but throws for an object or array, which the catch also turns
                // into "".
                if (_jobj.TryGetValue(key, StringComparison.CurrentCultureIgnoreCase, out pvalue) && pvalue != null && pvalue.Type != JTokenType.Null)
                {
                    return (string)pvalue;
                }
            }
            catch (Exception ) { }
            return ret;
        }

        /**
	 * 根据key获取bool类型的数据
	 * @param key
	 */

        public bool GetBool(string key, bool dft = false)
        {
            bool ret = dft;

            try
            {
                JToken pvalue;
                if (_jobj.TryGetValue(key, StringComparison.CurrentCultureIgnoreCase, out pvalue) && pvalue != null && pvalue.Type != JTokenType.Null)
                {
                    // A missing key, JSON null, or a cast that throws all end in returning dft.
                    return (bool)pvalue;
                }
            }
            catch (Exception ) { }
            return ret;
        }

        /**
	 * 根据key获取int类型的数据
	 * @param key
	 * @return
	 */

        public int GetInt(string key, int dft = 0)
        {
            int ret = dft;

            try
            {
                JToken pvalue;
                if (_jobj.TryGetValue(key, StringComparison.CurrentCultureIgnoreCase, out pvalue) && pvalue != null && pvalue.Type != JTokenType.Null)
                {
                    // The int, long and double getters share this pattern: a missing key or JSON
                    // null gives dft, and a cast that throws, for example on an object or
                    // non-numeric text such as "abc", is caught and also gives dft.
                    return (int)pvalue;
                }
            }
            catch (Exception ) { }
            return ret;
        }

        /**
	 * 根据key获取long类型的数据
	 * @param key
	 * @return
	 */

        public long GetLong(string key, long dft = 0L)
        {
            long ret = dft;

            try
            {
                JToken pvalue;
                if (_jobj.TryGetValue(key, StringComparison.CurrentCultureIgnoreCase, out pvalue) && pvalue != null && pvalue.Type != JTokenType.Null)
                {
                    return (long)pvalue;
                }
            }
            catch (Exception ) { }
            return ret;
        }

        /**
	 * 根据key获取double类型的数据
	 * @param key
	 * @return
	 */

        public double GetDouble(string key, double dft = 0.0)
        {
            double ret = dft;

            try
            {
                JToken pvalue;
                if (_jobj.TryGetValue(key, StringComparison.CurrentCultureIgnoreCase, out pvalue) && pvalue != null && pvalue.Type != JTokenType.Null)
                {
                    return (double)(double)pvalue;
                }
            }
            catch (Exception ) { }
            return ret;
        }

        /**
	 * 根据key获取jsonarray类型的数据
	 * @param key
	 * @return
	 */

        public JsonArray GetArray(string key)
        {
            try
            {
                JToken pvalue;
                // Unlike the scalar getters, this does not skip JSON null. A null or non-array
                // value makes the JsonArray constructor throw, so the empty array below is
                // returned, just as for a missing key.
                if (_jobj.TryGetValue(key, StringComparison.CurrentCultureIgnoreCase, out pvalue))
                {
                    return new JsonArray(pvalue);
                }
            }
            catch (Exception ) { }
            return new JsonArray();
        }

        /**
	 * 根据key获取jsonobject类型的数据
	 * @param key
	 * @return
	 */

        public JsonObject GetObject(string key)
        {
            try
            {
                JToken pvalue;
                if (_jobj.TryGetValue(key, StringComparison.CurrentCultureIgnoreCase, out pvalue))
                {
                    // Always returns a wrapper, never null: missing keys and failed conversions
                    // give an empty object.
                    return new JsonObject(pvalue);
                }
            }
            catch (Exception ) { }
            return new JsonObject();
        }


        /**
	 * 向json中添加一个字符串类型的数据
	 * @param key
	 * @param val
	 */

        public void Put(string key, string val)
        {
            // JObject.Add throws an ArgumentException if the exact key already exists, so
            // overwriting goes through Replace.
            _jobj.Add(key, val);
        }

        /**
	 * 向json中添加一个int类型的数据
	 * @param key
	 * @param val
	 */

        public void Put(string key, int val)
        {
            _jobj.Add(key, val);
        }

        /**
	 * 向json中添加一个long类型的数据
	 * @param key
	 * @param val
	 */

        public void Put(string key, long val)
        {
            _jobj.Add(key, val);
        }

        /**
	 * 向json中添加一个double类型的数据
	 * @param key
	 * @param val
	 */

        public void Put(string key, double val)
        {
            _jobj.Add(key, val);
        }

        /**
	 * 向json中添加一个jsonarray类型的数据
	 * @param key
	 * @param val
	 */

        public void Put(string key, JsonArray val)
        {
            // A null val throws at val.Value() before anything is added.
            _jobj.Add(key, val.Value());
        }

        /**
	 * 向json中添加一个jsonobject类型的数据
	 * @param key
	 * @param val
	 */

        public void Put(string key, JsonObject val)
        {
            _jobj.Add(key, val.Value());
        }

        public void Put(string key, JToken val)
        {
            _jobj.Add(key, val);
        }

        /// <summary>
        /// 替换键原有的数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Replace(string key, JToken value)
        {
            // Remove matches the key exactly and its result is ignored, so Put then adds the key
            // whether or not it was present.
            Remove(key);
            Put(key, value);
        }

        /// <summary>
        /// 替换键原有的数据
        /// </summary>
        public void Replace(string key, JsonObject json)
        {
            Remove(key);
            Put(key, json);
        }

        /// <summary>
        /// 替换键原有的数据
        /// </summary>
        public void Replace(string key, JsonArray json)
        {
            Remove(key);
            Put(key, json);
        }
        /**
	 * 转化为string类型
	 * @return
	 */

        public override string ToString()
        {
            return _jobj.ToString(Formatting.None);
        }

        /**
	 * 样式化输出
	 * @return
	 */

        public string Format(Formatting fmt)
        {
            return _jobj.ToString(fmt);
        }

        /**
	 * 排版输出
	 * @return
	 */

        public string FormatString()
        {
            return _jobj.ToString(Formatting.Indented);
        }
    }
}
