/*
 * Declares IEC 61131-3 functions as C# static classes, one class per function, each with a
 * FUNCTION attribute naming the IEC result type and one static __Process method whose inputs carry
 * VAR_INPUT type tags. Fixed-type functions map IEC types onto same-width C# types and return a
 * value. Generic ones over ANY_* categories return void and take their result as a leading ref Any
 * named after the function; LT and NE instead return bool. The shown bodies only return the C#
 * default or are empty, and the classes share no state and need no call order.
 */
namespace ProConOS_eCLR
{
    using System;
    using System.Iec61131Lib;

    /// <summary>
    /// Maps LREAL, the 64-bit real carried as C# double, to UINT, the 16-bit unsigned type carried
    /// as ushort; the Obsolete message makes the C# compiler warn at each use and names TO_UINT as
    /// the replacement.
    /// </summary>
    [System.Obsolete("Please use TO_UINT instead.")]
	[System.Iec61131Lib.FUNCTION("UINT", IsInline = true)]
    public static class LREAL_TO_UINT
    {
        /// <summary>
        /// IN carries NameVisibleAttribute(false) and the typed form VAR_INPUT("LREAL") with no
        /// second argument, the form every fixed-type input here uses; its C# type must have the
        /// IEC type's width, so LREAL pairs with double.
        /// </summary>
        public static ushort __Process([NameVisibleAttribute(false)] [VAR_INPUT("LREAL")] double IN)
        {
            // Returns default(ushort), which is 0, for every input: IN = 3.7 or IN = -1.0 both
            // yield 0 from the body shown.
            return default(ushort);
        }
    }

    /// <summary>
    /// Same shape as LREAL_TO_UINT with ULINT, the 64-bit unsigned type, carried as C# ulong.
    /// </summary>
    [System.Obsolete("Please use TO_ULINT instead.")]
	[System.Iec61131Lib.FUNCTION("ULINT", IsInline = true)]
    public static class LREAL_TO_ULINT
    {
        public static ulong __Process([NameVisibleAttribute(false)] [VAR_INPUT("LREAL")] double IN)
        {
            // Returns 0UL whatever double arrives.
            return default(ulong);
        }
    }

    /// <summary>
    /// USINT is 8-bit unsigned, so the C# return type is byte; the two attributes appear in the
    /// other order here, which has no effect in C#.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("USINT", IsInline = true)]
    [System.Obsolete("Please use TO_USINT instead.")]
    public static class LREAL_TO_USINT
    {
        public static byte __Process([NameVisibleAttribute(false)] [VAR_INPUT("LREAL")] double IN)
        {
            return default(byte);
        }
    }

	/// <summary>
	/// WORD is a 16-bit bit string and, like UINT, is carried as ushort, so only the FUNCTION
	/// attribute's type name tells these two results apart.
	/// </summary>
	[System.Iec61131Lib.FUNCTION("WORD", IsInline = true)]
    [System.Obsolete("Please use TO_WORD instead.")]
    public static class LREAL_TO_WORD
    {
        public static ushort __Process([NameVisibleAttribute(false)] [VAR_INPUT("LREAL")] double IN)
        {
            return default(ushort);
        }
    }

    /// <summary>
    /// Less-than comparison producing BOOL from two ANY_ELEMENTARY inputs passed by ref as Any;
    /// ExtensibleAttribute(true) marks it extensible, unlike NE further down, which has the same
    /// parameter list without that attribute.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("BOOL", IsInline = true)]
    [System.Iec61131Lib.ExtensibleAttribute(true)]
    public static class LT
    {
        /// <summary>
        /// Both inputs use VAR_INPUT with the ANY_ELEMENTARY category and a true second argument,
        /// the form every generic input in the namespace takes.
        /// </summary>
        public static bool __Process([NameVisibleAttribute(false)] [VAR_INPUT("ANY_ELEMENTARY", true)] ref Any IN1, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_ELEMENTARY", true)] ref Any IN2)
        {
            // Returns false, the bool default, whatever the two Any values hold.
            return default(bool);
        }
    }

    /// <summary>
    /// Opens the LWORD group: each class takes a 64-bit bit string as C# ulong, names its target
    /// type in both the FUNCTION attribute and the Obsolete message, and returns that target's C#
    /// default.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("BOOL", IsInline = true)]
    [System.Obsolete("Please use TO_BOOL instead.")]
    public static class LWORD_TO_BOOL
    {
        public static bool __Process([NameVisibleAttribute(false)] [VAR_INPUT("LWORD")] ulong IN)
        {
            // Returns false for any input, so IN = 0xFF also gives false.
            return default(bool);
        }
    }

