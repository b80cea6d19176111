namespace CydaLin
{
    using global::System;
    using global::System.Runtime.InteropServices;

    public unsafe partial class CPwdMngWrapper
    {
        /// <summary>
        /// Creates the native manager that the calls use, as C++ new does: memory, then the
        /// constructor.
        /// </summary>
        public CPwdMngWrapper()
        {
            this.mngr = (CPwdMng*)Marshal.AllocHGlobal(sizeof(CPwdMng));
            NativeConstruct(this.mngr);
        }

        /// <summary>
        /// Destroys and frees the native manager; later calls release nothing.
        /// </summary>
        private void ReleaseManager()
        {
            if (this.mngr != null)
            {
                NativeDestruct(this.mngr);
                Marshal.FreeHGlobal((IntPtr)this.mngr);
                this.mngr = null;
            }
        }

        [DllImport("CydaLin-CydaLin.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??0CPwdMngWrapper@@QAE@XZ", ExactSpelling = true, PreserveSig = true)]
        internal static extern unsafe void NativeConstruct(CPwdMng* manager);

        [DllImport("CydaLin-CydaLin.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??1CPwdMngWrapper@@QAE@XZ", ExactSpelling = true, PreserveSig = true)]
        internal static extern unsafe void NativeDestruct(CPwdMng* manager);
    }
}
