/*
 * Searches IN1 for the first occurrence of IN2 and returns its 1-based start position, or 0 when
 * there is none. The scan keeps the candidate start in Ret and the matched count in s2Length, and
 * on a mismatch it rewinds to just after the candidate start.
 */
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    /// <summary>
    /// Returns index of first occurence of string IN2 in IN1
    /// </summary>
    [FUNCTION("INT")]
    public static class FIND
    {
        public unsafe static short __Process(
            [VAR_INPUT("STRING", true)] ref IecStringEx IN1,
            [VAR_INPUT("STRING", true)] ref IecStringEx IN2)
        {
            short Ret = 0;

            // Failsafe
            if (IN2.currentLength <= IN1.currentLength)
            {
                byte* s1 = IN1.GetIecString();
                byte* s2 = IN2.GetIecString();
                short s1Length = IN1.currentLength;
                short s2Length = 0;
                short searchIdx = 0;

                while (searchIdx < s1Length)
                {
                    if (s1[searchIdx] == s2[s2Length])
                    {
                        if (Ret == 0)
                        {
                            Ret = (short)(searchIdx + 1);
                        }

                        s2Length += 1;
                        if (s2Length == IN2.currentLength)
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (s2Length > 0)
                        {
                            // Together with the increment below, this retries from one past the
                            // candidate start, so "ABC" in "AABC" gives 2.
                            searchIdx = (short)(Ret - 1);
                        }
                        Ret = 0;
                        s2Length = 0;
                    }
                    searchIdx += 1;
                }

                // A partial match cut off by the end of IN1, as with "ABC" in "XAB", returns 0.
                if (s2Length < IN2.currentLength)
                {
                    Ret = 0;
                }
            }
            return Ret;
        }
    }
}