    /// <summary>
    /// The BYTE target is carried as C# byte, the same CLR type used for USINT.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("BYTE", IsInline = true)]
    [System.Obsolete("Please use TO_BYTE instead.")]
    public static class LWORD_TO_BYTE
    {
        public static byte __Process([NameVisibleAttribute(false)] [VAR_INPUT("LWORD")] ulong IN)
        {
            return default(byte);
        }
    }

    /// <summary>
    /// DINT is 32-bit signed and returned as int.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("DINT", IsInline = true)]
	[System.Obsolete("Please use TO_DINT instead.")]
    public static class LWORD_TO_DINT
    {
        public static int __Process([NameVisibleAttribute(false)] [VAR_INPUT("LWORD")] ulong IN)
        {
            return default(int);
        }
    }

    /// <summary>
    /// DWORD is a 32-bit bit string returned as uint, the same CLR type UDINT uses.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("DWORD", IsInline = true)]
    [System.Obsolete("Please use TO_DWORD instead.")]
    public static class LWORD_TO_DWORD
    {
        public static uint __Process([NameVisibleAttribute(false)] [VAR_INPUT("LWORD")] ulong IN)
        {
            return default(uint);
        }
    }

    /// <summary>
    /// INT is 16-bit signed and returned as short.
    /// </summary>
    [System.Obsolete("Please use TO_INT instead.")]
	[System.Iec61131Lib.FUNCTION("INT", IsInline = true)]
    public static class LWORD_TO_INT
    {
        public static short __Process([NameVisibleAttribute(false)] [VAR_INPUT("LWORD")] ulong IN)
        {
            return default(short);
        }
    }

    /// <summary>
    /// LINT is 64-bit signed and returned as long.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("LINT", IsInline = true)]
	[System.Obsolete("Please use TO_LINT instead.")]
    public static class LWORD_TO_LINT
    {
        public static long __Process([NameVisibleAttribute(false)] [VAR_INPUT("LWORD")] ulong IN)
        {
            return default(long);
        }
    }

	/// <summary>
	/// The LREAL target returns double; the body yields 0.0.
	/// </summary>
	[System.Iec61131Lib.FUNCTION("LREAL", IsInline = true)]
    [System.Obsolete("Please use TO_LREAL instead.")]
    public static class LWORD_TO_LREAL
    {
        public static double __Process([NameVisibleAttribute(false)] [VAR_INPUT("LWORD")] ulong IN)
        {
            return default(double);
        }
    }

    /// <summary>
    /// REAL is the 32-bit real and returns float.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("REAL", IsInline = true)]
    [System.Obsolete("Please use TO_REAL instead.")]
    public static class LWORD_TO_REAL
    {
        public static float __Process([NameVisibleAttribute(false)] [VAR_INPUT("LWORD")] ulong IN)
        {
            return default(float);
        }
    }

    /// <summary>
    /// SINT is 8-bit signed and returned as sbyte.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("SINT", IsInline = true)]
    [System.Obsolete("Please use TO_SINT instead.")]
    public static class LWORD_TO_SINT
    {
        public static sbyte __Process([NameVisibleAttribute(false)] [VAR_INPUT("LWORD")] ulong IN)
        {
            return default(sbyte);
        }
    }

	/// <summary>
	/// UDINT returns uint, sharing its CLR type with DWORD.
	/// </summary>
	[System.Iec61131Lib.FUNCTION("UDINT", IsInline = true)]
    [System.Obsolete("Please use TO_UDINT instead.")]
    public static class LWORD_TO_UDINT
    {
        public static uint __Process([NameVisibleAttribute(false)] [VAR_INPUT("LWORD")] ulong IN)
        {
            return default(uint);
        }
    }
    
    [System.Iec61131Lib.FUNCTION("UINT", IsInline = true)]
    [System.Obsolete("Please use TO_UINT instead.")]
    public static class LWORD_TO_UINT
    {
        public static ushort __Process([NameVisibleAttribute(false)] [VAR_INPUT("LWORD")] ulong IN)
        {
            return default(ushort);
        }
    }

