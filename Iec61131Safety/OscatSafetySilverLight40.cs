/*
 * Declares IEC 61131 function blocks and functions for a safety library as C# classes whose
 * attributes carry the IEC interface. Each VAR_INPUT or VAR_OUTPUT attribute names the IEC type,
 * and the C# type supplies the storage width behind it. Function blocks are instance classes with
 * public fields and parameterless __Init and __Process methods, while functions are static classes
 * with one static __Process. Classes marked SafeType use SAFE-prefixed IEC types, and several have
 * a plain-typed twin without that marker. Functions whose result belongs to a generic family
 * receive it through a ref Any first parameter named after the class, while fixed-type functions
 * return it.
 */
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Declares a safe block with SAFEBOOL input IN, SAFETIME inputs PTH and PTL, and outputs Q,
    /// ETH and ETL. PULSE_GEN further down has the same field names and C# types, but with plain
    /// IEC type names and no SafeType marker.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class PULSE_GEN_S
    {
        /// <summary>
        /// The IEC type lives in the attribute string and is separate from the C# type, so the two
        /// must be kept consistent by hand. SAFEBOOL maps to bool in every field and parameter of
        /// this file.
        /// </summary>
        [VAR_INPUT("SAFEBOOL")]
        public bool IN;
        /// <summary>
        /// SAFETIME is stored as uint here and in every other block, so a time value is unsigned
        /// 32-bit, ranging from 0 to 4294967295, and cannot hold a negative duration.
        /// </summary>
        [VAR_INPUT("SAFETIME")]
        public uint PTH;
        [VAR_INPUT("SAFETIME")]
        public uint PTL;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool Q;
        [VAR_OUTPUT("SAFETIME")]
        public uint ETH;
        [VAR_OUTPUT("SAFETIME")]
        public uint ETL;
        /// <summary>
        /// Inputs and outputs pass through the public attributed fields, not through method
        /// parameters. A caller therefore assigns the input fields before calling __Process and
        /// reads the output fields afterwards.
        /// </summary>
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Eight SAFEBOOL inputs, IN_0 to IN_7, face a single SAFEBYTE output. The count matches the 8
    /// bits of a byte, which gives one input per bit position.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class SAFEBITS_TO_SAFEBYTE
    {
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_0;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_1;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_2;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_3;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_4;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_5;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_6;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_7;
        /// <summary>
        /// A byte holds 0 to 255, which is exactly the 2^8 = 256 combinations the eight inputs can
        /// take, so no input pattern falls outside the output's range.
        /// </summary>
        [VAR_OUTPUT("SAFEBYTE")]
        public byte OUT;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Has the same shape as SAFEBITS_TO_SAFEBYTE, widened to sixteen inputs, IN_0 to IN_15, to
    /// match the 16-bit ushort output.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class SAFEBITS_TO_SAFEWORD
    {
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_0;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_1;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_2;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_3;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_4;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_5;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_6;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_7;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_8;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_9;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_10;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_11;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_12;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_13;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_14;
        [VAR_INPUT("SAFEBOOL")]
        public bool IN_15;
        /// <summary>
        /// SAFEWORD maps to ushort, with a range of 0 to 65535 (2^16 − 1), the full space of the
        /// sixteen inputs.
        /// </summary>
        [VAR_OUTPUT("SAFEWORD")]
        public ushort OUT;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Two SAFEBYTE inputs feed one SAFEWORD output. Since 2 × 8 bits fills 16 bits exactly, any
    /// pair of inputs fits in the output.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class SAFEBYTES_TO_SAFEWORD
    {
        [VAR_INPUT("SAFEBYTE")]
        public byte IN_0;
        [VAR_INPUT("SAFEBYTE")]
        public byte IN_1;
        [VAR_OUTPUT("SAFEWORD")]
        public ushort OUT;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Runs the other way from SAFEBITS_TO_SAFEBYTE: one SAFEBYTE comes in and eight SAFEBOOL
    /// values, OUT_0 to OUT_7, go out. It uses the same index range 0 to 7, so the outputs of one
    /// line up name-for-name with the inputs of the other.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class SAFEBYTE_TO_SAFEBITS
    {
        [VAR_INPUT("SAFEBYTE")]
        public byte IN;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_0;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_1;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_2;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_3;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_4;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_5;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_6;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_7;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Takes SAFEBOOL inputs CD and LOAD, a SAFEINT input PV, and gives outputs Q and CV. SAFEINT
    /// is stored as a signed 16-bit short, so PV and CV range from −32768 to 32767.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class CTD_S
    {
        /// <summary>
        /// Like every field in this file, it carries its IEC direction in the attribute name.
        /// VAR_INPUT fields are the ones a caller writes.
        /// </summary>
        [VAR_INPUT("SAFEBOOL")]
        public bool CD;
        [VAR_INPUT("SAFEBOOL")]
        public bool LOAD;
        [VAR_INPUT("SAFEINT")]
        public short PV;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool Q;
        [VAR_OUTPUT("SAFEINT")]
        public short CV;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Carries the union of the inputs of CTU_S and CTD_S (CU, CD, RESET, LOAD and PV). The single
    /// Q of those blocks is replaced by the pair QU and QD.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class CTUD_S
    {
        [VAR_INPUT("SAFEBOOL")]
        public bool CU;
        [VAR_INPUT("SAFEBOOL")]
        public bool CD;
        [VAR_INPUT("SAFEBOOL")]
        public bool RESET;
        [VAR_INPUT("SAFEBOOL")]
        public bool LOAD;
        [VAR_INPUT("SAFEINT")]
        public short PV;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool QU;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool QD;
        /// <summary>
        /// CV keeps the same SAFEINT short type as in CTU_S and CTD_S, so values move between the
        /// three blocks without any change of range.
        /// </summary>
        [VAR_OUTPUT("SAFEINT")]
        public short CV;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Matches CTD_S except that CU and RESET take the place of CD and LOAD. PV and CV share the
    /// same SAFEINT range.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class CTU_S
    {
        [VAR_INPUT("SAFEBOOL")]
        public bool CU;
        [VAR_INPUT("SAFEBOOL")]
        public bool RESET;
        [VAR_INPUT("SAFEINT")]
        public short PV;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool Q;
        [VAR_OUTPUT("SAFEINT")]
        public short CV;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Splits a SAFEDWORD held in a uint into two SAFEWORD ushort outputs. Since 32 bits equals 2 ×
    /// 16, the two outputs together carry the whole width of the input.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class SAFEDWORD_TO_SAFEWORDS
    {
        /// <summary>
        /// SAFEDWORD and SAFETIME share uint storage, so only the attribute string tells the two
        /// IEC types apart.
        /// </summary>
        [VAR_INPUT("SAFEDWORD")]
        public uint IN;
        [VAR_OUTPUT("SAFEWORD")]
        public ushort OUT_0;
        [VAR_OUTPUT("SAFEWORD")]
        public ushort OUT_1;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Has one SAFEBOOL input, CLK, and one output, Q. R_TRIG_S has an identical field layout, so
    /// only the class name picks one block over the other.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class F_TRIG_S
    {
        [VAR_INPUT("SAFEBOOL")]
        public bool CLK;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool Q;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Differs from SR_S in its interface only by which pin carries the suffix 1: here the reset
    /// input is RESET1, and the output is Q1 in both blocks.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class RS_S
    {
        [VAR_INPUT("SAFEBOOL")]
        public bool SET;
        [VAR_INPUT("SAFEBOOL")]
        public bool RESET1;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool Q1;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Uses the same CLK and Q field layout as F_TRIG_S.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class R_TRIG_S
    {
        [VAR_INPUT("SAFEBOOL")]
        public bool CLK;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool Q;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Puts the suffix 1 on the set input, SET1, and leaves RESET without one, which is the reverse
    /// of RS_S.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class SR_S
    {
        [VAR_INPUT("SAFEBOOL")]
        public bool SET1;
        [VAR_INPUT("SAFEBOOL")]
        public bool RESET;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool Q1;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// TOF_S, TON_S and TP_S share one interface: SAFEBOOL IN, SAFETIME PT, and outputs Q and ET,
    /// with PT and ET both stored as uint.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class TOF_S
    {
        [VAR_INPUT("SAFEBOOL")]
        public bool IN;
        [VAR_INPUT("SAFETIME")]
        public uint PT;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool Q;
        /// <summary>
        /// ET has the same uint storage as PT, so the two can be compared directly without any
        /// conversion of width.
        /// </summary>
        [VAR_OUTPUT("SAFETIME")]
        public uint ET;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Has the same four fields and types as TOF_S and TP_S.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class TON_S
    {
        [VAR_INPUT("SAFEBOOL")]
        public bool IN;
        [VAR_INPUT("SAFETIME")]
        public uint PT;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool Q;
        [VAR_OUTPUT("SAFETIME")]
        public uint ET;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Has the same four fields and types as TOF_S and TON_S.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class TP_S
    {
        [VAR_INPUT("SAFEBOOL")]
        public bool IN;
        [VAR_INPUT("SAFETIME")]
        public uint PT;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool Q;
        [VAR_OUTPUT("SAFETIME")]
        public uint ET;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Is the reverse of SAFEDWORD_TO_SAFEWORDS: two SAFEWORD ushort inputs join into one SAFEDWORD
    /// uint, and 2 × 16 bits fill all 32.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class SAFEWORDS_TO_SAFEDWORD
    {
        [VAR_INPUT("SAFEWORD")]
        public ushort IN_0;
        [VAR_INPUT("SAFEWORD")]
        public ushort IN_1;
        [VAR_OUTPUT("SAFEDWORD")]
        public uint OUT;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Sixteen SAFEBOOL outputs, OUT_0 to OUT_15, mirror the sixteen inputs of
    /// SAFEBITS_TO_SAFEWORD, so the two blocks line up pin-for-pin.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class SAFEWORD_TO_SAFEBITS
    {
        [VAR_INPUT("SAFEWORD")]
        public ushort IN;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_0;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_1;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_2;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_3;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_4;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_5;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_6;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_7;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_8;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_9;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_10;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_11;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_12;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_13;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_14;
        [VAR_OUTPUT("SAFEBOOL")]
        public bool OUT_15;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Is the reverse of SAFEBYTES_TO_SAFEWORD: one SAFEWORD goes out as two SAFEBYTE values, OUT_0
    /// and OUT_1, named with the same indices as that block's inputs.
    /// </summary>
    [FUNCTION_BLOCK]
    [SafeType]
    public class SAFEWORD_TO_SAFEBYTES
    {
        [VAR_INPUT("SAFEWORD")]
        public ushort IN;
        [VAR_OUTPUT("SAFEBYTE")]
        public byte OUT_0;
        [VAR_OUTPUT("SAFEBYTE")]
        public byte OUT_1;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Is the plain counterpart of SAFEBITS_TO_SAFEBYTE: it has no SafeType attribute and uses the
    /// BOOL and BYTE attribute types. The C# field types are identical, so the safe and plain
    /// versions differ only in their metadata.
    /// </summary>
    [FUNCTION_BLOCK]
    public class BITS_TO_BYTE
    {
        [VAR_INPUT("BOOL")]
        public bool IN_0;
        [VAR_INPUT("BOOL")]
        public bool IN_1;
        [VAR_INPUT("BOOL")]
        public bool IN_2;
        [VAR_INPUT("BOOL")]
        public bool IN_3;
        [VAR_INPUT("BOOL")]
        public bool IN_4;
        [VAR_INPUT("BOOL")]
        public bool IN_5;
        [VAR_INPUT("BOOL")]
        public bool IN_6;
        [VAR_INPUT("BOOL")]
        public bool IN_7;
        [VAR_OUTPUT("BYTE")]
        public byte OUT;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Is the plain counterpart of SAFEBITS_TO_SAFEWORD, with sixteen BOOL inputs and a WORD ushort
    /// output.
    /// </summary>
    [FUNCTION_BLOCK]
    public class BITS_TO_WORD
    {
        [VAR_INPUT("BOOL")]
        public bool IN_0;
        [VAR_INPUT("BOOL")]
        public bool IN_1;
        [VAR_INPUT("BOOL")]
        public bool IN_2;
        [VAR_INPUT("BOOL")]
        public bool IN_3;
        [VAR_INPUT("BOOL")]
        public bool IN_4;
        [VAR_INPUT("BOOL")]
        public bool IN_5;
        [VAR_INPUT("BOOL")]
        public bool IN_6;
        [VAR_INPUT("BOOL")]
        public bool IN_7;
        [VAR_INPUT("BOOL")]
        public bool IN_8;
        [VAR_INPUT("BOOL")]
        public bool IN_9;
        [VAR_INPUT("BOOL")]
        public bool IN_10;
        [VAR_INPUT("BOOL")]
        public bool IN_11;
        [VAR_INPUT("BOOL")]
        public bool IN_12;
        [VAR_INPUT("BOOL")]
        public bool IN_13;
        [VAR_INPUT("BOOL")]
        public bool IN_14;
        [VAR_INPUT("BOOL")]
        public bool IN_15;
        [VAR_OUTPUT("WORD")]
        public ushort OUT;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Is the plain counterpart of SAFEBYTE_TO_SAFEBITS, splitting one BYTE into eight BOOL
    /// outputs.
    /// </summary>
    [FUNCTION_BLOCK]
    public class BYTE_TO_BITS
    {
        [VAR_INPUT("BYTE")]
        public byte IN;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_0;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_1;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_2;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_3;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_4;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_5;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_6;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_7;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Is the plain counterpart of SAFEBYTES_TO_SAFEWORD, joining two BYTE inputs into one WORD.
    /// </summary>
    [FUNCTION_BLOCK]
    public class BYTES_TO_WORD
    {
        [VAR_INPUT("BYTE")]
        public byte IN_0;
        [VAR_INPUT("BYTE")]
        public byte IN_1;
        [VAR_OUTPUT("WORD")]
        public ushort OUT;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Has the same fields as PULSE_GEN_S, but with BOOL and TIME in place of SAFEBOOL and
    /// SAFETIME. TIME is also stored as uint, so values pass between the two without any change of
    /// width.
    /// </summary>
    [FUNCTION_BLOCK]
    public class PULSE_GEN
    {
        [VAR_INPUT("BOOL")]
        public bool IN;
        [VAR_INPUT("TIME")]
        public uint PTH;
        [VAR_INPUT("TIME")]
        public uint PTL;
        [VAR_OUTPUT("BOOL")]
        public bool Q;
        [VAR_OUTPUT("TIME")]
        public uint ETH;
        [VAR_OUTPUT("TIME")]
        public uint ETL;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Is the plain counterpart of SAFEWORDS_TO_SAFEDWORD, turning two WORD inputs into one DWORD.
    /// </summary>
    [FUNCTION_BLOCK]
    public class WORDS_TO_DWORD
    {
        [VAR_INPUT("WORD")]
        public ushort IN_0;
        [VAR_INPUT("WORD")]
        public ushort IN_1;
        [VAR_OUTPUT("DWORD")]
        public uint OUT;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Is the plain counterpart of SAFEDWORD_TO_SAFEWORDS, turning one DWORD into two WORD outputs.
    /// </summary>
    [FUNCTION_BLOCK]
    public class DWORD_TO_WORDS
    {
        [VAR_INPUT("DWORD")]
        public uint IN;
        [VAR_OUTPUT("WORD")]
        public ushort OUT_0;
        [VAR_OUTPUT("WORD")]
        public ushort OUT_1;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Is the plain counterpart of SAFEWORD_TO_SAFEBYTES, turning one WORD into two BYTE outputs.
    /// </summary>
    [FUNCTION_BLOCK]
    public class WORD_TO_BYTES
    {
        [VAR_INPUT("WORD")]
        public ushort IN;
        [VAR_OUTPUT("BYTE")]
        public byte OUT_0;
        [VAR_OUTPUT("BYTE")]
        public byte OUT_1;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Is the plain counterpart of SAFEWORD_TO_SAFEBITS, turning one WORD into sixteen BOOL
    /// outputs.
    /// </summary>
    [FUNCTION_BLOCK]
    public class WORD_TO_BITS
    {
        [VAR_INPUT("WORD")]
        public ushort IN;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_0;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_1;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_2;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_3;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_4;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_5;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_6;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_7;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_8;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_9;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_10;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_11;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_12;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_13;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_14;
        [VAR_OUTPUT("BOOL")]
        public bool OUT_15;
        public void __Init()
        {
        }
        public void __Process()
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// The result is the ref Any first parameter, named like the class, and its family
    /// SAFEELEMENTARY is given in the FUNCTION attribute. C is a fixed SAFEBOOL input, while AT and
    /// AF are typed Any. SEL_S below has exactly the same signature.
    /// </summary>
    [SafeType]
    [FUNCTION("SAFEELEMENTARY", IsInline = true)]
    public static class ACTF_S
    {
        /// <summary>
        /// The second VAR_INPUT argument, true, appears on every ref Any input in this file and on
        /// no fixed-type input such as C. ACTF_S and SEL_S are the only functions here whose inputs
        /// lack NameVisibleAttribute(false).
        /// </summary>
        public static void __Process(ref Any ACTF_S, [VAR_INPUT("SAFEBOOL")] bool C, [VAR_INPUT("SAFEELEMENTARY", true)] ref Any AT, [VAR_INPUT("SAFEELEMENTARY", true)] ref Any AF)
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// A generic safe function over the ANY_SAFENUM family: the result and both inputs are ref Any,
    /// so the attribute strings, not the C# types, carry the allowed types.
    /// </summary>
    [SafeType]
    [FUNCTION("ANY_SAFENUM", IsInline = true)]
    public static class ADD_S
    {
        /// <summary>
        /// NameVisibleAttribute(false) is set on both inputs, and the same pattern of attributes is
        /// repeated on ADD_NO_S, SUB_NO_S and DIV_S.
        /// </summary>
        public static void __Process(ref Any ADD_S, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_SAFENUM", true)] ref Any IN1, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_SAFENUM", true)] ref Any IN2)
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Extensible, which OR_S carries too, sets AND_S apart from the other generic safe functions
    /// here; dropping it leaves the block with exactly two inputs.
    /// </summary>
    [ExtensibleAttribute(true)]
    [SafeType]
    [FUNCTION("ANY_SAFEBIT", IsInline = true)]
    public static class AND_S
    {
        /// <summary>
        /// Keeps the ref Any shape of ADD_S, but ANY_SAFEBIT takes the place of ANY_SAFENUM, so the
        /// same signature serves bit types here and numeric types there.
        /// </summary>
        public static void __Process(ref Any AND_S, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_SAFEBIT", true)] ref Any IN1, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_SAFEBIT", true)] ref Any IN2)
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// A fixed-type conversion, so the result comes back as the return value rather than through a
    /// ref Any. Both sides are C# bool, and the conversion shows only in the IEC type names BOOL
    /// and SAFEBOOL.
    /// </summary>
    [SafeType]
    [FUNCTION("SAFEBOOL", IsInline = true)]
    public static class BOOL_TO_SAFEBOOL
    {
        public static bool __Process([NameVisibleAttribute(false)] [VAR_INPUT("BOOL")] bool IN)
        {
            return default(bool);
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Converts from BYTE to SAFEBYTE with byte on both sides, using the same return-value shape as
    /// BOOL_TO_SAFEBOOL.
    /// </summary>
    [SafeType]
    [FUNCTION("SAFEBYTE", IsInline = true)]
    public static class BYTE_TO_SAFEBYTE
    {
        public static byte __Process([NameVisibleAttribute(false)] [VAR_INPUT("BYTE")] byte IN)
        {
            return default(byte);
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Has the same signature and ANY_SAFENUM family as ADD_S; only the class name and the ref
    /// parameter named after it differ.
    /// </summary>
    [SafeType]
    [FUNCTION("ANY_SAFENUM", IsInline = true)]
    public static class ADD_NO_S
    {
        public static void __Process(ref Any ADD_NO_S, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_SAFENUM", true)] ref Any IN1, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_SAFENUM", true)] ref Any IN2)
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// ANALOG and SAFEANALOG are both stored as a signed 16-bit short, the same storage as SAFEINT,
    /// so the range on each side is −32768 to 32767.
    /// </summary>
    [SafeType]
    [FUNCTION("SAFEANALOG", IsInline = true)]
    public static class ANALOG_TO_SAFEANALOG
    {
        public static short __Process([NameVisibleAttribute(false)] [VAR_INPUT("ANALOG")] short IN)
        {
            return default(short);
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Still carries SafeType even though its result type, ANALOG, is the plain one. Every static
    /// function in this file carries that marker.
    /// </summary>
    [SafeType]
    [FUNCTION("ANALOG", IsInline = true)]
    public static class SAFEANALOG_TO_ANALOG
    {
        /// <summary>
        /// Like the other SAFE*_TO_* conversions, this one goes from the safe type back to the
        /// standard one.
        /// </summary>
        public static short __Process([NameVisibleAttribute(false)] [VAR_INPUT("SAFEANALOG")] short IN)
        {
            return default(short);
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// The input and the result are both SAFEINT held in a short, so the result shares the input's
    /// 16-bit signed range.
    /// </summary>
    [SafeType]
    [FUNCTION("SAFEINT", IsInline = true)]
    public static class SAFEINT_CONVERT_ENDIANNESS
    {
        public static short __Process([NameVisibleAttribute(false)] [VAR_INPUT("SAFEINT")] short IN)
        {
            return default(short);
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Its signature matches ACTF_S parameter for parameter, so a change made to one does not carry
    /// over to the other.
    /// </summary>
    [SafeType]
    [FUNCTION("SAFEELEMENTARY", IsInline = true)]
    public static class SEL_S
    {
        public static void __Process(ref Any SEL_S, [VAR_INPUT("SAFEBOOL")] bool C, [VAR_INPUT("SAFEELEMENTARY", true)] ref Any AT, [VAR_INPUT("SAFEELEMENTARY", true)] ref Any AF)
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Has the same ref Any, ANY_SAFENUM signature as ADD_S, ADD_NO_S and DIV_S.
    /// </summary>
    [SafeType]
    [FUNCTION("ANY_SAFENUM", IsInline = true)]
    public static class SUB_NO_S
    {
        public static void __Process(ref Any SUB_NO_S, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_SAFENUM", true)] ref Any IN1, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_SAFENUM", true)] ref Any IN2)
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// DINT and SAFEDINT are both stored as a signed 32-bit int, ranging from −2147483648 to
    /// 2147483647.
    /// </summary>
    [SafeType]
    [FUNCTION("SAFEDINT", IsInline = true)]
    public static class DINT_TO_SAFEDINT
    {
        public static int __Process([NameVisibleAttribute(false)] [VAR_INPUT("DINT")] int IN)
        {
            return default(int);
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Has the same ref Any, ANY_SAFENUM signature as ADD_S; only the class name sets it apart.
    /// </summary>
    [SafeType]
    [FUNCTION("ANY_SAFENUM", IsInline = true)]
    public static class DIV_S
    {
        public static void __Process(ref Any DIV_S, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_SAFENUM", true)] ref Any IN1, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_SAFENUM", true)] ref Any IN2)
        {
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// DWORD and SAFEDWORD are both stored as uint, which is the same storage SAFETIME uses.
    /// </summary>
    [SafeType]
    [FUNCTION("SAFEDWORD", IsInline = true)]
    public static class DWORD_TO_SAFEDWORD
    {
        public static uint __Process([NameVisibleAttribute(false)] [VAR_INPUT("DWORD")] uint IN)
        {
            return default(uint);
        }
    }
}
namespace Iec61131Safety
{
    using System.Iec61131Lib;
    /// <summary>
    /// Unlike the other generic functions, its result type is fixed as SAFEBOOL, so it returns bool
    /// and takes no ref Any result. Its inputs use the family ANY_SAFEELEMENTARY, a different
    /// string from the SAFEELEMENTARY used by ACTF_S and SEL_S.
    /// </summary>
    [SafeType]
    [FUNCTION("SAFEBOOL", IsInline = true)]
    public static class EQ_S
    {
        public static bool __Process([NameVisibleAttribute(false)] [VAR_INPUT("ANY_SAFEELEMENTARY", true)] ref Any IN1, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_SAFEELEMENTARY", true)] ref Any IN2)
        {
            return default(bool);
        }
    }
}
