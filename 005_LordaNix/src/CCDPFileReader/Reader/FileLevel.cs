/*
 * Returns the trimmed text after the first colon on a file's first line, or "1.2" when the file is
 * missing, its first line is blank or it has no colon; a lone "0" after the colon comes back as
 * "".
 */
namespace LordaNix.CCDPFileReader.Reader
{
    public class FileLevel
    {
        public static string Level(string path)
        {
            string line = LineReader.ReadLine(path, 1);
            //version:2.1.2
            string[] datas = Splitter.split(line, ":");
            if (datas == null || datas.Length < 2) return "1.2";
            else {
                return datas[1].Trim();
            }            
        }
    }
}