    /// <summary>
    /// ULINT returns ulong, the same CLR type as the LWORD input, so input and result have equal
    /// width.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("ULINT", IsInline = true)]
    [System.Obsolete("Please use TO_ULINT instead.")]
    public static class LWORD_TO_ULINT
    {
        public static ulong __Process([NameVisibleAttribute(false)] [VAR_INPUT("LWORD")] ulong IN)
        {
            return default(ulong);
        }
    }

    [System.Iec61131Lib.FUNCTION("USINT", IsInline = true)]
    [System.Obsolete("Please use TO_USINT instead.")]
    public static class LWORD_TO_USINT
    {
        public static byte __Process([NameVisibleAttribute(false)] [VAR_INPUT("LWORD")] ulong IN)
        {
            return default(byte);
        }
    }

	[System.Iec61131Lib.FUNCTION("WORD", IsInline = true)]
    [System.Obsolete("Please use TO_WORD instead.")]
    public static class LWORD_TO_WORD
    {
        public static ushort __Process([NameVisibleAttribute(false)] [VAR_INPUT("LWORD")] ulong IN)
        {
            return default(ushort);
        }
    }

    /// <summary>
    /// Generic modulo over ANY_INT: the result is not a return value but the first parameter, a ref
    /// Any named MOD after the function, and the two inputs follow it.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("ANY_INT", IsInline = true)]
    public static class MOD
    {
        /// <summary>
        /// The body is empty, so the ref MOD argument keeps whatever value the caller passed in.
        /// </summary>
        public static void __Process(ref Any MOD, [VAR_INPUT("ANY_INT", true)] [NameVisibleAttribute(false)] ref Any IN1, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_INT", true)] ref Any IN2)
        {
        }
    }

    /// <summary>
    /// Accepts any type through the ANY category and declares the result as ANY too, with ref Any
    /// MOVE as the output slot and IN as the single input.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("ANY", IsInline = true)]
    public static class MOVE
    {
        public static void __Process(ref Any MOVE, [NameVisibleAttribute(false)] [VAR_INPUT("ANY", true)] ref Any IN)
        {
        }
    }

    /// <summary>
    /// Extensible multiplication whose two inputs differ: IN1 is ANY_MAGNITUDE while IN2 is
    /// ANY_NUM, whereas SUB requires ANY_MAGNITUDE for both.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("ANY_MAGNITUDE", IsInline = true)]
    [System.Iec61131Lib.ExtensibleAttribute(true)]
    public static class MUL
    {
        /// <summary>
        /// The output MUL comes first and is the only parameter without a VAR_INPUT attribute,
        /// matching every other generic function here.
        /// </summary>
        public static void __Process(ref Any MUL, [VAR_INPUT("ANY_MAGNITUDE", true)] [NameVisibleAttribute(false)] ref Any IN1, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_NUM", true)] ref Any IN2)
        {
        }
    }

	/// <summary>
	/// One of three obsolete TIME multipliers that all point to MUL_TIME; TIME is carried as uint,
	/// and this class and MUL_T_AN have identical signatures with an ANY_NUM factor.
	/// </summary>
	[System.Iec61131Lib.FUNCTION("TIME", IsInline = true)]
    [System.Obsolete("Please use MUL_TIME instead.")]
    public static class MULTIME
    {
        public static uint __Process([NameVisibleAttribute(false)] [VAR_INPUT("TIME")] uint IN1, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_NUM", true)] ref Any IN2)
        {
            // Returns 0 for any factor: IN1 = 500 with IN2 = 2 still gives 0 from this body.
            return default(uint);
        }
    }

    /// <summary>
    /// Differs from MULTIME only by narrowing the factor IN2 from ANY_NUM to ANY_INT.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("TIME", IsInline = true)]
    [System.Obsolete("Please use MUL_TIME instead.")]
    public static class MUL_T_AI
    {
        public static uint __Process([NameVisibleAttribute(false)] [VAR_INPUT("TIME")] uint IN1, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_INT", true)] ref Any IN2)
        {
            return default(uint);
        }
    }

	/// <summary>
	/// Same parameter list as MULTIME, with IN2 in the ANY_NUM category.
	/// </summary>
	[System.Iec61131Lib.FUNCTION("TIME", IsInline = true)]
    [System.Obsolete("Please use MUL_TIME instead.")]
    public static class MUL_T_AN
    {
        public static uint __Process([NameVisibleAttribute(false)] [VAR_INPUT("TIME")] uint IN1, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_NUM", true)] ref Any IN2)
        {
            return default(uint);
        }
    }

