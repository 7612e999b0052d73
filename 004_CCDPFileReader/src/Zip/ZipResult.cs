/*
 * Carries the outcome of a ZipTool call as an EnumZipResult code plus text. Description gives the
 * code's name for every code except UNKNOW, whose results show the stored text, such as an
 * exception message.
 */
using System;

namespace CCDPFileReader.Zip
{
    public class ZipResult
    {
        public EnumZipResult EnumZipResult
        {
            get;
            set;
        }

        private string description;

        public string Description
        {
            get
            {
                // For example, Result(EnumZipResult.NO_FILES).Description is "NO_FILES" even if
                // text was set.
                if (EnumZipResult != EnumZipResult.UNKNOW)
                {
                    return Enum.GetName(typeof(EnumZipResult), EnumZipResult);
                }

                return description;
            }

            set {
                description = value;
            }
        }

        public static ZipResult Result(EnumZipResult r)
        {
            return new ZipResult() { EnumZipResult = r };
        }

        public static ZipResult Unknow(string description)
        {
            return new ZipResult() { EnumZipResult = EnumZipResult.UNKNOW, Description = description };
        }

        public static ZipResult Ok()
        {
            return new ZipResult() { EnumZipResult = EnumZipResult.OK };
        }
    }
}
