/*
 * Returns the stored current length of the string, without scanning its characters.
 */
namespace ProConOS_eCLR
{
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("INT")]
    public static class LEN
    {
        public static short __Process([VAR_INPUT("STRING", true), NameVisible(false)] ref IecStringEx IN1)
        {
            return IN1.currentLength;
        }
    }
}
