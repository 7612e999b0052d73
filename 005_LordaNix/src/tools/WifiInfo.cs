/*
 * Holds one network's decoded name and signal strength for Wifi's list.
 */
using LordaNix.PC_CCDP.json;
using static PC_Update.tools.YTool;
using System;

namespace LordaNix.tools
{
 public class WifiInfo
    {
        public String Name { get; set; }
        public int Strength { get; set; }
    }
}
