/*
 * Exercises the IEC 61131 standard library through its blocks' __Init/__Process methods and the
 * functions' static __Process methods, with time driven through the settable clock aliased as
 * Clock. Steps initializes a block once, then for each step sets the inputs, processes the block
 * and records the outputs. Cycles adds 50 ms to the clock after each timer step. String functions
 * write into the shared static result, and Result resets it to "old" first, so a call that writes
 * nothing shows "old". Var places generic arguments in unmanaged memory wrapped as Any. The
 * theories find functions by name with Function and convert their text arguments to the parameter
 * type with Value.
 */
using System;
using System.Globalization;
using System.Iec61131Lib;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Eclr.Pcos;
using ProConOS_eCLR;
using Xunit;
using Clock = ProConOS_eCLR.Environment;

namespace Syritia.Tests
{
    /// <summary>
    /// The standard library's blocks and functions run as the eCLR runtime runs them: a block is
    /// initialized and processed once a cycle, a function gets generic arguments as Any and
    /// strings as IecStringEx; a refused argument logs an error and aborts the task.
    /// </summary>
    public unsafe class IecLibraryTests
    {
        /// <summary>
        /// The output string for functions that take a ref result. Each test sets or resets it
        /// before a call.
        /// </summary>
        private static IecStringEx result;

        [Fact]
        public void TimersGiveQAndElapsedTimeOverTheCycles()
        {
            // The clock wraps after the third cycle; the timers must not notice.
            Clock.TickCount = -150;
            var ton = new TON { PT = 100 };
            var tof = new TOF { PT = 100 };
            var tp = new TP { PT = 100 };
            var tonR = new TON_R { PT = 100 };
            var tpR = new TP_R { PT = 100 };
            // The _R variants get rctor before their first cycle. Their Q and ET are then read
            // through the __R pointer.
            tonR.rctor();
            tpR.rctor();

            // Each entry is IN/Q/ET. ET rises 0, 50, 100 while IN holds, Q turns on once ET
            // reaches PT = 100 and ET stays at 100, and IN = 0 clears both.
            Assert.Equal("1/0/0 1/0/50 1/1/100 1/1/100 0/0/0 1/0/0 1/0/50 0/0/0", Cycles("1 1 1 1 0 1 1 0", ton, i => ton.IN = i, () => ton.Q, () => ton.ET));
            // Q follows IN at once and stays on for PT after IN falls: 0/1/0, 0/1/50, then
            // 0/0/100.
            Assert.Equal("1/1/0 0/1/0 0/1/50 0/0/100 0/0/100 1/1/0 0/1/0 1/1/0", Cycles("1 0 0 0 0 1 0 1", tof, i => tof.IN = i, () => tof.Q, () => tof.ET));
            // A rising edge starts a pulse of PT that runs even after IN drops (0/1/50, 0/0/100).
            // ET clears only once IN is 0 after the pulse.
            Assert.Equal("1/1/0 1/1/50 1/0/100 1/0/100 0/0/0 1/1/0 0/1/50 0/0/100 0/0/0", Cycles("1 1 1 1 0 1 0 0 0", tp, i => tp.IN = i, () => tp.Q, () => tp.ET));
            Assert.Equal("1/0/0 1/0/50", Cycles("1 1", tonR, i => tonR.IN = i, () => tonR.__R->Q, () => tonR.__R->ET));
            Assert.Equal("1/1/0 0/1/50 0/0/100 0/0/0", Cycles("1 0 0 0", tpR, i => tpR.IN = i, () => tpR.__R->Q, () => tpR.__R->ET));

            // A second later a new instance on the same retentive memory resumes the elapsed time.
            Clock.TickCount += 1000;
            // Sharing the __R pointer makes the new instance read and write the same retentive
            // memory as tonR.
            var restarted = new TON_R { PT = 100, __R = tonR.__R };
            // tonR stopped at ET 50, so the first cycle shows 50 and the second reaches PT. The
            // 1000 ms gap is not counted.
            Assert.Equal("1/0/50 1/1/100 0/0/0", Cycles("1 1 0", restarted, i => restarted.IN = i, () => restarted.__R->Q, () => restarted.__R->ET));
        }

