using System.Security;

#pragma warning disable 1591

namespace std
{
}
#pragma warning restore 1591
