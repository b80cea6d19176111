namespace ATL
{
    /// <summary>
    /// The native routines of this image that NativeBuffer's copy and release hooks call.
    /// </summary>
    internal class Module1
    {
        /// <summary>
        /// Copy-constructs the by-value buffer from the referenced one.
        /// </summary>
        internal static unsafe void bii(NativeBuffer* byVal, NativeBuffer* byRef)
        {
            *byVal = *byRef;
        }

        /// <summary>
        /// Destroys the by-value buffer, leaving it empty.
        /// </summary>
        internal static unsafe void bij(NativeBuffer* byVal)
        {
            *byVal = default(NativeBuffer);
        }
    }
}
