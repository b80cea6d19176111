/*
 * Prints traces of the Iec61131Lib blocks and functions run on the eCLR classes, one section after
 * another from Main. A block is set up once. Each loop step then writes its inputs, calls
 * __Process and prints its outputs. The timers read ProConOS_eCLR.Environment.TickCount, which Run
 * moves 50 ms per cycle, so their traces follow simulated time; TOF_R is the exception and sleeps
 * in real time. Functions are called through static __Process methods. Generic arguments are built
 * by Var in unmanaged memory and passed as Any, and strings are IecStringEx buffers from S. Calls
 * that return a string go through Call, which catches a task abort and prints the logged error, so
 * the remaining calls still run.
 */
using System;
using System.Globalization;
using System.Iec61131Lib;
using System.Runtime.InteropServices;
using System.Threading;
using Eclr;
using Eclr.Pcos;
using ProConOS_eCLR;
using Clock = ProConOS_eCLR.Environment;

namespace Iec61131Example
{
    /// <summary>
    /// Runs the standard library's blocks and functions the way the eCLR runtime does: a block is
    /// created, initialized and processed once a cycle with its inputs set before and its outputs
    /// read after; a function gets its generic arguments as Any and its strings as IecStringEx.
    /// </summary>
    internal static unsafe class Program
    {
        /// <summary>
        /// Timers sets its own starting tick before any timer runs, so its traces do not depend on
        /// the order in which the sections run.
        /// </summary>
        private static void Main()
        {
            // Console placeholders format floats and doubles with the current culture, so this
            // makes values such as -2.5 print with a point rather than a comma.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Timers();
            CountersEdgesBistables();
            Bcd();
            Strings();
            Conversions();
            Numeric();
        }

        /// <summary>
        /// Every timer gets PT = 100 ms and one input per 50 ms cycle, so two cycles make one PT.
        /// Run advances the clock after each cycle: TON runs from -150 and leaves 250, TOF leaves
        /// 650, TP leaves 1100 and TON_R leaves 1200.
        /// </summary>
        private static void Timers()
        {
            Console.WriteLine("== Timers, PT = T#100ms, one cycle every 50 ms (IN/Q/ET)");
            // The clock starts 150 ms before the tick count wraps, which the timers must survive.
            Clock.TickCount = -150;
            TON ton = new TON { PT = 100 };
            ton.__Init();
            Run("TON", "1 1 1 1 0 1 1 0", i => { ton.IN = i; ton.__Process(); }, () => ton.Q, () => ton.ET);
            TOF tof = new TOF { PT = 100 };
            tof.__Init();
            Run("TOF", "1 0 0 0 0 1 0 1", i => { tof.IN = i; tof.__Process(); }, () => tof.Q, () => tof.ET);
            TP tp = new TP { PT = 100 };
            tp.__Init();
            Run("TP", "1 1 1 1 0 1 0 0 0", i => { tp.IN = i; tp.__Process(); }, () => tp.Q, () => tp.ET);

            TON_R tonR = new TON_R { PT = 100 };
            // rctor comes before __Init, and from here on Q and ET are read through the __R
            // pointer, not from fields of the instance.
            tonR.rctor();
            tonR.__Init();
            Run("TON_R", "1 1", i => { tonR.IN = i; tonR.__Process(); }, () => tonR.__R->Q, () => tonR.__R->ET);
            // A restart one second later: a new instance on the same retentive memory resumes.
            Clock.TickCount += 1000;
            // The new instance is given tonR's __R pointer and gets no rctor call, so the values
            // printed below come from that same memory. Its cycles run at 2200, 2250 and 2300,
            // which is 1050 ms after tonR's last cycle at 1150.
            TON_R restarted = new TON_R { PT = 100, __R = tonR.__R };
            restarted.__Init();
            Run("TON_R after restart", "1 1 0", i => { restarted.IN = i; restarted.__Process(); }, () => restarted.__R->Q, () => restarted.__R->ET);
            TP_R tpR = new TP_R { PT = 100 };
            tpR.rctor();
            tpR.__Init();
            Run("TP_R", "1 0 0 0", i => { tpR.IN = i; tpR.__Process(); }, () => tpR.__R->Q, () => tpR.__R->ET);

            // TOF_R reads System.Environment.TickCount, so it runs on the system clock.
            TOF_R tofR = new TOF_R { PT = 100 };
            tofR.rctor();
            tofR.__Init();
            Console.Write("TOF_R (system clock: IN=0, then 150 ms later):");
            // IN goes 1, 0, 0, 1. Sleep waits only after a 0, so the second 0 is processed at
            // least 150 ms after the first, beyond PT, and the final 1 comes at least another 150
            // ms later.
            foreach (bool input in new[] { true, false, false, true })
            {
                tofR.IN = input;
                tofR.__Process();
                Console.Write(" {0}/{1}/{2}", input ? 1 : 0, tofR.__R->Q ? 1 : 0, tofR.__R->ET);
                Thread.Sleep(input ? 0 : 150);
            }
            Console.WriteLine();
        }

