using LordaNix.CCDPFileReader.Zip;

namespace LordaNix.PC_CCDP.zip
{
    /// <summary>
    /// 解压缩入口，交给 ZipTool.UnZip
    /// </summary>
    public class ZipHelper
    {
        /// <summary>
        /// UnZip0 and UnZip both pass straight to ZipTool.UnZip and differ only in name.
        /// </summary>
        public static ZipResult UnZip0(string zipedFile, string output)
        {
            return ZipTool.UnZip(zipedFile, output);
        }

        public static ZipResult UnZip(string zipedFile, string output)
        {
            return ZipTool.UnZip(zipedFile, output);
        }
    }
}
