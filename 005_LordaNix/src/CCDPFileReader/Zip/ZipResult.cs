/*
 * Pairs an EnumZipResult code with text, created through the Result, Unknow and Ok factories.
 */
namespace LordaNix.CCDPFileReader.Zip
{
    public class ZipResult
    {
        private string description;
        public EnumZipResult EnumZipResult { get; set; }
        public string Description
        {
            // For any code but UNKNOW the enum member's name is returned and the stored text is
            // ignored, so Ok().Description is "OK"; only Unknow("x") yields "x".
            get
            {
                if (EnumZipResult != EnumZipResult.UNKNOW)
                {
                    return System.Enum.GetName(typeof(EnumZipResult), EnumZipResult);
                }
                return description;
            }
            set { description = value; }
        }
        public static ZipResult Result(EnumZipResult r)
        {
            return new ZipResult { EnumZipResult = r };
        }
        public static ZipResult Unknow(string description)
        {
            return new ZipResult { EnumZipResult = EnumZipResult.UNKNOW, Description = description };
        }
        public static ZipResult Ok()
        {
            return new ZipResult { EnumZipResult = EnumZipResult.OK };
        }
    }
}
