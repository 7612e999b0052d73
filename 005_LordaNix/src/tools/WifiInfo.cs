using LordaNix.PC_CCDP.json;
using LordaNix.PC_CCDP.tools.YTool;
using System;

namespace LordaNix.tools
{
 public class WifiInfo
    {
        public String Name { get; set; }
        public int Strength { get; set; }
    }
}
