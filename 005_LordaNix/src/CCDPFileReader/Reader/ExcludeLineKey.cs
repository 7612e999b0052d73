/*
 * Holds three lists of exclusion strings that LineReader.CheckLine applies to every line. A line
 * is dropped when it equals an SEquals entry, starts with a Startwith entry or contains a Contains
 * entry. All lists start empty, so a fresh instance excludes nothing beyond blank lines.
 */
using System.Collections.Generic;

namespace LordaNix.CCDPFileReader.Reader
{
    public class ExcludeLineKey
    {
        private List<string> equals = new List<string>();

        public List<string> SEquals
        {
            get { return equals; }
            set { equals = value; }
        }

        private List<string> startwith = new List<string>();

        public List<string> Startwith
        {
            get { return startwith; }
            set { startwith = value; }
        }

        private List<string> contains = new List<string>();

        public List<string> Contains
        {
            get { return contains; }
            set { contains = value; }
        }
    }
}
