/*
 * Reads a system text file and hands each kept line to proc as comma-split fields from
 * Splitter.split. Lines are skipped when they begin with "SYSTEMFILEVER" or "//", contain "N/A" or
 * "N\A", equal ">END" or are blank.
 */
using System;
using LordaNix.CCDPFileReader.Reader;

namespace LordaNix.CCDPFileReader.SYSTEM {
    public class SystemReader {
        public static void ReadTxt(string path, Action<string[]> proc) {
            ExcludeLineKey excludeKey = new ExcludeLineKey();
            excludeKey.Startwith.Add("SYSTEMFILEVER");
            excludeKey.Startwith.Add("//");
            excludeKey.Contains.Add("N/A");
            excludeKey.Contains.Add("N\\A");
            excludeKey.SEquals.Add(">END");
            LineReader.ReadLine(path, excludeKey, (lineNum, line) => {
                string[] data = Splitter.split(line);
                if (proc != null) {
                    proc(data);
                }
            });
        }
    }
}
