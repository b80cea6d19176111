/*
 * Declares IEC 61131-3 functions as static classes, each with one static __Process method whose
 * attributes carry the language-level signature: FUNCTION names the result type and each VAR_INPUT
 * names an input's type. The SAFE conversions pair a plain elementary type with a SAFE counterpart
 * that uses the same CLR type, so SAFEINT and INT both travel as Int16. Generic operators take ref
 * Any inputs and hand their result through a leading ref Any named after the class. The bodies do
 * no computing: value-returning methods return their CLR type's default, and void methods leave
 * their arguments as they arrived.
 */
using System;
using System.Iec61131Lib;
using Eclr.Pcos;
namespace Iec61131Safety
{
	[PragmaUsage(PragmaTargets.Class, Hidden = true)]
	public class SafeTypeAttribute: Attribute
	{
	    /// <summary>
	    /// Parameterless and empty, so [SafeType] takes no arguments and carries information only
	    /// by being present.
	    /// </summary>
	    public SafeTypeAttribute(){}
	}
    
    /// <summary>
    /// INT to SAFEINT. Input and result are both Int16, so the conversion neither widens nor
    /// narrows at the CLR level; the type change exists only in the IEC type names given to
    /// FUNCTION and VAR_INPUT.
    /// </summary>
    [FUNCTION("SAFEINT", IsInline = true)]
    [SafeType]
    public static class INT_TO_SAFEINT
    {
        /// <summary>
        /// IN is the only input. NameVisibleAttribute(false) is set on it, as on the inputs of
        /// every SAFE conversion and _S operator in this file.
        /// </summary>
        public static System.Int16 __Process([VAR_INPUT("INT")][NameVisibleAttribute(false)] System.Int16 IN)
        {
		    // new Int16() is 0, so this returns 0 for any IN, and IN is never read. The other
		    // value-returning methods here follow the same pattern for their own types.
		    System.Int16 __ReturnValue = new System.Int16();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// Reverse of INT_TO_SAFEINT, again Int16 on both sides.
    /// </summary>
    [FUNCTION("INT", IsInline = true)]
    [SafeType]
    public static class SAFEINT_TO_INT
    {
        public static System.Int16 __Process([VAR_INPUT("SAFEINT")][NameVisibleAttribute(false)] System.Int16 IN)
        {
		    System.Int16 __ReturnValue = new System.Int16();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// SAFEUDINT to UDINT, both UInt32; returns 0u whatever IN holds.
    /// </summary>
    [FUNCTION("UDINT", IsInline = true)]
    [SafeType]
    public static class SAFEUDINT_TO_UDINT
    {
        public static System.UInt32 __Process([VAR_INPUT("SAFEUDINT")][NameVisibleAttribute(false)] System.UInt32 IN)
        {
		    System.UInt32 __ReturnValue = new System.UInt32();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// WORD to SAFEWORD, both UInt16.
    /// </summary>
    [FUNCTION("SAFEWORD", IsInline = true)]
    [SafeType]
    public static class WORD_TO_SAFEWORD
    {
        public static System.UInt16 __Process([VAR_INPUT("WORD")][NameVisibleAttribute(false)] System.UInt16 IN)
        {
		    System.UInt16 __ReturnValue = new System.UInt16();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// SAFESINT to SINT, both SByte, the signed 8-bit type with a range of -128 to 127.
    /// </summary>
    [FUNCTION("SINT", IsInline = true)]
    [SafeType]
    public static class SAFESINT_TO_SINT
    {
        public static System.SByte __Process([VAR_INPUT("SAFESINT")][NameVisibleAttribute(false)] System.SByte IN)
        {
		    System.SByte __ReturnValue = new System.SByte();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// LWORD to SAFELWORD, both UInt64. SAFELWORD_TO_LWORD below is its reverse.
    /// </summary>
    [FUNCTION("SAFELWORD", IsInline = true)]
    [SafeType]
    public static class LWORD_TO_SAFELWORD
    {
        public static System.UInt64 __Process([VAR_INPUT("LWORD")][NameVisibleAttribute(false)] System.UInt64 IN)
        {
		    System.UInt64 __ReturnValue = new System.UInt64();
		    return (__ReturnValue);
        }
    }
    [FUNCTION("LWORD", IsInline = true)]
    [SafeType]
    public static class SAFELWORD_TO_LWORD
    {
        public static System.UInt64 __Process([VAR_INPUT("SAFELWORD")][NameVisibleAttribute(false)] System.UInt64 IN)
        {
		    System.UInt64 __ReturnValue = new System.UInt64();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// SAFETIME to TIME. TIME is carried as UInt32 here, the same CLR type as UDINT and DWORD;
    /// TIME_TO_SAFETIME is the reverse.
    /// </summary>
    [FUNCTION("TIME", IsInline = true)]
    [SafeType]
    public static class SAFETIME_TO_TIME
    {
        public static System.UInt32 __Process([VAR_INPUT("SAFETIME")][NameVisibleAttribute(false)] System.UInt32 IN)
        {
		    System.UInt32 __ReturnValue = new System.UInt32();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// ULINT to SAFEULINT, both UInt64. LWORD uses the same CLR type, so only the IEC names tell
    /// these pairs apart.
    /// </summary>
    [FUNCTION("SAFEULINT", IsInline = true)]
    [SafeType]
    public static class ULINT_TO_SAFEULINT
    {
        public static System.UInt64 __Process([VAR_INPUT("ULINT")][NameVisibleAttribute(false)] System.UInt64 IN)
        {
		    System.UInt64 __ReturnValue = new System.UInt64();
		    return (__ReturnValue);
        }
    }
    [FUNCTION("ULINT", IsInline = true)]
    [SafeType]
    public static class SAFEULINT_TO_ULINT
    {
        public static System.UInt64 __Process([VAR_INPUT("SAFEULINT")][NameVisibleAttribute(false)] System.UInt64 IN)
        {
		    System.UInt64 __ReturnValue = new System.UInt64();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// UINT to SAFEUINT, both UInt16. SAFEUINT_TO_UINT is the reverse.
    /// </summary>
    [FUNCTION("SAFEUINT", IsInline = true)]
    [SafeType]
    public static class UINT_TO_SAFEUINT
    {
        public static System.UInt16 __Process([VAR_INPUT("UINT")][NameVisibleAttribute(false)] System.UInt16 IN)
        {
		    System.UInt16 __ReturnValue = new System.UInt16();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// SAFEBOOL to BOOL. new Boolean() is false, so this returns false for any IN.
    /// </summary>
    [FUNCTION("BOOL", IsInline = true)]
    [SafeType]
    public static class SAFEBOOL_TO_BOOL
    {
        public static System.Boolean __Process([VAR_INPUT("SAFEBOOL")][NameVisibleAttribute(false)] System.Boolean IN)
        {
		    System.Boolean __ReturnValue = new System.Boolean();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// LINT to SAFELINT, both Int64. SAFELINT_TO_LINT is the reverse.
    /// </summary>
    [FUNCTION("SAFELINT", IsInline = true)]
    [SafeType]
    public static class LINT_TO_SAFELINT
    {
        public static System.Int64 __Process([VAR_INPUT("LINT")][NameVisibleAttribute(false)] System.Int64 IN)
        {
		    System.Int64 __ReturnValue = new System.Int64();
		    return (__ReturnValue);
        }
    }
    [FUNCTION("LINT", IsInline = true)]
    [SafeType]
    public static class SAFELINT_TO_LINT
    {
        public static System.Int64 __Process([VAR_INPUT("SAFELINT")][NameVisibleAttribute(false)] System.Int64 IN)
        {
		    System.Int64 __ReturnValue = new System.Int64();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// SAFEDINT to DINT, both Int32.
    /// </summary>
    [FUNCTION("DINT", IsInline = true)]
    [SafeType]
    public static class SAFEDINT_TO_DINT
    {
        public static System.Int32 __Process([VAR_INPUT("SAFEDINT")][NameVisibleAttribute(false)] System.Int32 IN)
        {
		    System.Int32 __ReturnValue = new System.Int32();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// Safe bitwise operator over ANY_SAFEBIT. The result is the first ref Any, named XOR_S like
    /// the class, and both inputs are ref Any. Its VAR_INPUT attributes pass true as a second
    /// argument, which appears in this file only on Any-typed inputs.
    /// </summary>
    [FUNCTION("ANY_SAFEBIT", IsInline = true)]
    [SafeType]
    public static class XOR_S
    {
        /// <summary>
        /// The body is empty, so XOR_S, IN1 and IN2 all stay as the caller passed them. The other
        /// void generic methods below behave the same way.
        /// </summary>
        public static void __Process(ref System.Iec61131Lib.Any XOR_S, [VAR_INPUT("ANY_SAFEBIT", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN1, [VAR_INPUT("ANY_SAFEBIT", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN2)
        {
        }
    }
    /// <summary>
    /// Safe subtraction over ANY_SAFENUM, with the same result-first ref Any shape as XOR_S. SUB_NO
    /// is its plain ANY_NUM counterpart without SafeType.
    /// </summary>
    [FUNCTION("ANY_SAFENUM", IsInline = true)]
    [SafeType]
    public static class SUB_S
    {
        public static void __Process(ref System.Iec61131Lib.Any SUB_S, [VAR_INPUT("ANY_SAFENUM", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN1, [VAR_INPUT("ANY_SAFENUM", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN2)
        {
        }
    }
    /// <summary>
    /// SINT to SAFESINT, both SByte.
    /// </summary>
    [FUNCTION("SAFESINT", IsInline = true)]
    [SafeType]
    public static class SINT_TO_SAFESINT
    {
        public static System.SByte __Process([VAR_INPUT("SINT")][NameVisibleAttribute(false)] System.SByte IN)
        {
		    System.SByte __ReturnValue = new System.SByte();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// SAFEBYTE to BYTE, both Byte. USINT and SAFEUSINT also use Byte.
    /// </summary>
    [FUNCTION("BYTE", IsInline = true)]
    [SafeType]
    public static class SAFEBYTE_TO_BYTE
    {
        public static System.Byte __Process([VAR_INPUT("SAFEBYTE")][NameVisibleAttribute(false)] System.Byte IN)
        {
		    System.Byte __ReturnValue = new System.Byte();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// Safe multiplication over ANY_SAFENUM, with two ref Any inputs and a ref Any result.
    /// </summary>
    [FUNCTION("ANY_SAFENUM", IsInline = true)]
    [SafeType]
    public static class MUL_S
    {
        public static void __Process(ref System.Iec61131Lib.Any MUL_S, [VAR_INPUT("ANY_SAFENUM", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN1, [VAR_INPUT("ANY_SAFENUM", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN2)
        {
        }
    }
    /// <summary>
    /// TIME to SAFETIME, both UInt32.
    /// </summary>
    [FUNCTION("SAFETIME", IsInline = true)]
    [SafeType]
    public static class TIME_TO_SAFETIME
    {
        public static System.UInt32 __Process([VAR_INPUT("TIME")][NameVisibleAttribute(false)] System.UInt32 IN)
        {
		    System.UInt32 __ReturnValue = new System.UInt32();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// Takes a single input, IN1, unlike the two-input _S operators. The result still comes first
    /// as ref Any.
    /// </summary>
    [FUNCTION("ANY_SAFEBIT", IsInline = true)]
    [SafeType]
    public static class NOT_S
    {
        public static void __Process(ref System.Iec61131Lib.Any NOT_S, [VAR_INPUT("ANY_SAFEBIT", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN1)
        {
        }
    }
    /// <summary>
    /// UDINT to SAFEUDINT, both UInt32.
    /// </summary>
    [FUNCTION("SAFEUDINT", IsInline = true)]
    [SafeType]
    public static class UDINT_TO_SAFEUDINT
    {
        public static System.UInt32 __Process([VAR_INPUT("UDINT")][NameVisibleAttribute(false)] System.UInt32 IN)
        {
		    System.UInt32 __ReturnValue = new System.UInt32();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// USINT to SAFEUSINT, both Byte.
    /// </summary>
    [FUNCTION("SAFEUSINT", IsInline = true)]
    [SafeType]
    public static class USINT_TO_SAFEUSINT
    {
        public static System.Byte __Process([VAR_INPUT("USINT")][NameVisibleAttribute(false)] System.Byte IN)
        {
		    System.Byte __ReturnValue = new System.Byte();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// SAFEDWORD to DWORD, both UInt32.
    /// </summary>
    [FUNCTION("DWORD", IsInline = true)]
    [SafeType]
    public static class SAFEDWORD_TO_DWORD
    {
        public static System.UInt32 __Process([VAR_INPUT("SAFEDWORD")][NameVisibleAttribute(false)] System.UInt32 IN)
        {
		    System.UInt32 __ReturnValue = new System.UInt32();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// Subtraction over plain ANY_NUM. It has no SafeType marker, although its inputs still set
    /// NameVisibleAttribute(false).
    /// </summary>
    [FUNCTION("ANY_NUM", IsInline = true)]
    public static class SUB_NO
    {
        public static void __Process(ref System.Iec61131Lib.Any SUB_NO, [VAR_INPUT("ANY_NUM", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN1, [VAR_INPUT("ANY_NUM", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN2)
        {
        }
    }
    /// <summary>
    /// SAFEUSINT to USINT, both Byte.
    /// </summary>
    [FUNCTION("USINT", IsInline = true)]
    [SafeType]
    public static class SAFEUSINT_TO_USINT
    {
        public static System.Byte __Process([VAR_INPUT("SAFEUSINT")][NameVisibleAttribute(false)] System.Byte IN)
        {
		    System.Byte __ReturnValue = new System.Byte();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// SAFEWORD to WORD, both UInt16.
    /// </summary>
    [FUNCTION("WORD", IsInline = true)]
    [SafeType]
    public static class SAFEWORD_TO_WORD
    {
        public static System.UInt16 __Process([VAR_INPUT("SAFEWORD")][NameVisibleAttribute(false)] System.UInt16 IN)
        {
		    System.UInt16 __ReturnValue = new System.UInt16();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// SAFEUINT to UINT, both UInt16.
    /// </summary>
    [FUNCTION("UINT", IsInline = true)]
    [SafeType]
    public static class SAFEUINT_TO_UINT
    {
        public static System.UInt16 __Process([VAR_INPUT("SAFEUINT")][NameVisibleAttribute(false)] System.UInt16 IN)
        {
		    System.UInt16 __ReturnValue = new System.UInt16();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// OR_S is the only class here with ExtensibleAttribute(true), yet its method declares just IN1
    /// and IN2 after the result.
    /// </summary>
    [FUNCTION("ANY_SAFEBIT", IsInline = true)]
    [SafeType]
    [ExtensibleAttribute(true)]
    public static class OR_S
    {
        public static void __Process(ref System.Iec61131Lib.Any OR_S, [VAR_INPUT("ANY_SAFEBIT", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN1, [VAR_INPUT("ANY_SAFEBIT", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN2)
        {
        }
    }
    /// <summary>
    /// Safe comparison returning SAFEBOOL as a CLR Boolean. Its two inputs are ANY_SAFEELEMENTARY
    /// passed as ref Any. GE_S, LT_S, LE_S and GT_S share this exact signature.
    /// </summary>
    [FUNCTION("SAFEBOOL", IsInline = true)]
    [SafeType]
    public static class NE_S
    {
        public static System.Boolean __Process([VAR_INPUT("ANY_SAFEELEMENTARY", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN1, [VAR_INPUT("ANY_SAFEELEMENTARY", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN2)
        {
		    // Returns false for any pair of inputs; neither IN1 nor IN2 is read.
		    System.Boolean __ReturnValue = new System.Boolean();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// Same signature and body as NE_S.
    /// </summary>
    [FUNCTION("SAFEBOOL", IsInline = true)]
    [SafeType]
    public static class GE_S
    {
        public static System.Boolean __Process([VAR_INPUT("ANY_SAFEELEMENTARY", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN1, [VAR_INPUT("ANY_SAFEELEMENTARY", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN2)
        {
		    System.Boolean __ReturnValue = new System.Boolean();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// Same signature and body as NE_S.
    /// </summary>
    [FUNCTION("SAFEBOOL", IsInline = true)]
    [SafeType]
    public static class LT_S
    {
        public static System.Boolean __Process([VAR_INPUT("ANY_SAFEELEMENTARY", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN1, [VAR_INPUT("ANY_SAFEELEMENTARY", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN2)
        {
		    System.Boolean __ReturnValue = new System.Boolean();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// Same signature and body as NE_S.
    /// </summary>
    [FUNCTION("SAFEBOOL", IsInline = true)]
    [SafeType]
    public static class LE_S
    {
        public static System.Boolean __Process([VAR_INPUT("ANY_SAFEELEMENTARY", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN1, [VAR_INPUT("ANY_SAFEELEMENTARY", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN2)
        {
		    System.Boolean __ReturnValue = new System.Boolean();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// Same signature and body as NE_S.
    /// </summary>
    [FUNCTION("SAFEBOOL", IsInline = true)]
    [SafeType]
    public static class GT_S
    {
        public static System.Boolean __Process([VAR_INPUT("ANY_SAFEELEMENTARY", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN1, [VAR_INPUT("ANY_SAFEELEMENTARY", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN2)
        {
		    System.Boolean __ReturnValue = new System.Boolean();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// Takes a BOOL C and two ELEMENTARY ref Any values, AT and AF, with the result first. It has
    /// no SafeType marker, and its inputs carry no NameVisibleAttribute, so their names are left
    /// unmarked. SEL has an identical parameter list.
    /// </summary>
    [FUNCTION("ELEMENTARY", IsInline = true)]
    public static class ACTF
    {
        public static void __Process(ref System.Iec61131Lib.Any ACTF, [VAR_INPUT("BOOL")]System.Boolean C, [VAR_INPUT("ELEMENTARY", true)] ref System.Iec61131Lib.Any AT, [VAR_INPUT("ELEMENTARY", true)] ref System.Iec61131Lib.Any AF)
        {
        }
    }
    /// <summary>
    /// Addition over plain ANY_NUM, shaped like SUB_NO and without SafeType.
    /// </summary>
    [FUNCTION("ANY_NUM", IsInline = true)]
    public static class ADD_NO
    {
        public static void __Process(ref System.Iec61131Lib.Any ADD_NO, [VAR_INPUT("ANY_NUM", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN1, [VAR_INPUT("ANY_NUM", true)][NameVisibleAttribute(false)] ref System.Iec61131Lib.Any IN2)
        {
        }
    }
    /// <summary>
    /// Takes an ANY_BIT value as ref Any and a BYTE bit number, and returns BOOL. Because new
    /// Boolean() is false, it returns false for any IN and BIT_NO.
    /// </summary>
    [FUNCTION("BOOL", IsInline = true)]
    public static class BIT_TEST
    {
        public static System.Boolean __Process([VAR_INPUT("ANY_BIT", true)] ref System.Iec61131Lib.Any IN, [VAR_INPUT("BYTE")]System.Byte BIT_NO)
        {
		    System.Boolean __ReturnValue = new System.Boolean();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// One of three width variants, for DWORD, WORD and BYTE. Each takes IN and BIT_NO and returns
    /// the width of IN, here UInt32, so the result is 0u. The S_ and I_ families below repeat this
    /// layout.
    /// </summary>
    [FUNCTION("DWORD", IsInline = true)]
    public static class R_BIT_IN_DWORD
    {
        public static System.UInt32 __Process([VAR_INPUT("DWORD")]System.UInt32 IN, [VAR_INPUT("BYTE")]System.Byte BIT_NO)
        {
		    System.UInt32 __ReturnValue = new System.UInt32();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// WORD variant, using UInt16 for both IN and the result.
    /// </summary>
    [FUNCTION("WORD", IsInline = true)]
    public static class R_BIT_IN_WORD
    {
        public static System.UInt16 __Process([VAR_INPUT("WORD")]System.UInt16 IN, [VAR_INPUT("BYTE")]System.Byte BIT_NO)
        {
		    System.UInt16 __ReturnValue = new System.UInt16();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// BYTE variant. IN, BIT_NO and the result are all Byte.
    /// </summary>
    [FUNCTION("BYTE", IsInline = true)]
    public static class R_BIT_IN_BYTE
    {
        public static System.Byte __Process([VAR_INPUT("BYTE")]System.Byte IN, [VAR_INPUT("BYTE")]System.Byte BIT_NO)
        {
		    System.Byte __ReturnValue = new System.Byte();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// Same parameters as ACTF: a BOOL C, then AT and AF as ELEMENTARY ref Any, with the result
    /// first. The empty body leaves SEL unchanged.
    /// </summary>
    [FUNCTION("ELEMENTARY", IsInline=true)]
    public static class SEL
    {
        public static void __Process(ref System.Iec61131Lib.Any SEL, [VAR_INPUT("BOOL")]System.Boolean C, [VAR_INPUT("ELEMENTARY", true)] ref System.Iec61131Lib.Any AT, [VAR_INPUT("ELEMENTARY", true)] ref System.Iec61131Lib.Any AF)
        {
        }
    }
    /// <summary>
    /// Same shape as R_BIT_IN_DWORD: a UInt32 IN and a Byte BIT_NO, returning UInt32 0u.
    /// </summary>
    [FUNCTION("DWORD", IsInline = true)]
    public static class S_BIT_IN_DWORD
    {
        public static System.UInt32 __Process([VAR_INPUT("DWORD")]System.UInt32 IN, [VAR_INPUT("BYTE")]System.Byte BIT_NO)
        {
		    System.UInt32 __ReturnValue = new System.UInt32();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// WORD variant of S_BIT_IN_DWORD.
    /// </summary>
    [FUNCTION("WORD", IsInline = true)]
    public static class S_BIT_IN_WORD
    {
        public static System.UInt16 __Process([VAR_INPUT("WORD")]System.UInt16 IN, [VAR_INPUT("BYTE")]System.Byte BIT_NO)
        {
		    System.UInt16 __ReturnValue = new System.UInt16();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// BYTE variant of S_BIT_IN_DWORD.
    /// </summary>
    [FUNCTION("BYTE", IsInline = true)]
    public static class S_BIT_IN_BYTE
    {
        public static System.Byte __Process([VAR_INPUT("BYTE")]System.Byte IN, [VAR_INPUT("BYTE")]System.Byte BIT_NO)
        {
		    System.Byte __ReturnValue = new System.Byte();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// Same shape as R_BIT_IN_DWORD, returning UInt32 0u.
    /// </summary>
    [FUNCTION("DWORD", IsInline = true)]
    public static class I_BIT_IN_DWORD
    {
        public static System.UInt32 __Process([VAR_INPUT("DWORD")]System.UInt32 IN, [VAR_INPUT("BYTE")]System.Byte BIT_NO)
        {
		    System.UInt32 __ReturnValue = new System.UInt32();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// WORD variant of I_BIT_IN_DWORD.
    /// </summary>
    [FUNCTION("WORD", IsInline = true)]
    public static class I_BIT_IN_WORD
    {
        public static System.UInt16 __Process([VAR_INPUT("WORD")]System.UInt16 IN, [VAR_INPUT("BYTE")]System.Byte BIT_NO)
        {
		    System.UInt16 __ReturnValue = new System.UInt16();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// BYTE variant of I_BIT_IN_DWORD.
    /// </summary>
    [FUNCTION("BYTE", IsInline = true)]
    public static class I_BIT_IN_BYTE
    {
        public static System.Byte __Process([VAR_INPUT("BYTE")]System.Byte IN, [VAR_INPUT("BYTE")]System.Byte BIT_NO)
        {
		    System.Byte __ReturnValue = new System.Byte();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// WORD in and WORD out, both UInt16; returns 0 for any IN.
    /// </summary>
    [FUNCTION("WORD", IsInline = true)]
    public static class SWAP
    {
        public static System.UInt16 __Process([VAR_INPUT("WORD")]System.UInt16 IN)
        {
		    System.UInt16 __ReturnValue = new System.UInt16();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// The BYTE argument comes before the WORD DATA, and the result is a WORD. SET_MSB uses the
    /// same order.
    /// </summary>
    [FUNCTION("WORD", IsInline = true)]
    public static class SET_LSB
    {
        public static System.UInt16 __Process([VAR_INPUT("BYTE")]System.Byte LSB, [VAR_INPUT("WORD")]System.UInt16 DATA)
        {
		    System.UInt16 __ReturnValue = new System.UInt16();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// Mirrors SET_LSB with MSB in place of LSB. It returns UInt16 0 whatever the arguments are.
    /// </summary>
    [FUNCTION("WORD", IsInline = true)]
    public static class SET_MSB
    {
        public static System.UInt16 __Process([VAR_INPUT("BYTE")]System.Byte MSB, [VAR_INPUT("WORD")]System.UInt16 DATA)
        {
		    System.UInt16 __ReturnValue = new System.UInt16();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// Narrows a WORD (UInt16) input to a BYTE result and returns 0 for any IN.
    /// </summary>
    [FUNCTION("BYTE", IsInline = true)]
    public static class GET_LSB
    {
        public static System.Byte __Process([VAR_INPUT("WORD")]System.UInt16 IN)
        {
		    System.Byte __ReturnValue = new System.Byte();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// Same signature as GET_LSB.
    /// </summary>
    [FUNCTION("BYTE", IsInline = true)]
    public static class GET_MSB
    {
        public static System.Byte __Process([VAR_INPUT("WORD")]System.UInt16 IN)
        {
		    System.Byte __ReturnValue = new System.Byte();
		    return (__ReturnValue);
        }
    }
    /// <summary>
    /// Mixes input kinds: IN1 is SAFEBOOL and IN2 is plain BOOL, while the result is SAFEBOOL. Even
    /// so, the class carries the SafeType marker.
    /// </summary>
    [FUNCTION("SAFEBOOL", IsInline = true)]
    [SafeType]
    public static class EN_OUT
    {
        /// <summary>
        /// Both inputs are Boolean at the CLR level, so only the VAR_INPUT names separate the safe
        /// input from the plain one. The method returns false.
        /// </summary>
        public static System.Boolean __Process([VAR_INPUT("SAFEBOOL")][NameVisibleAttribute(false)] System.Boolean IN1, [VAR_INPUT("BOOL")][NameVisibleAttribute(false)] System.Boolean IN2)
        {
		    System.Boolean __ReturnValue = new System.Boolean();
		    return (__ReturnValue);
        }
    }
}