        /// <summary>
        /// Gives one cycle per space-separated entry: "1" means IN = TRUE and any other entry means
        /// FALSE. After printing IN/Q/ET the clock moves 50 ms, so "1 1" started at 1100 runs
        /// cycles at 1100 and 1150 and leaves the clock at 1200.
        /// </summary>
        private static void Run(string name, string inputs, Action<bool> cycle, Func<bool> q, Func<uint> et)
        {
            Console.Write(name + ":");
            foreach (string input in inputs.Split(' '))
            {
                cycle(input == "1");
                Console.Write(" {0}/{1}/{2}", input, q() ? 1 : 0, et());
                Clock.TickCount += 50;
            }
            Console.WriteLine();
        }

        /// <summary>
        /// Each character is one cycle, and every cycle assigns all inputs, so an input that was
        /// TRUE drops back to FALSE unless the character sets it again.
        /// </summary>
        private static void CountersEdgesBistables()
        {
            Console.WriteLine("== Counters (CV/Q), edges and bistables, one column a cycle");
            CTU ctu = new CTU { PV = 3 };
            ctu.__Init();
            Console.Write("CTU PV=3, CU 0 1 0 1 0 1 0 1 then RESET:");
            // CU is TRUE on every second character, which gives four rising edges against PV = 3;
            // the final R raises RESET while CU is low.
            foreach (char c in "01010101R")
            {
                ctu.CU = c == '1';
                ctu.RESET = c == 'R';
                ctu.__Process();
                Console.Write(" {0}/{1}", ctu.CV, ctu.Q ? 1 : 0);
            }
            Console.WriteLine();
            CTD ctd = new CTD { PV = 2 };
            ctd.__Init();
            Console.Write("CTD PV=2, LOAD then CD 1 0 1 0 1:");
            foreach (char c in "L10101")
            {
                ctd.CD = c == '1';
                ctd.LOAD = c == 'L';
                ctd.__Process();
                Console.Write(" {0}/{1}", ctd.CV, ctd.Q ? 1 : 0);
            }
            Console.WriteLine();
            CTUD ctud = new CTUD { PV = 2 };
            ctud.__Init();
            Console.Write("CTUD PV=2 (CV/QU/QD), U=CU D=CD B=both 0=none L=LOAD R=RESET, U0U0B0D0L0R:");
            // Each active letter is followed by 0, so every U, D and B is a fresh rising edge; B
            // raises CU and CD in the same cycle.
            foreach (char c in "U0U0B0D0L0R")
            {
                ctud.CU = c == 'U' || c == 'B';
                ctud.CD = c == 'D' || c == 'B';
                ctud.LOAD = c == 'L';
                ctud.RESET = c == 'R';
                ctud.__Process();
                Console.Write(" {0}/{1}/{2}", ctud.CV, ctud.QU ? 1 : 0, ctud.QD ? 1 : 0);
            }
            Console.WriteLine();

            R_TRIG rTrig = new R_TRIG();
            F_TRIG fTrig = new F_TRIG();
            rTrig.__Init();
            fTrig.__Init();
            string rising = "", falling = "";
            // One CLK drives both triggers; it rises in the second and sixth columns and falls in
            // the fourth and seventh.
            foreach (char c in "0110010")
            {
                rTrig.CLK = fTrig.CLK = c == '1';
                rTrig.__Process();
                fTrig.__Process();
                rising += rTrig.Q ? " 1" : " 0";
                falling += fTrig.Q ? " 1" : " 0";
            }
            Console.WriteLine("CLK 0 1 1 0 0 1 0: R_TRIG.Q" + rising + ", F_TRIG.Q" + falling);

            RS rs = new RS();
            SR sr = new SR();
            rs.__Init();
            sr.__Init();
            string rsQ = "", srQ = "";
            // The first digit drives SET or SET1 and the second drives RESET1 or RESET. The 11
            // steps raise both inputs at once, which is the case where RS and SR can differ.
            foreach (string step in "10 00 11 00 01 11".Split(' '))
            {
                rs.SET = sr.SET1 = step[0] == '1';
                rs.RESET1 = sr.RESET = step[1] == '1';
                rs.__Process();
                sr.__Process();
                rsQ += rs.Q1 ? " 1" : " 0";
                srQ += sr.Q1 ? " 1" : " 0";
            }
            Console.WriteLine("SET/RESET 10 00 11 00 01 11: RS.Q1" + rsQ + ", SR.Q1" + srQ);
        }

