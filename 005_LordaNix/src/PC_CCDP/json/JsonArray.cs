/*
 * Wraps a Newtonsoft JArray so callers can read elements by index and get a fallback value instead
 * of an exception, append strings, ints and other wrappers, and print the array as compact or
 * indented JSON. Each wrapper owns one JArray, which is created empty, parsed from text or
 * converted from a token. JsonObject.GetArray builds instances through the token constructor.
 * Adding a JsonObject or JsonArray stores that wrapper's underlying token, taken from Value().
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LordaNix.PC_CCDP.json
{
    public class JsonArray
    {
        /// <summary>
        /// Holds the text given to the string constructor; the other constructors leave it null.
        /// </summary>
        protected string Source;

        private readonly JArray _jarr;


        public JsonArray()
        {
            _jarr = new JArray();
        }

        /// <summary>
        /// Throws if s is not valid JSON or is not an array; Source is set only by this constructor.
        /// </summary>
        public JsonArray(string s)
        {
            Source = s;
            // A null parse result becomes a JsonReaderException, while text that parses to an
            // object or a scalar fails the JArray cast with an InvalidCastException.
            _jarr = (JArray)JsonConvert.DeserializeObject(s) ?? throw new JsonReaderException("No JSON array in the text.");
        }

        public JsonArray(JToken token)
        {
            _jarr = JArray.FromObject(token);//转换报错，使用FromObject方法转换
        }

        /**
	 * 底层jsonarray对象
	 * @return
	 */

        public JToken Value()
        {
            // Returns the live JArray itself, not a copy, so changes made through it show up in
            // this wrapper.
            return _jarr;
        }


        /**
	 * 返回json长度
	 * @return
	 */

        public int Length()
        {
            return _jarr.Count;
        }

        /**
	 * 获取jsonarray的第i个位置的元素
	 * @param i
	 * @return
	 */

        public string Get(int i)
        {
            // An index outside 0 to Length()-1 throws inside the try and yields "", so an empty
            // result can mean a missing element or an empty string value.
            try
            {
                return _jarr[i].ToString();
            }
            catch (Exception ) { }
            return "";
        }

        /**
	 * 根据i从jsonarray中获取某个bool值
	 * @param i 
	 * @return
	 */

        public bool GetBool(int i, bool dft = false)
        {
            bool ret = dft;

            try
            {
                // Parses the element's text, so true or "False" work, but 1 or "yes" make Convert
                // throw and fall back to dft.
                return Convert.ToBoolean(_jarr[i].ToString());
            }
            catch (Exception ) { }
            return ret;
        }

        /**
	 * 根据i从jsonarray中获取某个int值
	 * @param i
	 * @return
	 */

        public int GetInt(int i, int dft = 0)
        {
            int ret = dft;

            try
            {
                // Parses the element's text: 42 gives 42, but 3.5 becomes "3.5", which
                // Convert.ToInt32 rejects, so dft is returned; values beyond the int range also
                // fall back.
                return Convert.ToInt32(_jarr[i].ToString());
            }
            catch (Exception ) { }
            return ret;
        }

        /**
	 * 根据i从jsonarray中获取某个long值
	 * @param i
	 * @return
	 */

        public long GetLong(int i, long dft = 0L)
        {
            long ret = dft;

            try
            {
                return Convert.ToInt64(_jarr[i].ToString());
            }
            catch (Exception ) { }
            return ret;
        }

        /**
	 * 根据i从jsonarray中获取某个double值
	 * @param i
	 * @return
	 */

        public double GetDouble(int i, double dft = 0.0)
        {
            double ret = dft;

            try
            {
                return Convert.ToDouble(_jarr[i].ToString());
            }
            catch (Exception ) { }
            return ret;
        }

        /**
	 * 根据i从jsonarray中获取JsonObject
	 * @param i
	 * @return
	 */
        public JsonObject GetObject(int i)
        {
            try
            {
                // Returns null on a bad index or a non-object element, unlike
                // JsonObject.GetObject, which returns an empty object.
                return new JsonObject(_jarr[i]);
            }
            catch (Exception ) { }
            return null;
        }

        /**
	 * 向json中添加一个字符串类型的数据
	 * @param val
	 */

        public void Add(string val)
        {
            _jarr.Add(val);
        }

        /**
	 * 向jsonarray中添加一个int类型的数据
	 * @param val
	 */

        public void Add(int val)
        {
            _jarr.Add(val);
        }

        /**
         * 向jsonarray中添加一个jsonobject类型的数据
         * @param val
         */

        public void Add(JsonObject val)
        {
            // A null val throws a NullReferenceException at val.Value() before anything is added.
            _jarr.Add(val.Value());
        }

        /**
	 * 向jsonarray中添加一个jsonarray类型的数据
	 * @param val
	 */

        public void Add(JsonArray val)
        {
            _jarr.Add(val.Value());
        }

        /**
	 * 转化为string类型
	 * @return
	 */

        public override string ToString()
        {
            // Compact JSON with no whitespace; FormatString gives the indented form.
            return _jarr.ToString(Formatting.None);
        }

        /**
	 * 样式化输出
	 * @return
	 */

        public string Format(Formatting fmt)
        {
            return _jarr.ToString(fmt);
        }

        /**
	 * 排版输出
	 * @return
	 */

        public string FormatString()
        {
            return _jarr.ToString(Formatting.Indented);
        }
    }
}
