/*
 * Plain data holder for one Antisteal entry's type, name, Supid and formula values.
 */
using System;

namespace LordaNix.PC_CCDP.device
{
	//认证包txt中的Antisteal
	public class AntistealTxt
	{
		public string Type;
		public string Name;
		public string Supid;
		public string Formula;
		public string FormulaName;
	}
}