        /// <summary>
        /// The hex format shows each BCD nibble as one decimal digit.
        /// </summary>
        private static void Bcd()
        {
            Console.WriteLine("== BCD");
            Console.WriteLine("INT_TO_W_BCD(1234) = 16#{0:X}", INT_TO_W_BCD.__Process(1234));
            Console.WriteLine("DINT_TO_D_BCD(99999999) = 16#{0:X}", DINT_TO_D_BCD.__Process(99999999));
            // 10000 has five decimal digits, one more than the four nibbles of a WORD hold.
            Console.WriteLine("DINT_TO_W_BCD(10000) = 16#{0:X} (overflow)", DINT_TO_W_BCD.__Process(10000));
            Console.WriteLine("SINT_TO_B_BCD(-1) = 16#{0:X} (negative)", SINT_TO_B_BCD.__Process(-1));
            Console.WriteLine("DINT_TO_L_BCD(-5) = 16#{0:X} (negative)", DINT_TO_L_BCD.__Process(-5));
            Console.WriteLine("W_BCD_TO_INT(16#1234) = {0}", W_BCD_TO_INT.__Process(0x1234));
            Console.WriteLine("L_BCD_TO_LINT(16#9999999999999999) = {0}", L_BCD_TO_LINT.__Process(0x9999999999999999));
            // A is not a decimal digit, so this word is not valid BCD.
            Console.WriteLine("W_BCD_TO_INT(16#12A4) = {0} (bad nibble)", W_BCD_TO_INT.__Process(0x12A4));
            // 16#40000 read as BCD is 40000, which is above the INT maximum of 32767.
            Console.WriteLine("D_BCD_TO_INT(16#40000) = {0} (overflow)", D_BCD_TO_INT.__Process(0x40000));
        }

