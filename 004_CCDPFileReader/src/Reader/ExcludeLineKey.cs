/*
 * Holds three caller-filled lists of line patterns: whole-line matches, prefixes and substrings.
 * SystemReader fills them and passes the object to LineReader.ReadLine.
 */
using System.Collections.Generic;

namespace CCDPFileReader.Reader
{
    public class ExcludeLineKey
    {
        public List<string> SEquals
        {
            get
            {
                return mEquals;
            }

            set
            {
                mEquals = value;
            }
        }

        public List<string> Startwith
        {
            get
            {
                return mStartwith;
            }

            set
            {
                mStartwith = value;
            }
        }

        public List<string> Contains
        {
            get
            {
                return mContains;
            }

            set
            {
                mContains = value;
            }
        }

        /// <summary>
        /// Each list starts empty, so callers can Add at once. A setter may replace a list,
        /// including with null.
        /// </summary>
        private List<string> mEquals = new List<string>();
        private List<string> mStartwith = new List<string>();
        private List<string> mContains = new List<string>();
    }
}