        [Fact]
        public void CountersEdgesAndBistablesFollowTheirInputs()
        {
            var ctu = new CTU { PV = 3 };
            var ctd = new CTD { PV = 2 };
            var ctud = new CTUD { PV = 2 };
            var rTrig = new R_TRIG();
            var fTrig = new F_TRIG();
            var rs = new RS();
            var sr = new SR();

            // CV counts rising edges of CU: 0, 1, 1, 2, 2, 3. Q turns on at CV >= PV = 3, further
            // edges keep CV at 3, and R clears everything to 0/0.
            Assert.Equal("0/0 1/0 1/0 2/0 2/0 3/1 3/1 3/1 0/0", Steps("01010101R", ctu, c => { ctu.CU = c == '1'; ctu.RESET = c == 'R'; }, () => ctu.CV + "/" + Bit(ctu.Q)));
            // L loads PV = 2, and falling edges count down. Q turns on at 0, and the last edge
            // leaves CV at 0.
            Assert.Equal("2/0 1/0 1/0 0/1 0/1 0/1", Steps("L10101", ctd, c => { ctd.CD = c == '1'; ctd.LOAD = c == 'L'; }, () => ctd.CV + "/" + Bit(ctd.Q)));
            // Both edges on one cycle (B) change nothing; RESET wins over the rest.
            Assert.Equal(
                "1/0/0 1/0/0 2/1/0 2/1/0 2/1/0 2/1/0 1/0/0 1/0/0 2/1/0 2/1/0 0/0/1",
                Steps("U0U0B0D0L0R", ctud, c => { ctud.CU = c == 'U' || c == 'B'; ctud.CD = c == 'D' || c == 'B'; ctud.LOAD = c == 'L'; ctud.RESET = c == 'R'; }, () => ctud.CV + "/" + Bit(ctud.QU) + "/" + Bit(ctud.QD)));
            // Rising edges of "0110010" fall on the second and sixth steps, so Q is 1 only on
            // those steps.
            Assert.Equal("0 1 0 0 0 1 0", Steps("0110010", rTrig, c => rTrig.CLK = c == '1', () => Bit(rTrig.Q)));
            // Falling edges come on the fourth and seventh steps.
            Assert.Equal("0 0 0 1 0 0 1", Steps("0110010", fTrig, c => fTrig.CLK = c == '1', () => Bit(fTrig.Q)));
            // The inputs are a = set only, b = none, c = both, d = reset only. RS gives 0 on c
            // because reset wins.
            Assert.Equal("1 1 0 0 0 0", Steps("abcbdc", rs, c => { rs.SET = c == 'a' || c == 'c'; rs.RESET1 = c == 'c' || c == 'd'; }, () => Bit(rs.Q1)));
            // On c, SR gives 1 because set wins.
            Assert.Equal("1 1 1 1 0 1", Steps("abcbdc", sr, c => { sr.SET1 = c == 'a' || c == 'c'; sr.RESET = c == 'c' || c == 'd'; }, () => Bit(sr.Q1)));
        }

        [Fact]
        public void BcdConversionsGoBothWays()
        {
            // Each decimal digit takes one nibble, so 1234 becomes 0x1234.
            Assert.Equal(0x1234, INT_TO_W_BCD.__Process(1234));
            Assert.Equal(0x99999999u, DINT_TO_D_BCD.__Process(99999999));
            Assert.Equal(1234, W_BCD_TO_INT.__Process(0x1234));
            // Sixteen nines fill all nibbles of an LWORD, the largest LINT value in BCD.
            Assert.Equal(9999999999999999, L_BCD_TO_LINT.__Process(0x9999999999999999));
        }

