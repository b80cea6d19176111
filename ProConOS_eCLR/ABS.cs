/*
 * Computes the absolute value of an ANY_NUM input and writes it through the output's raw value
 * pointer. The runtime type codes of both operands are resolved first, with enum types reduced to
 * their underlying type. The pair of codes then selects one branch per elementary numeric type.
 * Signed and floating types negate negative inputs, and unsigned types are copied unchanged. When
 * the two codes differ or match no branch, nothing is written to ABS.
 */
using System;
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
    [FUNCTION("ANY_NUM")]
    public static class ABS{
        /// <summary>
        /// ABS is the result slot and also carries the result's type handle, and IN1 supplies the
        /// value. Both are read as raw pointers whose width is fixed by the resolved type.
        /// </summary>
        unsafe public static void __Process(ref Any ABS,[VAR_INPUT("ANY_NUM", true)]	[NameVisible(false)]	ref Any IN1)
            {
                                
                

                unsafe{
                    ushort abs_datatype, in_datatype;
                    {

                        // An enum handle is mapped to its underlying type code, so an enum value
                        // falls into the matching numeric branch below.
                        if (Eclr.Helper.IsEnum(ABS.pRuntimeTypeHandle) == true)
                        {
                            abs_datatype = Eclr.Helper.GetEnumUnderlyingType(ABS.pRuntimeTypeHandle);
                        }
                        else
                        {
                            abs_datatype = Eclr.Helper.GetType(ABS.pRuntimeTypeHandle);
                        }
                        if (Eclr.Helper.IsEnum(IN1.pRuntimeTypeHandle) == true)
                        {
                            in_datatype = Eclr.Helper.GetEnumUnderlyingType(IN1.pRuntimeTypeHandle);
                        }
                        else
                        {
                            in_datatype = Eclr.Helper.GetType(IN1.pRuntimeTypeHandle);
                        }
                         // Each branch needs ABS and IN1 to share one type code, so a mixed pair
                         // such as INT in and DINT out passes every test.
                         if ( abs_datatype == (ushort)Eclr.Type.SINT && in_datatype == (ushort)Eclr.Type.SINT)
               {
                  // IN is of type SINT, OUT is of type SINT
                  sbyte* abs = (sbyte*)ABS.pValue; 
                  sbyte* in1 = (sbyte*)IN1.pValue; 
                  // Example: *in1 = -5 gives *abs = 5, while 0 and positive values take the else
                  // branch and are copied.
                  if (*in1 < 0) 
                  { 
                     *abs = (sbyte)(-1 * (*in1)); 
                  } 
                  else 
                  { 
                     *abs = (*in1); 
                  } 
               }
               else if ((abs_datatype == (ushort)Eclr.Type.USINT) && (in_datatype == (ushort)Eclr.Type.USINT))
               {
                  // IN is of type USINT, OUT is of type USINT
                  byte* abs = (byte*)ABS.pValue; 
                  // Unsigned values are never negative, so the value is copied as is.
                  byte* in1 = (byte*)IN1.pValue; 
                  *abs = (*in1); 
               }
               else if ((abs_datatype == (ushort)Eclr.Type.INT) && (in_datatype == (ushort)Eclr.Type.INT))
               {
                  // IN is of type INT, OUT is of type INT
                  short* abs = (short*)ABS.pValue;
                  short* in1 = (short*)IN1.pValue; 
                  // The negation is computed in int and cast back to short, so -300 becomes 300.
                  if (*in1 < 0) 
                  { 
                     *abs = (short)(-1 * (*in1)); 
                  } 
                  else 
                  { 
                     *abs = (*in1); 
                  } 
               }
               else if ((abs_datatype == (ushort)Eclr.Type.UINT) && (in_datatype == (ushort)Eclr.Type.UINT))
               {
                  // IN is of type UINT, OUT is of type UINT
                  ushort* abs = (ushort*)ABS.pValue; 
                  // UINT is a plain copy, 16 bits wide, with no sign test.
                  ushort* in1 = (ushort*)IN1.pValue; 
                  *abs = (*in1); 
               }
               else if ((abs_datatype == (ushort)Eclr.Type.DINT) && (in_datatype == (ushort)Eclr.Type.DINT))
               {
                  // IN is of type DINT, OUT is of type DINT
                  int* abs = (int*)ABS.pValue;
                  int* in1 = (int*)IN1.pValue; 
                  // This is the same test-and-negate, here at native int width with no cast.
                  if (*in1 < 0) 
                  { 
                     *abs = -1 * (*in1); 
                  } 
                  else 
                  { 
                     *abs = (*in1); 
                  }
               }
               else if ((abs_datatype == (ushort)Eclr.Type.UDINT) && (in_datatype == (ushort)Eclr.Type.UDINT))
               {
                  // IN is of type UDINT, OUT is of type UDINT
                  uint* abs = (uint*)ABS.pValue; 
                  // UDINT is a plain 32-bit copy.
                  uint* in1 = (uint*)IN1.pValue; 
                  *abs = (*in1); 
               }
               else if ((abs_datatype == (ushort)Eclr.Type.LINT) && (in_datatype == (ushort)Eclr.Type.LINT))
               {
                  // IN is of type LINT, OUT is of type LINT
                  long* abs = (long*)ABS.pValue; 
                  long* in1 = (long*)IN1.pValue; 
                  // This is the same test-and-negate at 64 bits.
                  if (*in1 < 0) 
                  { 
                     *abs = -1 * (*in1); 
                  } 
                  else 
                  { 
                     *abs = (*in1); 
                  } 
               }
               else if ((abs_datatype == (ushort)Eclr.Type.ULINT) && (in_datatype == (ushort)Eclr.Type.ULINT))
               {
                  // IN is of type ULINT, OUT is of type ULINT
                  ulong* abs = (ulong*)ABS.pValue; 
                  // ULINT is a plain 64-bit copy.
                  ulong* in1 = (ulong*)IN1.pValue; 
                  *abs = (*in1); 
               }
               else if ((abs_datatype == (ushort)Eclr.Type.REAL) && (in_datatype == (ushort)Eclr.Type.REAL))
               {
                  // IN is of type REAL, OUT is of type REAL
                  float* abs = (float*)ABS.pValue; 
                  float* in1 = (float*)IN1.pValue; 
                  // NaN compares false and is copied unchanged, while -2.5f becomes 2.5f.
                  if (*in1 < 0) 
                  { 
                     *abs = (float)(-1 * (*in1)); 
                  } 
                  else 
                  { 
                     *abs = (*in1); 
                  } 
               }
               else if ((abs_datatype == (ushort)Eclr.Type.LREAL) && (in_datatype == (ushort)Eclr.Type.LREAL))
               {
                  // IN is of type LREAL, OUT is of type LREAL
                  double* abs = (double*)ABS.pValue; 
                  double* in1 = (double*)IN1.pValue; 
                  // LREAL works as REAL does, and -1 * value is already a double, so the cast
                  // leaves the value as it is.
                  if (*in1 < 0) 
                  { 
                     *abs = (double)(-1 * (*in1)); 
                  } 
                  else 
                  { 
                     *abs = (*in1); 
                  } 
               }
                       
                    }
                }
            }
    }
}