    /// <summary>
    /// Inequality returning BOOL directly; it lacks ExtensibleAttribute, so unlike LT it is
    /// declared with exactly two inputs.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("BOOL", IsInline = true)]
    public static class NE
    {
        public static bool __Process([NameVisibleAttribute(false)] [VAR_INPUT("ANY_ELEMENTARY", true)] ref Any IN1, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_ELEMENTARY", true)] ref Any IN2)
        {
            // Returns false whatever the inputs are.
            return default(bool);
        }
    }

    /// <summary>
    /// Unary negation over ANY_NUM, with one input IN1 and the output in ref Any NEG.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("ANY_NUM", IsInline = true)]
    public static class NEG
    {
        public static void __Process(ref Any NEG, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_NUM", true)] ref Any IN1)
        {
        }
    }

    /// <summary>
    /// Unary bitwise complement over ANY_BIT; the declared result category equals the input
    /// category.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("ANY_BIT", IsInline = true)]
    public static class NOT
    {
        public static void __Process(ref Any NOT, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_BIT", true)] ref Any IN1)
        {
        }
    }

	/// <summary>
	/// Extensible bitwise OR over ANY_BIT with two inputs declared, both hidden by
	/// NameVisibleAttribute(false).
	/// </summary>
	[System.Iec61131Lib.FUNCTION("ANY_BIT", IsInline = true)]
    [System.Iec61131Lib.ExtensibleAttribute(true)]
    public static class OR
    {
        public static void __Process(ref Any OR, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_BIT", true)] ref Any IN1, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_BIT", true)] ref Any IN2)
        {
        }
    }

	/// <summary>
	/// Opens the REAL group: the input is a 32-bit real carried as float, and each class mirrors
	/// its LWORD and LREAL counterparts with only the input type changed.
	/// </summary>
	[System.Iec61131Lib.FUNCTION("BOOL", IsInline = true)]
    [System.Obsolete("Please use TO_BOOL instead.")]
    public static class REAL_TO_BOOL
    {
        public static bool __Process([NameVisibleAttribute(false)] [VAR_INPUT("REAL")] float IN)
        {
            // Returns false for any float, so IN = 1.5f also gives false.
            return default(bool);
        }
    }

	[System.Iec61131Lib.FUNCTION("BYTE", IsInline = true)]
    [System.Obsolete("Please use TO_BYTE instead.")]
    public static class REAL_TO_BYTE
    {
        public static byte __Process([NameVisibleAttribute(false)] [VAR_INPUT("REAL")] float IN)
        {
            return default(byte);
        }
    }

    [System.Iec61131Lib.FUNCTION("DINT", IsInline = true)]
	[System.Obsolete("Please use TO_DINT instead.")]
    public static class REAL_TO_DINT
    {
        /// <summary>
        /// DINT result as int; IN = 2.9f still returns 0 here.
        /// </summary>
        public static int __Process([NameVisibleAttribute(false)] [VAR_INPUT("REAL")] float IN)
        {
            return default(int);
        }
    }

	[System.Iec61131Lib.FUNCTION("DWORD", IsInline = true)]
    [System.Obsolete("Please use TO_DWORD instead.")]
    public static class REAL_TO_DWORD
    {
        public static uint __Process([NameVisibleAttribute(false)] [VAR_INPUT("REAL")] float IN)
        {
            return default(uint);
        }
    }

    [System.Iec61131Lib.FUNCTION("INT", IsInline = true)]
    [System.Obsolete("Please use TO_INT instead.")]
    public static class REAL_TO_INT
    {
        public static short __Process([NameVisibleAttribute(false)] [VAR_INPUT("REAL")] float IN)
        {
            return default(short);
        }
    }

    [System.Iec61131Lib.FUNCTION("LINT", IsInline = true)]
    [System.Obsolete("Please use TO_LINT instead.")]
    public static class REAL_TO_LINT
    {
        public static long __Process([NameVisibleAttribute(false)] [VAR_INPUT("REAL")] float IN)
        {
            return default(long);
        }
    }

    [System.Iec61131Lib.FUNCTION("LREAL", IsInline = true)]
    [System.Obsolete("Please use TO_LREAL instead.")]
    public static class REAL_TO_LREAL
    {
        /// <summary>
        /// Declared as a widening from float to double; the body returns 0.0 regardless.
        /// </summary>
        public static double __Process([NameVisibleAttribute(false)] [VAR_INPUT("REAL")] float IN)
        {
            return default(double);
        }
    }

