/*
 * Reads a text file through LineReader.ReadLine with an ExcludeLineKey of prefixes, substrings and
 * one whole-line value. Each line it delivers is split on commas and handed to the callback.
 */
using CCDPFileReader.Reader;
using System;

namespace CCDPFileReader.SYSTEM
{
    public class SystemReader
    {

        public static void ReadTxt(string path, Action<string[]> proc)
        {
            ExcludeLineKey key = new ExcludeLineKey();
            key.Startwith.Add("SYSTEMFILEVER");
            key.Startwith.Add("//");

            key.Contains.Add("N/A");
            key.Contains.Add("N\\A");

            key.SEquals.Add(">END");

            LineReader.ReadLine(path, key, (int lineNum, string line) =>
            {
                string[] items = Splitter.split(line, ",", -1);

                // A null proc is allowed; lines are then read and split but nothing receives them.
                if( proc != null )
                proc(items);
                return;
            });
        }
    }
}
