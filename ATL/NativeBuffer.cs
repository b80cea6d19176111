/*
 * Defines a four-byte native value type whose copy and release operations forward the given struct
 * pointers, unchanged, to Module1 routines.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using ATL;

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    unsafe internal struct NativeBuffer

    {



        [SpecialName]

        public static void CopyValue(NativeBuffer* byVal, NativeBuffer* byRef)

        {

            Module1.bii(byVal, byRef);

        }



        [SpecialName]

        public static void ReleaseValue(NativeBuffer* byVal)

        {

            Module1.bij(byVal);

        }

    }
}