    [System.Iec61131Lib.FUNCTION("LWORD", IsInline = true)]
    [System.Obsolete("Please use TO_LWORD instead.")]
    public static class REAL_TO_LWORD
    {
        /// <summary>
        /// LWORD result carried as ulong from a float input.
        /// </summary>
        public static ulong __Process([NameVisibleAttribute(false)] [VAR_INPUT("REAL")] float IN)
        {
            return default(ulong);
        }
    }

    [System.Iec61131Lib.FUNCTION("SINT", IsInline = true)]
    [System.Obsolete("Please use TO_SINT instead.")]
    public static class REAL_TO_SINT
    {
        public static sbyte __Process([NameVisibleAttribute(false)] [VAR_INPUT("REAL")] float IN)
        {
            return default(sbyte);
        }
    }

	[System.Iec61131Lib.FUNCTION("UDINT", IsInline = true)]
    [System.Obsolete("Please use TO_UDINT instead.")]
    public static class REAL_TO_UDINT
    {
        public static uint __Process([NameVisibleAttribute(false)] [VAR_INPUT("REAL")] float IN)
        {
            return default(uint);
        }
    }

	[System.Iec61131Lib.FUNCTION("UINT", IsInline = true)]
    [System.Obsolete("Please use TO_UINT instead.")]
    public static class REAL_TO_UINT
    {
        public static ushort __Process([NameVisibleAttribute(false)] [VAR_INPUT("REAL")] float IN)
        {
            return default(ushort);
        }
    }

	[System.Iec61131Lib.FUNCTION("ULINT", IsInline = true)]
    [System.Obsolete("Please use TO_ULINT instead.")]
    public static class REAL_TO_ULINT
    {
        public static ulong __Process([NameVisibleAttribute(false)] [VAR_INPUT("REAL")] float IN)
        {
            return default(ulong);
        }
    }

	[System.Iec61131Lib.FUNCTION("USINT", IsInline = true)]
    [System.Obsolete("Please use TO_USINT instead.")]
    public static class REAL_TO_USINT
    {
        public static byte __Process([NameVisibleAttribute(false)] [VAR_INPUT("REAL")] float IN)
        {
            return default(byte);
        }
    }

	[System.Iec61131Lib.FUNCTION("WORD", IsInline = true)]
    [System.Obsolete("Please use TO_WORD instead.")]
    public static class REAL_TO_WORD
    {
        public static ushort __Process([NameVisibleAttribute(false)] [VAR_INPUT("REAL")] float IN)
        {
            return default(ushort);
        }
    }

    /// <summary>
    /// Rotate left over ANY_BIT with an ANY_INT count N; unlike most inputs in the namespace, IN
    /// and N carry no NameVisibleAttribute.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("ANY_BIT", IsInline = true)]
    public static class ROL
    {
        /// <summary>
        /// The output ROL leads, then the value IN, then the count N, the same order ROR, SHL and
        /// SHR use.
        /// </summary>
        public static void __Process(ref Any ROL, [VAR_INPUT("ANY_BIT", true)] ref Any IN, [VAR_INPUT("ANY_INT", true)] ref Any N)
        {
        }
    }

    /// <summary>
    /// Rotate right with the same parameter list and categories as ROL.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("ANY_BIT", IsInline = true)]
    public static class ROR
    {
        public static void __Process(ref Any ROR, [VAR_INPUT("ANY_BIT", true)] ref Any IN, [VAR_INPUT("ANY_INT", true)] ref Any N)
        {
        }
    }

    /// <summary>
    /// Generic shift left, declared like ROL with visible input names.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("ANY_BIT", IsInline = true)]
    public static class SHL
    {
        public static void __Process(ref Any SHL, [VAR_INPUT("ANY_BIT", true)] ref Any IN, [VAR_INPUT("ANY_INT", true)] ref Any N)
        {
        }
    }

	/// <summary>
	/// Typed shift for BYTE with the shift count N as INT (short); the Obsolete message points to
	/// the generic SHL.
	/// </summary>
	[System.Iec61131Lib.FUNCTION("BYTE", IsInline = true)]
    [System.Obsolete("Please use SHL instead.")]
    public static class SHL_BYTE
    {
        public static byte __Process([VAR_INPUT("BYTE")] byte IN, [VAR_INPUT("INT")] short N)
        {
            // Returns 0 for any input: IN = 1 with N = 3 still yields 0 from this body.
            return default(byte);
        }
    }