        /// <summary>
        /// The lambdas capture result and hello, so every call writes the same result buffer, and
        /// Call prints it right after the call that wrote it.
        /// </summary>
        private static void Strings()
        {
            Console.WriteLine("== String functions (STRING[80] unless given)");
            IecStringEx result = S(""), hello = S("Hello");
            Console.WriteLine("LEN('Hello') = {0}", LEN.__Process(ref hello));
            Call("LEFT('Hello', 3)", () => { Any n = Var<short>(3); LEFT.__Process(ref result, ref hello, ref n); return result; });
            // N = 7 is more than the five characters of 'Hello'.
            Call("LEFT('Hello', 7)", () => { Any n = Var<short>(7); LEFT.__Process(ref result, ref hello, ref n); return result; });
            Call("RIGHT('Hello', USINT#2)", () => { Any n = Var<byte>(2); RIGHT.__Process(ref result, ref hello, ref n); return result; });
            // N is given as a REAL here, and REAL is outside ANY_INT; FWUtils.CheckAnyIntLimited
            // returns false for any argument that is not an integer.
            Call("RIGHT('Hello', REAL#2.0)", () => { Any n = Var(2.0f); RIGHT.__Process(ref result, ref hello, ref n); return result; });
            Call("MID('Hello', L:=3, P:=2)", () => { Any l = Var<short>(3), p = Var<short>(2); MID.__Process(ref result, ref hello, ref l, ref p); return result; });
            Call("MID('Hello', L:=3, P:=0)", () => { Any l = Var<short>(3), p = Var<short>(0); MID.__Process(ref result, ref hello, ref l, ref p); return result; });
            // small holds at most 8 characters, fewer than the 12 of 'Hello, World'.
            IecStringEx world = S(", World"), small = S("", 8);
            Call("CONCAT('Hello', ', World')", () => { CONCAT.__Process(ref result, ref hello, ref world); return result; });
            Call("CONCAT('Hello', ', World') into STRING[8]", () => { CONCAT.__Process(ref small, ref hello, ref world); return small; });
            IecStringEx xy = S("XY"), text = S("Hello");
            Call("INSERT('Hello', 'XY', 2)", () => { Any p = Var<short>(2); INSERT.__Process(ref result, ref hello, ref xy, ref p); return result; });
            Call("INSERT('Hello', 'XY', 0)", () => { Any p = Var<short>(0); INSERT.__Process(ref result, ref hello, ref xy, ref p); return result; });
            // The result and IN1 are the same variable, so the call writes into the string it
            // reads. FWUtils.MemCopy picks its copy direction from the order of the buffers, so
            // overlapping bytes are read before they are overwritten.
            Call("text := INSERT(text := 'Hello', 'XY', 2)", () => { Any p = Var<short>(2); INSERT.__Process(ref text, ref text, ref xy, ref p); return text; });
            // Here the result aliases IN2 instead, the text that is inserted.
            Call("xy := INSERT('Hello', xy, 1)", () => { Any p = Var<short>(1); INSERT.__Process(ref xy, ref hello, ref xy, ref p); return xy; });
            Call("DELETE('Hello', L:=2, P:=2)", () => { Any l = Var<short>(2), p = Var<short>(2); DELETE.__Process(ref result, ref hello, ref l, ref p); return result; });
            // The aliasing INSERT above changed text, so it is reset for the DELETE case.
            text = S("Hello");
            Call("text := DELETE(text := 'Hello', L:=3, P:=1)", () => { Any l = Var<short>(3), p = Var<short>(1); DELETE.__Process(ref text, ref text, ref l, ref p); return text; });
            // P = 4 with L = 3 would reach position 6, which is past the end of 'Hello'.
            Call("DELETE('Hello', L:=3, P:=4)", () => { Any l = Var<short>(3), p = Var<short>(4); DELETE.__Process(ref result, ref hello, ref l, ref p); return result; });
            IecStringEx j = S("J"), tiny = S("", 4);
            Call("REPLACE('Hello', 'J', L:=1, P:=1)", () => { Any l = Var<short>(1), p = Var<short>(1); REPLACE.__Process(ref result, ref hello, ref j, ref l, ref p); return result; });
            // Replacing one character keeps 'Hello' at five characters, one more than STRING[4]
            // holds.
            Call("REPLACE('Hello', 'J', L:=1, P:=1) into STRING[4]", () => { Any l = Var<short>(1), p = Var<short>(1); REPLACE.__Process(ref tiny, ref hello, ref j, ref l, ref p); return tiny; });
            IecStringEx ll = S("ll"), longer = S("Hello!");
            Console.WriteLine("FIND('Hello', 'll') = {0}", FIND.__Process(ref hello, ref ll));
            Console.WriteLine("FIND('Hello', 'Hello!') = {0} (IN2 longer than IN1)", FIND.__Process(ref hello, ref longer));

            // abc2 is a second buffer with the same text, so EQ_STRING compares two different
            // buffers. Under FWUtils.StringCompare, 'abc' against 'ab' stops at 'c' against the
            // terminating zero and gives a positive result.
            IecStringEx abc = S("abc"), abd = S("abd"), abc2 = S("abc"), ab = S("ab");
            Console.WriteLine("EQ_STRING('abc','abc') = {0}, NE_STRING('abc','abd') = {1}, LT_STRING('abc','abd') = {2}, LE_STRING('abd','abc') = {3}, GT_STRING('abc','ab') = {4}, GE_STRING('ab','abc') = {5}",
                EQ_STRING.__Process(ref abc, ref abc2), NE_STRING.__Process(ref abc, ref abd), LT_STRING.__Process(ref abc, ref abd),
                LE_STRING.__Process(ref abd, ref abc), GT_STRING.__Process(ref abc, ref ab), GE_STRING.__Process(ref ab, ref abc));
        }

