using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    /// <summary>
    /// Convert UDINT to BOOL
    /// </summary>
    /// <returns> The  converted UDINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The UDINT to convert.</param>
    [FUNCTION("BOOL", IsInline = true)]
    [Obsolete("Please use TO_BOOL instead.")]
    public static class UDINT_TO_BOOL
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static bool __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.UDINT)]
        uint IN
        #endregion
        )
        {
            return false;
        }
    }

    /// <summary>
    /// Convert UDINT to BYTE
    /// </summary>
    /// <returns> The  converted UDINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The UDINT to convert.</param>
    [FUNCTION("BYTE", IsInline = true)]
    [Obsolete("Please use TO_BYTE instead.")]
    public static class UDINT_TO_BYTE
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static byte __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.UDINT)]
        uint IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UDINT to DINT
    /// </summary>
    /// <returns> The  converted UDINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The UDINT to convert.</param>
    [FUNCTION("DINT", IsInline = true)]
    [Obsolete("Please use TO_DINT instead.")]
    public static class UDINT_TO_DINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static int __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.UDINT)]
        uint IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UDINT to DWORD
    /// </summary>
    /// <returns> The  converted UDINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The UDINT to convert.</param>
    [FUNCTION("DWORD", IsInline = true)]
    [Obsolete("Please use TO_DWORD instead.")]
    public static class UDINT_TO_DWORD
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static uint __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.UDINT)]
        uint IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UDINT to INT
    /// </summary>
    /// <returns> The  converted UDINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The UDINT to convert.</param>
    [FUNCTION("INT", IsInline = true)]
    [Obsolete("Please use TO_INT instead.")]
    public static class UDINT_TO_INT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static short __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.UDINT)]
        uint IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UDINT to LINT
    /// </summary>
    /// <returns> The  converted UDINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The UDINT to convert.</param>
    [FUNCTION("LINT", IsInline = true)]
    [Obsolete("Please use TO_LINT instead.")]
    public static class UDINT_TO_LINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static long __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.UDINT)]
        [NameVisible(false)]
        uint IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UDINT to LREAL
    /// </summary>
    /// <returns> The  converted UDINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The UDINT to convert.</param>
    [FUNCTION("LREAL", IsInline = true)]
    [Obsolete("Please use TO_LREAL instead.")]
    public static class UDINT_TO_LREAL
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static double __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.UDINT)]
        [NameVisible(false)]
        uint IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UDINT to LWORD
    /// </summary>
    /// <returns> The  converted UDINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The UDINT to convert.</param>
    [FUNCTION("LWORD", IsInline = true)]
    [Obsolete("Please use TO_LWORD instead.")]
    public static class UDINT_TO_LWORD
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static ulong __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.UDINT)]
        [NameVisible(false)]
        uint IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UDINT to REAL
    /// </summary>
    /// <returns> The converted UDINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The UDINT to convert. </parm>
    [FUNCTION("REAL", IsInline = true)]
    [Obsolete("Please use TO_REAL instead.")]
    public static class UDINT_TO_REAL
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static float __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.UDINT)]
        uint IN
        #endregion
        )
        {
            return 0F;
        }
    }
    /// <summary>
    /// Convert UDINT to SINT
    /// </summary>
    /// <returns> The converted UDINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The UDINT to convert. </parm>
    [FUNCTION("SINT", IsInline = true)]
    [Obsolete("Please use TO_SINT instead.")]
    public static class UDINT_TO_SINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static sbyte __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.UDINT)]
        uint IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UDINT to UINT
    /// </summary>
    /// <returns> The converted UDINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The UDINT to convert. </parm>
    [FUNCTION("UINT", IsInline = true)]
    [Obsolete("Please use TO_UINT instead.")]
    public static class UDINT_TO_UINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static ushort __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.UDINT)]
        [NameVisible(false)]
        uint IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UDINT to ULINT
    /// </summary>
    /// <returns> The converted UDINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The UDINT to convert. </parm>
    [FUNCTION("ULINT", IsInline = true)]
    [Obsolete("Please use TO_ULINT instead.")]
    public static class UDINT_TO_ULINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static ulong __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.UDINT)]
        [NameVisible(false)]
        uint IN
        #endregion
        )
        {
            return 0;
        }
    }

    /// <summary>
    /// Convert UDINT to USINT
    /// </summary>
    /// <returns> The converted UDINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The UDINT to convert. </parm>
    [FUNCTION("USINT", IsInline = true)]
    [Obsolete("Please use TO_USINT instead.")]
    public static class UDINT_TO_USINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static byte __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.UDINT)]
        uint IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UDINT to WORD
    /// </summary>
    /// <returns> The converted UDINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The UDINT to convert. </parm>
    [FUNCTION("WORD", IsInline = true)]
    [Obsolete("Please use TO_WORD instead.")]
    public static class UDINT_TO_WORD
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static ushort __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.UDINT)]
        [NameVisible(false)]
        uint IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UINT to BOOL
    /// </summary>
    /// <returns> The  converted UINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The UINT to convert.</param>
    [FUNCTION("BOOL", IsInline = true)]
    [Obsolete("Please use TO_BOOL instead.")]
    public static class UINT_TO_BOOL
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static bool __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.UINT)]
        [NameVisible(false)]
        ushort IN
        #endregion
        )
        {
            return false;
        }
    }

    /// <summary>
    /// Convert UINT to BYTE
    /// </summary>
    /// <returns> The  converted UINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The UINT to convert.</param>
    [FUNCTION("BYTE", IsInline = true)]
    [Obsolete("Please use TO_BYTE instead.")]
    public static class UINT_TO_BYTE
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static byte __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.UINT)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UINT to DINT
    /// </summary>
    /// <returns> The  converted UINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The UINT to convert.</param>
    [FUNCTION("DINT", IsInline = true)]
    [Obsolete("Please use TO_DINT instead.")]
    public static class UINT_TO_DINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static int __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.UINT)]
        [NameVisible(false)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UINT to DWORD
    /// </summary>
    /// <returns> The  converted UINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The UINT to convert.</param>
    [FUNCTION("DWORD", IsInline = true)]
    [Obsolete("Please use TO_DWORD instead.")]
    public static class UINT_TO_DWORD
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static uint __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.UINT)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UINT to INT
    /// </summary>
    /// <returns> The  converted UINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The UINT to convert.</param>
    [FUNCTION("INT", IsInline = true)]
    [Obsolete("Please use TO_INT instead.")]
    public static class UINT_TO_INT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static short __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.UINT)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UINT to LINT
    /// </summary>
    /// <returns> The  converted UINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The UINT to convert.</param>
    [FUNCTION("LINT", IsInline = true)]
    [Obsolete("Please use TO_LINT instead.")]
    public static class UINT_TO_LINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static long __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.UINT)]
        [NameVisible(false)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UINT to LREAL
    /// </summary>
    /// <returns> The  converted UINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The UINT to convert.</param>
    [FUNCTION("LREAL", IsInline = true)]
    [Obsolete("Please use TO_LREAL instead.")]
    public static class UINT_TO_LREAL
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static double __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.UINT)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UINT to LWORD
    /// </summary>
    /// <returns> The  converted UINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The UINT to convert.</param>
    [FUNCTION("LWORD", IsInline = true)]
    [Obsolete("Please use TO_LWORD instead.")]
    public static class UINT_TO_LWORD
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static ulong __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.UINT)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UINT to REAL
    /// </summary>
    /// <returns> The converted UINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The UINT to convert. </parm>
    [FUNCTION("REAL", IsInline = true)]
    [Obsolete("Please use TO_REAL instead.")]
    public static class UINT_TO_REAL
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static float __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.UINT)]
        [NameVisible(false)]
        ushort IN
        #endregion
        )
        {
            return 0F;
        }
    }
    /// <summary>
    /// Convert UINT to SINT
    /// </summary>
    /// <returns> The converted UINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The UINT to convert. </parm>
    [FUNCTION("SINT", IsInline = true)]
    [Obsolete("Please use TO_SINT instead.")]
    public static class UINT_TO_SINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static sbyte __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.UINT)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UINT to UDINT
    /// </summary>
    /// <returns> The converted UINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The UINT to convert. </parm>
    [FUNCTION("UDINT", IsInline = true)]
    [Obsolete("Please use TO_UDINT instead.")]
    public static class UINT_TO_UDINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static uint __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.UINT)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UINT to ULINT
    /// </summary>
    /// <returns> The converted UINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The UINT to convert. </parm>
    [FUNCTION("ULINT", IsInline = true)]
    [Obsolete("Please use TO_ULINT instead.")]
    public static class UINT_TO_ULINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static ulong __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.UINT)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }

    /// <summary>
    /// Convert UINT to USINT
    /// </summary>
    /// <returns> The converted UINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The UINT to convert. </parm>
    [FUNCTION("USINT", IsInline = true)]
    [Obsolete("Please use TO_USINT instead.")]
    public static class UINT_TO_USINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static byte __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.UINT)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert UINT to WORD
    /// </summary>
    /// <returns> The converted UINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The UINT to convert. </parm>
    [FUNCTION("WORD", IsInline = true)]
    [Obsolete("Please use TO_WORD instead.")]
    public static class UINT_TO_WORD
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static ushort __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.UINT)]
        [NameVisible(false)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    // === ULINT ===

    /// <summary>
    /// Convert ULINT to BOOL
    /// </summary>
    /// <returns> The converted ULINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The ULINT to convert. </parm>
    [FUNCTION("BOOL", IsInline = true)]
    [Obsolete("Please use TO_BOOL instead.")]
    public static class ULINT_TO_BOOL
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static bool __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.ULINT)]
        [NameVisible(false)]
        ulong IN
        #endregion
        )
        {
            return false;
        }
    }

    /// <summary>
    /// Convert ULINT to BYTE
    /// </summary>
    /// <returns> The  converted ULINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The ULINT to convert.</param>
    [FUNCTION("BYTE", IsInline = true)]
    [Obsolete("Please use TO_BYTE instead.")]
    public static class ULINT_TO_BYTE
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static byte __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.ULINT)]
        [NameVisible(false)]
        ulong IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert ULINT to DINT
    /// </summary>
    /// <returns> The  converted ULINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The ULINT to convert.</param>
    [FUNCTION("DINT", IsInline = true)]
    [Obsolete("Please use TO_DINT instead.")]
    public static class ULINT_TO_DINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static int __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.ULINT)]
        [NameVisible(false)]
        ulong IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert ULINT to DWORD
    /// </summary>
    /// <returns> The  converted ULINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The ULINT to convert.</param>
    [FUNCTION("DWORD", IsInline = true)]
    [Obsolete("Please use TO_DWORD instead.")]
    public static class ULINT_TO_DWORD
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static uint __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.ULINT)]   
        [NameVisible(false)]
        ulong IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert ULINT to INT
    /// </summary>
    /// <returns> The  converted ULINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The ULINT to convert.</param>
    [FUNCTION("INT", IsInline = true)]
    [Obsolete("Please use TO_INT instead.")]
    public static class ULINT_TO_INT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static short __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.ULINT)]
        ulong IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert ULINT to LINT
    /// </summary>
    /// <returns> The  converted ULINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The ULINT to convert.</param>
    [FUNCTION("LINT", IsInline = true)]
    [Obsolete("Please use TO_LINT instead.")]
    public static class ULINT_TO_LINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static long __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.ULINT)]
        [NameVisible(false)]
        ulong IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert ULINT to LREAL
    /// </summary>
    /// <returns> The  converted ULINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The ULINT to convert.</param>
    [FUNCTION("LREAL", IsInline = true)]
    [Obsolete("Please use TO_LREAL instead.")]
    public static class ULINT_TO_LREAL
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static double __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.ULINT)]
        [NameVisible(false)]
        ulong IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert ULINT to LWORD
    /// </summary>
    /// <returns> The  converted ULINT value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The ULINT to convert.</param>
    [FUNCTION("LWORD", IsInline = true)]
    [Obsolete("Please use TO_LWORD instead.")]
    public static class ULINT_TO_LWORD
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static ulong __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.ULINT)]
        ulong IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert ULINT to REAL
    /// </summary>
    /// <returns> The converted ULINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The ULINT to convert. </parm>
    [FUNCTION("REAL", IsInline = true)]
    [Obsolete("Please use TO_REAL instead.")]
    public static class ULINT_TO_REAL
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static float __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.ULINT)]
        [NameVisible(false)]
        ulong IN
        #endregion
        )
        {
            return 0F;
        }
    }
    /// <summary>
    /// Convert ULINT to SINT
    /// </summary>
    /// <returns> The converted ULINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The ULINT to convert. </parm>
    [FUNCTION("SINT", IsInline = true)]
    [Obsolete("Please use TO_SINT instead.")]
    public static class ULINT_TO_SINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static sbyte __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.ULINT)]
        [NameVisible(false)]
        ulong IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert ULINT to UDINT
    /// </summary>
    /// <returns> The converted ULINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The ULINT to convert. </parm>
    [FUNCTION("UDINT", IsInline = true)]
    [Obsolete("Please use TO_UDINT instead.")]
    public static class ULINT_TO_UDINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static uint __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.ULINT)]
        [NameVisible(false)]
        ulong IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert ULINT to UINT
    /// </summary>
    /// <returns> The converted ULINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The ULINT to convert. </parm>
    [FUNCTION("UINT", IsInline = true)]
    [Obsolete("Please use TO_UINT instead.")]
    public static class ULINT_TO_UINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static ushort __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.ULINT)]
        [NameVisible(false)]
        ulong IN
        #endregion
        )
        {
            return 0;
        }
    }

    /// <summary>
    /// Convert ULINT to USINT
    /// </summary>
    /// <returns> The converted ULINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The ULINT to convert. </parm>
    [FUNCTION("USINT", IsInline = true)]
    [Obsolete("Please use TO_USINT instead.")]
    public static class ULINT_TO_USINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static byte __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.ULINT)]
        ulong IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert ULINT to WORD
    /// </summary>
    /// <returns> The converted ULINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The ULINT to convert. </parm>
    [FUNCTION("WORD", IsInline = true)]
    [Obsolete("Please use TO_WORD instead.")]
    public static class ULINT_TO_WORD
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static ushort __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.ULINT)]
        [NameVisible(false)]
        ulong IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert USINT to BOOL
    /// </summary>
    /// <returns> The converted USINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The USINT to convert. </parm>
    [FUNCTION("BOOL", IsInline = true)]
    [Obsolete("Please use TO_BOOL instead.")]
    public static class USINT_TO_BOOL
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static bool __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.USINT)]
        byte IN
        #endregion
        )
        {
            return false;
        }
    }
    /// <summary>
    /// Convert USINT to BYTE
    /// </summary>
    /// <returns> The converted USINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The USINT to convert. </parm>
    [FUNCTION("BYTE", IsInline = true)]
    [Obsolete("Please use TO_BYTE instead.")]
    public static class USINT_TO_BYTE
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static byte __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.USINT)]
        [NameVisible(false)]
        byte IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert USINT to DINT
    /// </summary>
    /// <returns> The converted USINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The USINT to convert. </parm>
    [FUNCTION("DINT", IsInline = true)]
    [Obsolete("Please use TO_DINT instead.")]
    public static class USINT_TO_DINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static int __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.USINT)]
        [NameVisible(false)]
        byte IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert USINT to DWORD
    /// </summary>
    /// <returns> The converted USINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The USINT to convert. </parm>
    [FUNCTION("DWORD", IsInline = true)]
    [Obsolete("Please use TO_DWORD instead.")]
    public static class USINT_TO_DWORD
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static uint __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.USINT)]
        byte IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert USINT to INT
    /// </summary>
    /// <returns> The converted USINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The USINT to convert. </parm>
    [FUNCTION("INT", IsInline = true)]
    [Obsolete("Please use TO_INT instead.")]
    public static class USINT_TO_INT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static short __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.USINT)]
        byte IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert USINT to LINT
    /// </summary>
    /// <returns> The converted USINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The USINT to convert. </parm>
    [FUNCTION("LINT", IsInline = true)]
    [Obsolete("Please use TO_LINT instead.")]
    public static class USINT_TO_LINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static long __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.USINT)]
        byte IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert USINT to LREAL
    /// </summary>
    /// <returns> The converted USINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The USINT to convert. </parm>
    [FUNCTION("LREAL", IsInline = true)]
    [Obsolete("Please use TO_LREAL instead.")]
    public static class USINT_TO_LREAL
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static double __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.USINT)]
        [NameVisible(false)]
        byte IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert USINT to LWORD
    /// </summary>
    /// <returns> The converted USINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The USINT to convert. </parm>
    [FUNCTION("LWORD", IsInline = true)]
    [Obsolete("Please use TO_LWORD instead.")]
    public static class USINT_TO_LWORD
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static ulong __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.USINT)]
        byte IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert USINT to REAL
    /// </summary>
    /// <returns> The converted USINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The USINT to convert. </parm>
    [FUNCTION("REAL", IsInline = true)]
    [Obsolete("Please use TO_REAL instead.")]
    public static class USINT_TO_REAL
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static float __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.USINT)]
        [NameVisible(false)]
        byte IN
        #endregion
        )
        {
            return 0F;
        }
    }
    /// <summary>
    /// Convert USINT to SINT
    /// </summary>
    /// <returns> The converted USINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The USINT to convert. </parm>
    [FUNCTION("SINT", IsInline = true)]
    [Obsolete("Please use TO_SINT instead.")]
    public static class USINT_TO_SINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static sbyte __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.USINT)]
        byte IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert USINT to UDINT
    /// </summary>
    /// <returns> The converted USINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The USINT to convert. </parm>
    [FUNCTION("UDINT", IsInline = true)]
    [Obsolete("Please use TO_UDINT instead.")]
    public static class USINT_TO_UDINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static uint __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.USINT)]
        byte IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert USINT to UINT
    /// </summary>
    /// <returns> The converted USINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The USINT to convert. </parm>
    [FUNCTION("UINT", IsInline = true)]
    [Obsolete("Please use TO_UINT instead.")]
    public static class USINT_TO_UINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static ushort __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.USINT)]
        [NameVisible(false)]
        byte IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert USINT to ULINT
    /// </summary>
    /// <returns> The converted USINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The USINT to convert. </parm>
    [FUNCTION("ULINT", IsInline = true)]
    [Obsolete("Please use TO_ULINT instead.")]
    public static class USINT_TO_ULINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static ulong __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.USINT)]
        byte IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert USINT to WORD
    /// </summary>
    /// <returns> The converted USINT value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The USINT to convert. </parm>
    [FUNCTION("WORD", IsInline = true)]
    [Obsolete("Please use TO_WORD instead.")]
    public static class USINT_TO_WORD
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static ushort __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.USINT)]
        [NameVisible(false)]
        byte IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert WORD to BOOL
    /// </summary>
    /// <returns> The converted WORD value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The WORD to convert. </parm>
    [FUNCTION("BOOL", IsInline = true)]
    [Obsolete("Please use TO_BOOL instead.")]
    public static class WORD_TO_BOOL
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static bool __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.WORD)]
        ushort IN
        #endregion
        )
        {
            return false;
        }
    }
    /// <summary>
    /// Convert WORD to BYTE
    /// </summary>
    /// <returns> The converted WORD value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The WORD to convert. </parm>
    [FUNCTION("BYTE", IsInline = true)]
    [Obsolete("Please use TO_BYTE instead.")]
    public static class WORD_TO_BYTE
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static byte __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.WORD)]
        [NameVisible(false)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert WORD to DINT
    /// </summary>
    /// <returns> The converted WORD value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The WORD to convert. </parm>
    [FUNCTION("DINT", IsInline = true)]
    [Obsolete("Please use TO_DINT instead.")]
    public static class WORD_TO_DINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static int __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.WORD)]
        [NameVisible(false)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert WORD to DWORD
    /// </summary>
    /// <returns> The converted WORD value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The WORD to convert. </parm>
    [FUNCTION("DWORD", IsInline = true)]
    [Obsolete("Please use TO_DWORD instead.")]
    public static class WORD_TO_DWORD
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static uint __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.WORD)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert WORD to INT
    /// </summary>
    /// <returns> The converted WORD value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The WORD to convert. </parm>
    [FUNCTION("INT", IsInline = true)]
    [Obsolete("Please use TO_INT instead.")]
    public static class WORD_TO_INT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static short __Process(
        #region INPUT-definition
                [VAR_INPUT(IecType.WORD)]
                [NameVisible(false)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert WORD to LINT
    /// </summary>
    /// <returns> The converted WORD value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The WORD to convert. </parm>
    [FUNCTION("LINT", IsInline = true)]
    [Obsolete("Please use TO_LINT instead.")]
    public static class WORD_TO_LINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static long __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.WORD)]
        [NameVisible(false)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert WORD to LREAL
    /// </summary>
    /// <returns> The converted WORD value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The WORD to convert. </parm>
    [FUNCTION("LREAL", IsInline = true)]
    [Obsolete("Please use TO_LREAL instead.")]
    public static class WORD_TO_LREAL
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static double __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.WORD)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert WORD to LWORD
    /// </summary>
    /// <returns> The converted WORD value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The WORD to convert. </parm>
    [FUNCTION("LWORD", IsInline = true)]
    [Obsolete("Please use TO_LWORD instead.")]
    public static class WORD_TO_LWORD
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static ulong __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.WORD)]
        [NameVisible(false)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert WORD to REAL
    /// </summary>
    /// <returns> The converted WORD value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The WORD to convert. </parm>
    [FUNCTION("REAL", IsInline = true)]
    [Obsolete("Please use TO_REAL instead.")]
    public static class WORD_TO_REAL
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static float __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.WORD)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert WORD to SINT
    /// </summary>
    /// <returns> The converted WORD value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The WORD to convert. </parm>
    [FUNCTION("SINT", IsInline = true)]
    [Obsolete("Please use TO_SINT instead.")]
    public static class WORD_TO_SINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static sbyte __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.WORD)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert WORD to UDINT
    /// </summary>
    /// <returns> The converted WORD value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The WORD to convert. </parm>
    [FUNCTION("UDINT", IsInline = true)]
    [Obsolete("Please use TO_UDINT instead.")]
    public static class WORD_TO_UDINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static uint __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.WORD)]
        [NameVisible(false)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert WORD to UINT
    /// </summary>
    /// <returns> The converted WORD value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The WORD to convert. </parm>
    [FUNCTION("UINT", IsInline = true)]
    [Obsolete("Please use TO_UINT instead.")]
    public static class WORD_TO_UINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static ushort __Process(
        #region INPUT-definition
        [NameVisible(false)]
        [VAR_INPUT(IecType.WORD)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert WORD to ULINT
    /// </summary>
    /// <returns> The converted WORD value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The WORD to convert. </parm>
    [FUNCTION("ULINT", IsInline = true)]
    [Obsolete("Please use TO_ULINT instead.")]
    public static class WORD_TO_ULINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static ulong __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.WORD)]
        [NameVisible(false)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }
    /// <summary>
    /// Convert WORD to USINT
    /// </summary>
    /// <returns> The converted WORD value or an unspecified value if conversion is not successful.</returns>
    /// <parm name="IN"> The WORD to convert. </parm>
    [FUNCTION("USINT", IsInline = true)]
    [Obsolete("Please use TO_USINT instead.")]
    public static class WORD_TO_USINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static byte __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.WORD)]
        [NameVisible(false)]
        ushort IN
        #endregion
        )
        {
            return 0;
        }
    }

    /// <summary>
    /// Extendable XOR function for ANY_BIT data types
    /// </summary>
    [FUNCTION("ANY_BIT", IsInline = true)]
    [Extensible(true)]
    public static class XOR
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static void __Process(
        #region OUTPUT-definition
        ref Any XOR
        #endregion
        #region INPUT-definition
        ,
        [NameVisible(false)]
        [VAR_INPUT(IecType.ANY_BIT, true)]
        ref Any IN1,
        [NameVisible(false)]
        [VAR_INPUT(IecType.ANY_BIT, true)]
        ref Any IN2
        #endregion
        )
        {
        }
    }

    /// <summary>
    /// Convert String to LINT
    /// </summary>
    /// <returns> The  converted String value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The String to convert.</param>
    [FUNCTION("LINT")]
    [Obsolete("Please use TO_LINT instead")]
    public static unsafe class STRING_TO_LINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static Int64 __Process(
        #region INPUT-definition

        [VAR_INPUT(IecType.STRING, true)]
        ref IecStringEx IN
        #endregion
        )
        {
            // The result starts at zero, and the call writes the parsed value through this
            // address. The function returns whatever value is left here after the call.
            Int64 reti = 0;
            // The type tag has to match the 8-byte width of the local, since the callee writes a
            // 64-bit value through the pointer.
            FWUtils.StringToValue64(&reti, FWUtils.IecType.LINT, ref IN);
            return reti;
        }
    }

    /// <summary>
    /// Convert String to LWORD
    /// </summary>
    /// <returns> The  converted String value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The String to convert.</param>
    [FUNCTION("LWORD")]
    [Obsolete("Please use TO_LWORD instead")]
    public static unsafe class STRING_TO_LWORD
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static UInt64 __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.STRING, true)]
        ref IecStringEx IN
        #endregion
        )
        {
            // The result starts at zero, and the call writes the parsed value through this
            // address. The function returns whatever value is left here after the call.
            UInt64 reti = 0;
            // The LWORD tag belongs with the unsigned 64-bit local, because the callee writes
            // through this pointer.
            FWUtils.StringToValue64(&reti, FWUtils.IecType.LWORD, ref IN);
            return reti;
        }
    }

    /// <summary>
    /// Convert String to LREAL
    /// </summary>
    /// <returns> The  converted String value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The String to convert.</param>
    [FUNCTION("LREAL")]
    [Obsolete("Please use TO_LREAL instead")]
    public static unsafe class STRING_TO_LREAL
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static double __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.STRING, true)]
        ref IecStringEx IN
        #endregion
        )
        {
            // The result starts at zero, and the call writes the parsed value through this
            // address. The function returns whatever value is left here after the call.
            double reti = 0;
            // The LREAL tag belongs with the double local, so the callee writes an 8-byte value
            // through this pointer.
            FWUtils.StringToValue64(&reti, FWUtils.IecType.LREAL, ref IN);
            return reti;
        }
    }

    /// <summary>
    /// Convert String to ULINT
    /// </summary>
    /// <returns> The  converted String value or an unspecified value if conversion is not successful.</returns>
    /// <param name="IN">The String to convert.</param>
    [FUNCTION("ULINT")]
    [Obsolete("Please use TO_ULINT instead")]
    public static unsafe class STRING_TO_ULINT
    {
        /// <summary>
        /// Function logic
        /// </summary>
        public static UInt64 __Process(
        #region INPUT-definition
        [VAR_INPUT(IecType.STRING, true)]
        ref IecStringEx IN
        #endregion
        )
        {
            // The result starts at zero, and the call writes the parsed value through this
            // address. The function returns whatever value is left here after the call.
            UInt64 reti = 0;
            // The ULINT tag belongs with the unsigned 64-bit local, so the callee writes an 8-byte
            // value through this pointer.
            FWUtils.StringToValue64(&reti, FWUtils.IecType.ULINT, ref IN);
            return reti;
        }
    }
}