    /// <summary>
    /// DWORD variant: IN and result are uint, while N stays short.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("DWORD", IsInline = true)]
    [System.Obsolete("Please use SHL instead.")]
    public static class SHL_DWORD
    {
        public static uint __Process([VAR_INPUT("DWORD")] uint IN, [VAR_INPUT("INT")] short N)
        {
            return default(uint);
        }
    }

	/// <summary>
	/// LWORD variant with ulong value and short count.
	/// </summary>
	[System.Iec61131Lib.FUNCTION("LWORD", IsInline = true)]
    [System.Obsolete("Please use SHL instead.")]
    public static class SHL_LWORD
    {
        public static ulong __Process([VAR_INPUT("LWORD")] ulong IN, [VAR_INPUT("INT")] short N)
        {
            return default(ulong);
        }
    }

	/// <summary>
	/// WORD variant with ushort value and short count.
	/// </summary>
	[System.Iec61131Lib.FUNCTION("WORD", IsInline = true)]
    [System.Obsolete("Please use SHL instead.")]
    public static class SHL_WORD
    {
        public static ushort __Process([VAR_INPUT("WORD")] ushort IN, [VAR_INPUT("INT")] short N)
        {
            return default(ushort);
        }
    }

    /// <summary>
    /// Generic shift right, declared like SHL.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("ANY_BIT", IsInline = true)]
    public static class SHR
    {
        public static void __Process(ref Any SHR, [VAR_INPUT("ANY_BIT", true)] ref Any IN, [VAR_INPUT("ANY_INT", true)] ref Any N)
        {
        }
    }

    /// <summary>
    /// Typed right shift for BYTE, obsolete in favour of SHR; N is INT carried as short.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("BYTE", IsInline = true)]
    [System.Obsolete("Please use SHR instead.")]
    public static class SHR_BYTE
    {
        public static byte __Process([VAR_INPUT("BYTE")] byte IN, [VAR_INPUT("INT")] short N)
        {
            return default(byte);
        }
    }

	/// <summary>
	/// DWORD right shift with uint value.
	/// </summary>
	[System.Iec61131Lib.FUNCTION("DWORD", IsInline = true)]
    [System.Obsolete("Please use SHR instead.")]
    public static class SHR_DWORD
    {
        public static uint __Process([VAR_INPUT("DWORD")] uint IN, [VAR_INPUT("INT")] short N)
        {
            return default(uint);
        }
    }

    /// <summary>
    /// LWORD right shift with ulong value.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("LWORD", IsInline = true)]
    [System.Obsolete("Please use SHR instead.")]
    public static class SHR_LWORD
    {
        public static ulong __Process([VAR_INPUT("LWORD")] ulong IN, [VAR_INPUT("INT")] short N)
        {
            return default(ulong);
        }
    }

	/// <summary>
	/// WORD right shift with ushort value.
	/// </summary>
	[System.Iec61131Lib.FUNCTION("WORD", IsInline = true)]
    [System.Obsolete("Please use SHR instead.")]
    public static class SHR_WORD
    {
        public static ushort __Process([VAR_INPUT("WORD")] ushort IN, [VAR_INPUT("INT")] short N)
        {
            return default(ushort);
        }
    }

    /// <summary>
    /// Sine restricted to ANY_REAL for both input and result, so its declared category admits only
    /// real types.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("ANY_REAL", IsInline = true)]
    public static class SIN
    {
        /// <summary>
        /// The body is empty; the ref SIN argument is left as the caller passed it.
        /// </summary>
        public static void __Process(ref Any SIN, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_REAL", true)] ref Any IN1)
        {
        }
    }

	/// <summary>
	/// Opens the SINT group: the input is 8-bit signed as sbyte, and each class returns its
	/// target's C# default.
	/// </summary>
	[System.Iec61131Lib.FUNCTION("BOOL", IsInline = true)]
    [System.Obsolete("Please use TO_BOOL instead.")]
    public static class SINT_TO_BOOL
    {
        public static bool __Process([NameVisibleAttribute(false)] [VAR_INPUT("SINT")] sbyte IN)
        {
            // Returns false even for IN = -1.
            return default(bool);
        }
    }

	[System.Iec61131Lib.FUNCTION("BYTE", IsInline = true)]
    [System.Obsolete("Please use TO_BYTE instead.")]
    public static class SINT_TO_BYTE
    {
        /// <summary>
        /// SINT to BYTE is declared between two 8-bit types, sbyte and byte.
        /// </summary>
        public static byte __Process([NameVisibleAttribute(false)] [VAR_INPUT("SINT")] sbyte IN)
        {
            return default(byte);
        }
    }