        private static void Conversions()
        {
            Console.WriteLine("== Conversions (FORMAT '' gives the plain text, else one printf conversion)");
            Call("INT_TO_STRING(-42, '')", () => { IecStringEx r = S(""), f = S(""); INT_TO_STRING.__Process(ref r, -42, ref f); return r; });
            // Under FWUtils.Format the 0 flag pads between sign and digits: width 5 minus one sign
            // minus two digits leaves two zeros, giving -0042.
            Call("INT_TO_STRING(-42, '%05d')", () => { IecStringEx r = S(""), f = S("%05d"); INT_TO_STRING.__Process(ref r, -42, ref f); return r; });
            Call("BYTE_TO_STRING(255, '16#%02X')", () => { IecStringEx r = S(""), f = S("16#%02X"); BYTE_TO_STRING.__Process(ref r, 255, ref f); return r; });
            // %x formats the raw byte, not the sign-extended value, so SINT -1 gives ff.
            Call("SINT_TO_STRING(-1, '%x')", () => { IecStringEx r = S(""), f = S("%x"); SINT_TO_STRING.__Process(ref r, -1, ref f); return r; });
            // The - flag pads on the right: 4000000000 has ten digits, so two spaces come before
            // ].
            Call("UDINT_TO_STRING(4000000000, '[%-12u]')", () => { IecStringEx r = S(""), f = S("[%-12u]"); UDINT_TO_STRING.__Process(ref r, 4000000000, ref f); return r; });
            Call("ULINT_TO_STRING(18446744073709551615, '')", () => { IecStringEx r = S(""), f = S(""); ULINT_TO_STRING.__Process(ref r, ulong.MaxValue, ref f); return r; });
            Call("REAL_TO_STRING(3.14159, '%.2f')", () => { IecStringEx r = S(""), f = S("%.2f"); REAL_TO_STRING.__Process(ref r, 3.14159f, ref f); return r; });
            Call("LREAL_TO_STRING(-12345.678, '%+.3e')", () => { IecStringEx r = S(""), f = S("%+.3e"); LREAL_TO_STRING.__Process(ref r, -12345.678, ref f); return r; });
            Call("LREAL_TO_STRING(0.1, '')", () => { IecStringEx r = S(""), f = S(""); LREAL_TO_STRING.__Process(ref r, 0.1, ref f); return r; });
            // 3723004 ms is 3600000 + 120000 + 3000 + 4. TimeText takes the units from largest to
            // smallest and leaves out the zero ones, here days, which gives 1h2m3s4ms.
            Call("TIME_TO_STRING(T#1h2m3s4ms, '')", () => { IecStringEx r = S(""), f = S(""); TIME_TO_STRING.__Process(ref r, 3723004, ref f); return r; });
            // %% becomes one percent sign and is not counted as a conversion, so %u is the only
            // conversion.
            Call("TIME_TO_STRING(T#1.5s, '%u ms = 100%%')", () => { IecStringEx r = S(""), f = S("%u ms = 100%%"); TIME_TO_STRING.__Process(ref r, 1500, ref f); return r; });
            // Two conversions make Format return null; Store logs that as a bad call parameter and
            // aborts the task. A %d on a REAL, in the next call, is the same case.
            Call("INT_TO_STRING(1, '%d and %d')", () => { IecStringEx r = S(""), f = S("%d and %d"); INT_TO_STRING.__Process(ref r, 1, ref f); return r; });
            Call("REAL_TO_STRING(1.0, '%d')", () => { IecStringEx r = S(""), f = S("%d"); REAL_TO_STRING.__Process(ref r, 1.0f, ref f); return r; });
            // 123456 needs six characters but r holds four, which is Store's string-overflow case.
            Call("DINT_TO_STRING(123456, '') into STRING[4]", () => { IecStringEx r = S("", 4), f = S(""); DINT_TO_STRING.__Process(ref r, 123456, ref f); return r; });

            // Each Temp call refills the one static temp, and each function returns before the
            // next argument's Temp runs, so the calls on one line never see each other's text.
            Console.WriteLine("STRING_TO_INT('16#7FFF') = {0}", STRING_TO_INT.__Process(ref Temp("16#7FFF")));
            // Under FWUtils.Parse the text is trimmed, and single underscores between digits are
            // dropped, which gives -1000.
            Console.WriteLine("STRING_TO_INT(' -1_000 ') = {0}", STRING_TO_INT.__Process(ref Temp(" -1_000 ")));
            Console.WriteLine("STRING_TO_BYTE('2#1010_1010') = {0}", STRING_TO_BYTE.__Process(ref Temp("2#1010_1010")));
            Console.WriteLine("STRING_TO_USINT('8#17') = {0}", STRING_TO_USINT.__Process(ref Temp("8#17")));
            // For a negative signed value the limit is 2^63, one more than the positive limit, so
            // the LINT minimum parses.
            Console.WriteLine("STRING_TO_LINT('-9223372036854775808') = {0}", STRING_TO_LINT.__Process(ref Temp("-9223372036854775808")));
            Console.WriteLine("STRING_TO_ULINT('16#FFFF_FFFF_FFFF_FFFF') = {0}", STRING_TO_ULINT.__Process(ref Temp("16#FFFF_FFFF_FFFF_FFFF")));
            Console.WriteLine("STRING_TO_REAL('1.5E3') = {0}", STRING_TO_REAL.__Process(ref Temp("1.5E3")));
            Console.WriteLine("STRING_TO_LREAL('-0.25') = {0}", STRING_TO_LREAL.__Process(ref Temp("-0.25")));
            // 1 m plus 30 s is 60000 + 30000 = 90000 ms.
            Console.WriteLine("STRING_TO_TIME('T#1m30s') = {0} ms", STRING_TO_TIME.__Process(ref Temp("T#1m30s")));
            Console.WriteLine("STRING_TO_TIME('TIME#1.5s') = {0} ms", STRING_TO_TIME.__Process(ref Temp("TIME#1.5s")));
            // Parse returns on each of these without writing: 200 is above SINT's 127, -1 is
            // negative for an unsigned type, x is not a digit, an underscore may not follow 16#,
            // and h after s breaks the unit order.
            Console.WriteLine("Not converted (result 0): STRING_TO_SINT('200') = {0}, STRING_TO_UINT('-1') = {1}, STRING_TO_DINT('12x') = {2}, STRING_TO_WORD('16#_F') = {3}, STRING_TO_TIME('T#1s1h') = {4}",
                STRING_TO_SINT.__Process(ref Temp("200")), STRING_TO_UINT.__Process(ref Temp("-1")), STRING_TO_DINT.__Process(ref Temp("12x")),
                STRING_TO_WORD.__Process(ref Temp("16#_F")), STRING_TO_TIME.__Process(ref Temp("T#1s1h")));
        }

