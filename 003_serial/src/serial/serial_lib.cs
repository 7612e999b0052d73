#pragma warning disable 1591

namespace serial
{
	public unsafe partial class Serial
	{
	}
}
#pragma warning restore 1591
