/*
 * Declares an empty public class with no members, fields or behavior.
 */
namespace LordaNix
{
    public class Class1
    {
    }
}