        private static void Numeric()
        {
            Console.WriteLine("== ABS, TRUNC, selection, rotation");
            Any absInt = Var<short>(0), absReal = Var(0.0f), absDint = Var(99);
            Any minusFive = Var<short>(-5), minusTwoHalf = Var(-2.5f);
            ABS.__Process(ref absInt, ref minusFive);
            ABS.__Process(ref absReal, ref minusTwoHalf);
            // The result variable is DINT while the input is INT; it starts at 99, so a result
            // that was never written shows up.
            ABS.__Process(ref absDint, ref minusFive);
            Console.WriteLine("ABS(INT#-5) = {0}, ABS(REAL#-2.5) = {1}, DINT result of ABS(INT#-5) stays {2}", *(short*)absInt.pValue, *(float*)absReal.pValue, *(int*)absDint.pValue);
            Any truncInt = Var<short>(0), truncDint = Var(0), truncByte = Var<byte>(0);
            Any real = Var(3.7f), lreal = Var(-3.7), big = Var(200.9);
            TRUNC.__Process(ref truncInt, ref real);
            TRUNC.__Process(ref truncDint, ref lreal);
            // 200.9 truncates to 200, which fits in a USINT's 0 to 255.
            TRUNC.__Process(ref truncByte, ref big);
            Console.WriteLine("TRUNC(REAL#3.7) to INT = {0}, TRUNC(LREAL#-3.7) to DINT = {1}, TRUNC(LREAL#200.9) to USINT = {2}", *(short*)truncInt.pValue, *(int*)truncDint.pValue, *(byte*)truncByte.pValue);

            Console.WriteLine("SEL_INT(FALSE, 1, 2) = {0}, SEL_LREAL(TRUE, 1.5, 2.5) = {1}, SEL_TIME(TRUE, T#1s, T#2s) = {2} ms",
                SEL_INT.__Process(false, 1, 2), SEL_LREAL.__Process(true, 1.5, 2.5), SEL_TIME.__Process(true, 1000, 2000));
            Console.WriteLine("LIMIT_INT(0, 150, 100) = {0}, LIMIT_REAL(0.0, -1.5, 1.0) = {1}, MAX_DINT(-7, 3) = {2}, MIN_SINT(-7, 3) = {3}, MAX_LREAL(1.5, 2.5) = {4}, MIN_LINT(5, 6) = {5}",
                LIMIT_INT.__Process(0, 150, 100), LIMIT_REAL.__Process(0f, -1.5f, 1f), MAX_DINT.__Process(-7, 3), MIN_SINT.__Process(-7, 3), MAX_LREAL.__Process(1.5, 2.5), MIN_LINT.__Process(5, 6));
            IecStringEx b = S("b"), a = S("a"), c = S("c"), z = S("z"), result = S("");
            Call("SEL_STRING(TRUE, 'a', 'b')", () => { SEL_STRING.__Process(ref result, true, ref a, ref b); return result; });
            Call("LIMIT_STRING('b', 'z', 'c')", () => { LIMIT_STRING.__Process(ref result, ref b, ref z, ref c); return result; });
            Call("MAX_STRING('a', 'c')", () => { MAX_STRING.__Process(ref result, ref a, ref c); return result; });
            Call("MIN_STRING('c', 'a')", () => { MIN_STRING.__Process(ref result, ref c, ref a); return result; });

            // Counts of 9, 17, 20 and 33 are larger than the 8, 16, 16 and 32 bit widths; the -1
            // count in the next line is negative, and that result prints in decimal.
            Console.WriteLine("ROL_BYTE(16#81, 1) = 16#{0:X}, ROL_BYTE(16#81, 9) = 16#{1:X}, ROR_BYTE(16#81, 1) = 16#{2:X}, ROL_WORD(16#8001, 17) = 16#{3:X}, ROR_WORD(16#0001, 20) = 16#{4:X}",
                ROL_BYTE.__Process(0x81, 1), ROL_BYTE.__Process(0x81, 9), ROR_BYTE.__Process(0x81, 1), ROL_WORD.__Process(0x8001, 17), ROR_WORD.__Process(0x0001, 20));
            Console.WriteLine("ROL_DWORD(16#80000001, 4) = 16#{0:X}, ROR_DWORD(16#1, 33) = 16#{1:X}, ROL_LWORD(16#8000000000000000, 1) = 16#{2:X}, ROR_LWORD(1, 4) = 16#{3:X}, ROL_BYTE(16#81, -1) = {4}",
                ROL_DWORD.__Process(0x80000001, 4), ROR_DWORD.__Process(1, 33), ROL_LWORD.__Process(0x8000000000000000, 1), ROR_LWORD.__Process(1, 4), ROL_BYTE.__Process(0x81, -1));
        }