	[System.Iec61131Lib.FUNCTION("DINT", IsInline = true)]
	[System.Obsolete("Please use TO_DINT instead.")]
    public static class SINT_TO_DINT
    {
        public static int __Process([NameVisibleAttribute(false)] [VAR_INPUT("SINT")] sbyte IN)
        {
            return default(int);
        }
    }

    [System.Iec61131Lib.FUNCTION("DWORD", IsInline = true)]
    [System.Obsolete("Please use TO_DWORD instead.")]
    public static class SINT_TO_DWORD
    {
        public static uint __Process([NameVisibleAttribute(false)] [VAR_INPUT("SINT")] sbyte IN)
        {
            return default(uint);
        }
    }

	[System.Iec61131Lib.FUNCTION("INT", IsInline = true)]
    [System.Obsolete("Please use TO_INT instead.")]
    public static class SINT_TO_INT
    {
        /// <summary>
        /// SINT widened in declaration to INT as short; the body returns 0.
        /// </summary>
        public static short __Process([NameVisibleAttribute(false)] [VAR_INPUT("SINT")] sbyte IN)
        {
            return default(short);
        }
    }

    [System.Iec61131Lib.FUNCTION("LINT", IsInline = true)]
    [System.Obsolete("Please use TO_LINT instead.")]
    public static class SINT_TO_LINT
    {
        public static long __Process([NameVisibleAttribute(false)] [VAR_INPUT("SINT")] sbyte IN)
        {
            return default(long);
        }
    }

	[System.Iec61131Lib.FUNCTION("LREAL", IsInline = true)]
    [System.Obsolete("Please use TO_LREAL instead.")]
    public static class SINT_TO_LREAL
    {
        /// <summary>
        /// The LREAL result is double; IN = 5 still returns 0.0 here.
        /// </summary>
        public static double __Process([NameVisibleAttribute(false)] [VAR_INPUT("SINT")] sbyte IN)
        {
            return default(double);
        }
    }

    [System.Iec61131Lib.FUNCTION("LWORD", IsInline = true)]
    [System.Obsolete("Please use TO_LWORD instead.")]
    public static class SINT_TO_LWORD
    {
        public static ulong __Process([NameVisibleAttribute(false)] [VAR_INPUT("SINT")] sbyte IN)
        {
            return default(ulong);
        }
    }

    [System.Iec61131Lib.FUNCTION("REAL", IsInline = true)]
    [System.Obsolete("Please use TO_REAL instead.")]
    public static class SINT_TO_REAL
    {
        public static float __Process([NameVisibleAttribute(false)] [VAR_INPUT("SINT")] sbyte IN)
        {
            return default(float);
        }
    }

    [System.Iec61131Lib.FUNCTION("UDINT", IsInline = true)]
    [System.Obsolete("Please use TO_UDINT instead.")]
    public static class SINT_TO_UDINT
    {
        public static uint __Process([NameVisibleAttribute(false)] [VAR_INPUT("SINT")] sbyte IN)
        {
            return default(uint);
        }
    }

   	[System.Iec61131Lib.FUNCTION("UINT", IsInline = true)]
    [System.Obsolete("Please use TO_UINT instead.")]
    public static class SINT_TO_UINT
    {
        /// <summary>
        /// UINT result as ushort from a signed 8-bit input.
        /// </summary>
        public static ushort __Process([NameVisibleAttribute(false)] [VAR_INPUT("SINT")] sbyte IN)
        {
            return default(ushort);
        }
    }

   	[System.Iec61131Lib.FUNCTION("ULINT", IsInline = true)]
    [System.Obsolete("Please use TO_ULINT instead.")]
    public static class SINT_TO_ULINT
    {
        public static ulong __Process([NameVisibleAttribute(false)] [VAR_INPUT("SINT")] sbyte IN)
        {
            return default(ulong);
        }
    }

	[System.Iec61131Lib.FUNCTION("USINT", IsInline = true)]
    [System.Obsolete("Please use TO_USINT instead.")]
    public static class SINT_TO_USINT
    {
        /// <summary>
        /// USINT result as byte from a signed 8-bit input.
        /// </summary>
        public static byte __Process([NameVisibleAttribute(false)] [VAR_INPUT("SINT")] sbyte IN)
        {
            return default(byte);
        }
    }

