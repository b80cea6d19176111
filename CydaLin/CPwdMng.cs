namespace CydaLin
{
    using global::System.Runtime.InteropServices;

    /// <summary>
    /// The native password manager object; only its size is known here, its state lives in the
    /// native code.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct CPwdMng
    {
    }
}