        /// <summary>
        /// Runs one call as a task cycle: prints the STRING result, or the logged error once the
        /// call aborts the task.
        /// </summary>
        private static void Call(string call, Func<IecStringEx> body)
        {
            try
            {
                Console.WriteLine("{0} = '{1}'", call, body());
            }
            catch (TaskAbortedException e)
            {
                // Count - 1 selects the newest entry, the one the aborting call logged; this needs
                // at least one logged error.
                var error = ErrorLog.Errors[ErrorLog.Errors.Count - 1];
                Console.WriteLine("{0}: task aborted (class {1}), error {2:X4}/{3:X2}", call, e.ModuleClass, error.AddId, error.Code);
            }
        }

        /// <summary>
        /// The default of 80 suits a plain STRING; the overflow cases pass 4 or 8.
        /// </summary>
        private static IecStringEx S(string text, short maximumLength = 80)
        {
            return new IecStringEx(text, maximumLength);
        }

        /// <summary>
        /// Every Temp call shares this field; it lets an expression pass the STRING_TO functions a
        /// variable by ref.
        /// </summary>
        private static IecStringEx temp;

        private static ref IecStringEx Temp(string text)
        {
            temp = S(text);
            return ref temp;
        }

        /// <summary>
        /// A variable of type T in runtime memory, passed as a generic argument.
        /// </summary>
        private static Any Var<T>(T value) where T : unmanaged
        {
            // The value lives in unmanaged memory, so its address does not move with the garbage
            // collector, and the Any can keep pointing at it after Var returns.
            T* variable = (T*)Marshal.AllocHGlobal(sizeof(T));
            *variable = value;
            return Any.Of(variable);
        }
    }
}