	[System.Iec61131Lib.FUNCTION("WORD", IsInline = true)]
    [System.Obsolete("Please use TO_WORD instead.")]
    public static class SINT_TO_WORD
    {
        public static ushort __Process([NameVisibleAttribute(false)] [VAR_INPUT("SINT")] sbyte IN)
        {
            return default(ushort);
        }
    }

    /// <summary>
    /// Square root over ANY_REAL, declared with the same shape as SIN.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("ANY_REAL", IsInline = true)]
    public static class SQRT
    {
        public static void __Process(ref Any SQRT, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_REAL", true)] ref Any IN1)
        {
        }
    }

    /// <summary>
    /// Subtraction over ANY_MAGNITUDE; unlike MUL it has no ExtensibleAttribute, so exactly two
    /// inputs are declared.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("ANY_MAGNITUDE", IsInline = true)]
    public static class SUB
    {
        /// <summary>
        /// Output SUB first, then minuend IN1 and subtrahend IN2, both hidden by
        /// NameVisibleAttribute(false).
        /// </summary>
        public static void __Process(ref Any SUB, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_MAGNITUDE", true)] ref Any IN1, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_MAGNITUDE", true)] ref Any IN2)
        {
        }
    }

    /// <summary>
    /// Subtracts two TIME values carried as uint and yields TIME; the Obsolete message points to
    /// SUB_TIME.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("TIME", IsInline = true)]
    [System.Obsolete("Please use SUB_TIME instead.")]
    public static class SUB_T_T
    {
        public static uint __Process([NameVisibleAttribute(false)] [VAR_INPUT("TIME")] uint IN1, [NameVisibleAttribute(false)] [VAR_INPUT("TIME")] uint IN2)
        {
            // Returns 0 for any operands: IN1 = 1000 and IN2 = 400 still give 0 from this body.
            return default(uint);
        }
    }

    /// <summary>
    /// Tangent over ANY_REAL, declared like SIN and SQRT.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("ANY_REAL", IsInline = true)]
    public static class TAN
    {
        public static void __Process(ref Any TAN, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_REAL", true)] ref Any IN1)
        {
        }
    }

    /// <summary>
    /// The only *_TO_* conversion in the namespace without an Obsolete attribute; it maps TIME,
    /// carried as uint, to DINT, carried as int.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("DINT", IsInline = true)]
    public static class TIME_TO_DINT
    {
        public static int __Process([NameVisibleAttribute(false)] [VAR_INPUT("TIME")] uint IN)
        {
            // Returns 0 for any TIME input.
            return default(int);
        }
    }

    /// <summary>
    /// Takes a REAL as float under the name realIn instead of IN and returns DINT as int; obsolete
    /// in favour of generic TRUNC.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("DINT", IsInline = true)]
    [System.Obsolete("Please use TRUNC instead.")]
    public static class TRUNC_DINT
    {
        public static int __Process([NameVisibleAttribute(false)] [VAR_INPUT("REAL")] float realIn)
        {
            // Returns 0 for any float: realIn = 7.9f still gives 0 from this body.
            return default(int);
        }
    }

	/// <summary>
	/// INT result as short from the same REAL input shape as TRUNC_DINT.
	/// </summary>
	[System.Iec61131Lib.FUNCTION("INT", IsInline = true)]
    [System.Obsolete("Please use TRUNC instead.")]
    public static class TRUNC_INT
    {
        public static short __Process([NameVisibleAttribute(false)] [VAR_INPUT("REAL")] float realIn)
        {
            return default(short);
        }
    }

    /// <summary>
    /// LINT result as long from a REAL input.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("LINT", IsInline = true)]
    [System.Obsolete("Please use TRUNC instead.")]
    public static class TRUNC_LINT
    {
        public static long __Process([NameVisibleAttribute(false)] [VAR_INPUT("REAL")] float realIn)
        {
            return default(long);
        }
    }

    /// <summary>
    /// SINT result as sbyte, the narrowest target of the TRUNC_* classes.
    /// </summary>
    [System.Iec61131Lib.FUNCTION("SINT", IsInline = true)]
    [System.Obsolete("Please use TRUNC instead.")]
    public static class TRUNC_SINT
    {
        public static sbyte __Process([NameVisibleAttribute(false)] [VAR_INPUT("REAL")] float realIn)
        {
            // Returns 0 whatever realIn holds.
            return default(sbyte);
        }
    }
}