        [Theory]
        [InlineData("DINT_TO_W_BCD", "10000", "FFFF")]
        [InlineData("SINT_TO_B_BCD", "-1", "FF")]
        [InlineData("INT_TO_L_BCD", "-1", "FFFFFFFFFFFFFFFF")]
        [InlineData("DINT_TO_L_BCD", "-5", "FFFFFFFFFFFFFFFF")]
        [InlineData("LINT_TO_L_BCD", "10000000000000000", "FFFFFFFFFFFFFFFF")]
        [InlineData("LINT_TO_L_BCD", "9999999999999999", "9999999999999999")]
        [InlineData("W_BCD_TO_INT", "16#12A4", "-1")]
        [InlineData("B_BCD_TO_SINT", "16#A0", "-1")]
        [InlineData("D_BCD_TO_INT", "16#40000", "-1")]
        [InlineData("D_BCD_TO_INT", "16#32767", "32767")]
        [InlineData("B_BCD_TO_SINT", "16#99", "99")]
        public void BcdRefusesBadNibblesAndOverflow(string function, string argument, string expected)
        {
            var value = Call(function, argument);

            // Results of functions ending in _BCD are compared in hexadecimal, the rest in
            // decimal. For example, 10000 needs five digits, more than a WORD's four nibbles, so
            // it gives FFFF. 16#12A4 has the nibble A and gives -1. 16#40000 reads as 40000,
            // beyond INT, and gives -1, while 16#32767 fits.
            Assert.Equal(expected, function.EndsWith("_BCD", StringComparison.Ordinal) ? string.Format("{0:X}", value) : Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void StringFunctionsGiveTheirResults()
        {
            // Positions are 1-based, and the order is IN, then L, then P. So MID(L = 3, P = 2)
            // gives "ell" and DELETE(L = 2, P = 2) removes "el".
            IecStringEx hello = S("Hello"), xy = S("XY"), ll = S("ll"), longer = S("Hello!"), world = S(", World"), j = S("J"), text = S("Hello");
            // usint is a USINT, which checks that RIGHT accepts a length of another integer type.
            Any two = Var<short>(2), three = Var<short>(3), zero = Var<short>(0), one = Var<short>(1), usint = Var<byte>(2);

            Assert.Equal(5, LEN.__Process(ref hello));
            Assert.Equal("Hel", Result(() => LEFT.__Process(ref result, ref hello, ref three)));
            Assert.Equal("lo", Result(() => RIGHT.__Process(ref result, ref hello, ref usint)));
            Assert.Equal("ell", Result(() => MID.__Process(ref result, ref hello, ref three, ref two)));
            Assert.Equal("Hello, World", Result(() => CONCAT.__Process(ref result, ref hello, ref world)));
            // INSERT places IN2 after position P: P = 2 gives "HeXYllo", and P = 0 puts it at the
            // front.
            Assert.Equal("HeXYllo", Result(() => INSERT.__Process(ref result, ref hello, ref xy, ref two)));
            Assert.Equal("XYHello", Result(() => INSERT.__Process(ref result, ref hello, ref xy, ref zero)));
            Assert.Equal("Hlo", Result(() => DELETE.__Process(ref result, ref hello, ref two, ref two)));
            Assert.Equal("Jello", Result(() => REPLACE.__Process(ref result, ref hello, ref j, ref one, ref one)));
            // FIND gives the 1-based start of "ll", and 0 when the pattern is not contained, as
            // with the longer "Hello!".
            Assert.Equal(3, FIND.__Process(ref hello, ref ll));
            Assert.Equal(0, FIND.__Process(ref hello, ref longer));

            // The result may be the input itself.
            INSERT.__Process(ref text, ref text, ref xy, ref two);
            Assert.Equal("HeXYllo", text.ToString());
            // Deleting L = 3 at P = 1 removes "HeX" from "HeXYllo", leaving "Yllo".
            DELETE.__Process(ref text, ref text, ref three, ref one);
            Assert.Equal("Yllo", text.ToString());
        }

        [Theory]
        [InlineData("LEFT 7", 80, "8000/13")]
        [InlineData("RIGHT REAL", 80, "8000/17")]
        [InlineData("MID P=0", 80, "8000/14")]
        [InlineData("CONCAT", 8, "000B/02")]
        [InlineData("INSERT IN2=result", 80, "8000/15")]
        [InlineData("DELETE past the end", 80, "8000/13")]
        [InlineData("REPLACE", 4, "8000/12")]
        [InlineData("INT_TO_STRING '%d and %d'", 80, "8000/14")]
        [InlineData("REAL_TO_STRING '%d'", 80, "8000/14")]
        [InlineData("DINT_TO_STRING", 4, "8000/12")]
        public void StringFunctionsRefuseFaultyArgumentsLogAndAbortTheTask(string call, short maximumLength, string error)
        {
            // Each case faults in its own way. LEFT asks for 7 of 5 characters. RIGHT gets a REAL
            // length. MID gets P = 0. CONCAT's 12 characters exceed a maximum of 8. INSERT uses
            // the result as IN2. DELETE reaches past the end. REPLACE's "Jello" exceeds 4. A
            // format doesn't match its value. 123456 exceeds 4 characters.
            IecStringEx hello = S("Hello"), world = S(", World"), j = S("J"), empty = S(""), twoInts = S("%d and %d"), integer = S("%d");
            Any seven = Var<short>(7), real = Var(2.0f), three = Var<short>(3), zero = Var<short>(0), one = Var<short>(1), four = Var<short>(4);
            // The result starts as "old" with the case's maximum length, so what the refused call
            // did to it shows.
            result = S("old", maximumLength);
            // Cleared so that only the errors of this call are compared.
            Eclr.ErrorLog.Errors.Clear();

            var abort = Assert.Throws<TaskAbortedException>(() =>
            {
                // Only the first word picks the call. The rest of the text only describes the
                // case.
                switch (call.Split(' ')[0])
                {
                    case "LEFT": LEFT.__Process(ref result, ref hello, ref seven); break;
                    case "RIGHT": RIGHT.__Process(ref result, ref hello, ref real); break;
                    case "MID": MID.__Process(ref result, ref hello, ref three, ref zero); break;
                    case "CONCAT": CONCAT.__Process(ref result, ref hello, ref world); break;
                    case "INSERT": INSERT.__Process(ref result, ref hello, ref result, ref one); break;
                    case "DELETE": DELETE.__Process(ref result, ref hello, ref three, ref four); break;
                    case "REPLACE": REPLACE.__Process(ref result, ref hello, ref j, ref one, ref one); break;
                    case "INT_TO_STRING": INT_TO_STRING.__Process(ref result, 1, ref twoInts); break;
                    case "REAL_TO_STRING": REAL_TO_STRING.__Process(ref result, 1.0f, ref integer); break;
                    case "DINT_TO_STRING": DINT_TO_STRING.__Process(ref result, 123456, ref empty); break;
                }
            });

            Assert.Equal(9, abort.ModuleClass);
            // Each logged error is shown as AddId in four hex digits and Code in two, and exactly
            // one error is expected.
            Assert.Equal(new[] { error }, Eclr.ErrorLog.Errors.Select(e => string.Format("{0:X4}/{1:X2}", e.AddId, e.Code)));
            // The result is emptied, except that CONCAT writes nothing at all.
            Assert.Equal(call == "CONCAT" ? "old" : string.Empty, result.ToString());
        }

        [Fact]
        public void StringComparisonsAndConversionsWithFormat()
        {
            IecStringEx abc = S("abc"), abd = S("abd"), abc2 = S("abc"), ab = S("ab"), format = S("%05d"), time = S("T#1m30s");

            // Comparison is by character order, and a prefix is smaller, so "abc" > "ab".
            Assert.True(EQ_STRING.__Process(ref abc, ref abc2) && NE_STRING.__Process(ref abc, ref abd) && LT_STRING.__Process(ref abc, ref abd) && GT_STRING.__Process(ref abc, ref ab));
            Assert.False(LE_STRING.__Process(ref abd, ref abc) || GE_STRING.__Process(ref ab, ref abc) || EQ_STRING.__Process(ref abc, ref abd));
            // %05d pads to width five with the sign counted, giving "-0042".
            Assert.Equal("-0042", Result(() => INT_TO_STRING.__Process(ref result, -42, ref format)));
            // 1 minute 30 seconds is 90000 ms.
            Assert.Equal(90000u, STRING_TO_TIME.__Process(ref time));
        }

        [Theory]
        [InlineData("BYTE_TO_STRING", "255", "16#%02X", "16#FF")]
        [InlineData("SINT_TO_STRING", "-1", "%x", "ff")]
        [InlineData("INT_TO_STRING", "-42", "", "-42")]
        [InlineData("UDINT_TO_STRING", "4000000000", "[%-12u]", "[4000000000  ]")]
        [InlineData("ULINT_TO_STRING", "18446744073709551615", "", "18446744073709551615")]
        [InlineData("LWORD_TO_STRING", "16#FFFFFFFFFF", "%X", "FFFFFFFFFF")]
        [InlineData("REAL_TO_STRING", "3.14159", "%.2f", "3.14")]
        [InlineData("LREAL_TO_STRING", "-12345.678", "%+.3e", "-1.235e+04")]
        [InlineData("LREAL_TO_STRING", "0.1", "", "0.1")]
        [InlineData("TIME_TO_STRING", "3723004", "", "T#1h2m3s4ms")]
        [InlineData("TIME_TO_STRING", "1500", "%u ms = 100%%", "1500 ms = 100%")]
        [InlineData("STRING_TO_INT", "16#7FFF", null, "32767")]
        [InlineData("STRING_TO_INT", " -1_000 ", null, "-1000")]
        [InlineData("STRING_TO_BYTE", "2#1010_1010", null, "170")]
        [InlineData("STRING_TO_USINT", "8#17", null, "15")]
        [InlineData("STRING_TO_LINT", "-9223372036854775808", null, "-9223372036854775808")]
        [InlineData("STRING_TO_ULINT", "16#FFFF_FFFF_FFFF_FFFF", null, "18446744073709551615")]
        [InlineData("STRING_TO_REAL", "1.5E3", null, "1500")]
        [InlineData("STRING_TO_LREAL", "-0.25", null, "-0.25")]
        [InlineData("STRING_TO_TIME", "TIME#1.5s", null, "1500")]
        [InlineData("STRING_TO_SINT", "200", null, "0")]
        [InlineData("STRING_TO_UINT", "-1", null, "0")]
        [InlineData("STRING_TO_DINT", "12x", null, "0")]
        [InlineData("STRING_TO_WORD", "16#_F", null, "0")]
        [InlineData("STRING_TO_TIME", "T#1s1h", null, "0")]
        public void ConversionsFollowFormatAndLiteralSyntax(string function, string input, string format, string expected)
        {
            var method = Function(function);
            // A null format selects the STRING_TO_* form, which takes only the string. Invalid
            // literals give 0: for example, 200 is beyond SINT and "T#1s1h" has its units out of
            // order.
            if (format == null)
            {
                Assert.Equal(expected, Convert.ToString(method.Invoke(null, new object[] { S(input) }), CultureInfo.InvariantCulture));
            }
            else
            {
                // The arguments are result, value and format. The value is converted to the second
                // parameter's type.
                var args = new object[] { S(string.Empty), Value(input, method.GetParameters()[1].ParameterType), S(format) };
                method.Invoke(null, args);
                // Invoke copies the ref result back into args[0], so the text is read from there.
                Assert.Equal(expected, args[0].ToString());
            }
        }

        [Fact]
        public void AbsTruncSelectionAndRotations()
        {
            Any absInt = Var<short>(0), absReal = Var(0.0f), absDint = Var(99), minusFive = Var<short>(-5), minusTwoHalf = Var(-2.5f);
            Any truncInt = Var<short>(0), truncDint = Var(0), real = Var(3.7f), lreal = Var(-3.7);
            IecStringEx a = S("a"), b = S("b"), c = S("c"), z = S("z");

            ABS.__Process(ref absInt, ref minusFive);
            ABS.__Process(ref absReal, ref minusTwoHalf);
            // With an INT input and a DINT result, the result keeps its 99.
            ABS.__Process(ref absDint, ref minusFive);
            TRUNC.__Process(ref truncInt, ref real);
            // TRUNC cuts toward zero: 3.7 gives 3 and -3.7 gives -3.
            TRUNC.__Process(ref truncDint, ref lreal);
            Assert.Equal("5 2.5 99 3 -3", string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4}", *(short*)absInt.pValue, *(float*)absReal.pValue, *(int*)absDint.pValue, *(short*)truncInt.pValue, *(int*)truncDint.pValue));

            // SEL gives IN0 when G is false and IN1 when G is true.
            Assert.Equal(1, SEL_INT.__Process(false, 1, 2));
            Assert.Equal(2.5, SEL_LREAL.__Process(true, 1.5, 2.5));
            // LIMIT's order is MN, IN, MX, so 150 is clamped to 100 and -1.5 to 0.
            Assert.Equal(100, LIMIT_INT.__Process(0, 150, 100));
            Assert.Equal(0f, LIMIT_REAL.__Process(0f, -1.5f, 1f));
            Assert.Equal(3, MAX_DINT.__Process(-7, 3));
            Assert.Equal(-7, MIN_SINT.__Process(-7, 3));
            // A TIME of several hours keeps its milliseconds through a REAL factor.
            Assert.Equal(new uint[] { 20000001, 20000001 }, new[] { DIV_T_R.__Process(20000001, 1.0f), MUL_T_R.__Process(20000001, 1.0f) });
            Assert.Equal("b", Result(() => SEL_STRING.__Process(ref result, true, ref a, ref b)));
            // With MN "b", IN "z" and MX "c", "z" is clamped to "c".
            Assert.Equal("c", Result(() => LIMIT_STRING.__Process(ref result, ref b, ref z, ref c)));
            Assert.Equal("c", Result(() => MAX_STRING.__Process(ref result, ref a, ref c)));
            Assert.Equal("a", Result(() => MIN_STRING.__Process(ref result, ref c, ref a)));

            // A rotation by more than the width goes round again; a negative one gives 0.
            Assert.Equal(
                new ulong[] { 0x03, 0x03, 0xC0, 0x03, 0x1000, 0x18, 0x80000000, 0x1, 0x1000000000000000, 0 },
                new ulong[]
                {
                    ROL_BYTE.__Process(0x81, 1), ROL_BYTE.__Process(0x81, 9), ROR_BYTE.__Process(0x81, 1), ROL_WORD.__Process(0x8001, 17), ROR_WORD.__Process(0x0001, 20),
                    ROL_DWORD.__Process(0x80000001, 4), ROR_DWORD.__Process(1, 33), ROL_LWORD.__Process(0x8000000000000000, 1), ROR_LWORD.__Process(1, 4), ROL_BYTE.__Process(0x81, -1),
                });
        }

        /// <summary>
        /// What the compiler reads: functions and blocks by their attributes, the inline ones it
        /// expands, the safe ones marked SafeType and the ones it warns about as Obsolete.
        /// </summary>
        [Fact]
        public void DeclarationsTellTheCompilerFunctionsBlocksInlineSafeAndObsolete()
        {
            var standard = typeof(TON).Assembly.GetTypes();
            var safety = typeof(Iec61131Safety.SafeTypeAttribute).Assembly.GetTypes();
            Func<System.Type, FUNCTIONAttribute> function = t => t.GetCustomAttribute<FUNCTIONAttribute>();

            // The counts cover every type in each assembly: blocks, functions not inline, then
            // inline functions. Adding or removing a declaration changes them.
            Assert.Equal("13 123 287", string.Join(" ", standard.Count(t => t.IsDefined(typeof(FUNCTION_BLOCKAttribute))), standard.Count(t => function(t) != null && !function(t).IsInline), standard.Count(t => function(t) != null && function(t).IsInline)));
            Assert.Equal("28 69", string.Join(" ", safety.Count(t => t.IsDefined(typeof(FUNCTION_BLOCKAttribute))), safety.Count(t => function(t) != null && function(t).IsInline)));
            Assert.Equal("ANY_SAFENUM", function(typeof(Iec61131Safety.ADD_S)).ResultType);
            Assert.True(typeof(Iec61131Safety.ADD_S).IsDefined(typeof(Iec61131Safety.SafeTypeAttribute)) && typeof(Iec61131Safety.TON_S).IsDefined(typeof(Iec61131Safety.SafeTypeAttribute)));
            Assert.True(typeof(Iec61131Safety.SafeTypeAttribute).GetCustomAttribute<PragmaUsageAttribute>().Hidden);
            // Only these three blocks carry Obsolete.
            Assert.Equal(new[] { "TOF_R", "TON_R", "TP_R" }, standard.Where(t => t.IsDefined(typeof(FUNCTION_BLOCKAttribute)) && t.IsDefined(typeof(ObsoleteAttribute))).Select(t => t.Name).OrderBy(n => n));
            Assert.Equal("Please use LIMIT instead.", typeof(LIMIT_INT).GetCustomAttribute<ObsoleteAttribute>().Message);
            Assert.False(function(typeof(LEFT)).IsInline || function(typeof(ABS)).IsInline);
            Assert.True(function(typeof(ADD)).IsInline);
        }

        private static string Bit(bool value)
        {
            return value ? "1" : "0";
        }

        /// <summary>
        /// Runs a timer a cycle each input ("1" or "0"), 50 ms apart, and gives IN/Q/ET after each.
        /// </summary>
        private static string Cycles(string inputs, object block, Action<bool> input, Func<bool> q, Func<uint> et)
        {
            // Spaces are removed so that each character is one cycle. The clock is advanced after
            // the outputs are read, so the next cycle sees 50 ms more.
            return Steps(inputs.Replace(" ", string.Empty), block, c => input(c == '1'), () =>
            {
                var text = Bit(q()) + "/" + et();
                Clock.TickCount += 50;
                return text;
            }, true);
        }

        /// <summary>
        /// Initializes the block, then sets its inputs from each step, processes it and notes its
        /// outputs.
        /// </summary>
        private static string Steps(string steps, object block, Action<char> set, Func<string> outputs, bool withInput = false)
        {
            var type = block.GetType();
            // __Init runs once before the first step, found and called by reflection.
            type.GetMethod("__Init").Invoke(block, null);
            return string.Join(" ", steps.Select(c =>
            {
                set(c);
                // The inputs are set before each __Process, so the outputs read afterward reflect
                // them.
                type.GetMethod("__Process").Invoke(block, null);
                // Cycles passes withInput, which prefixes each entry with the input character:
                // "1/" + "0/50".
                return (withInput ? c + "/" : string.Empty) + outputs();
            }));
        }

        private static string Result(Action call)
        {
            // A call that leaves the result untouched returns "old".
            result = S("old");
            call();
            return result.ToString();
        }

        private static MethodInfo Function(string name)
        {
            // The name is looked up in the ProConOS_eCLR namespace of TON's assembly. An unknown
            // name gives null, and GetMethod then throws NullReferenceException.
            return typeof(TON).Assembly.GetType("ProConOS_eCLR." + name).GetMethod("__Process");
        }

        private static object Call(string function, string argument)
        {
            var method = Function(function);
            return method.Invoke(null, new[] { Value(argument, method.GetParameters()[0].ParameterType) });
        }

        /// <summary>
        /// A number ("16#" hexadecimal) as a value of the parameter's type.
        /// </summary>
        private static object Value(string text, System.Type type)
        {
            // "16#" text is parsed as a hexadecimal ulong, anything else as a decimal, so
            // "3.14159" and "1.5E3" both parse. ChangeType then throws OverflowException for a
            // value its target type cannot hold.
            object value = text.StartsWith("16#", StringComparison.Ordinal) ? (object)ulong.Parse(text.Substring(3), NumberStyles.HexNumber) : decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static IecStringEx S(string text, short maximumLength = 80)
        {
            // The maximum length defaults to 80 characters.
            return new IecStringEx(text, maximumLength);
        }

        /// <summary>
        /// A variable of type T in runtime memory, passed as a generic argument.
        /// </summary>
        private static Any Var<T>(T value) where T : unmanaged
        {
            // sizeof(T) bytes are allocated and the value written there. Any.Of wraps the pointer,
            // so tests read results back through pValue.
            T* variable = (T*)Marshal.AllocHGlobal(sizeof(T));
            *variable = value;
            return Any.Of(variable);
        }
    }
}
