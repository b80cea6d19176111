/*
 * Forwards each public call to an exported native member function in CydaLin-CydaLin.dll and
 * returns its result unchanged. Every call passes the stored mngr pointer as the first argument,
 * which the ThisCall convention treats as the native object the function runs on. Because of that,
 * mngr must point at a live native manager for as long as any of these methods can be called. Bool
 * results and flag arguments cross as single bytes. Dispose(true) hands cleanup to ReleaseManager,
 * and no member shown here assigns mngr.
 */
namespace CydaLin
{
    using global::System;
    using global::System.Runtime.InteropServices;

    public unsafe partial class CPwdMngWrapper : IDisposable
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsLoggedOn()
        {
            // mngr is passed through with no null check, so a null or released pointer goes
            // straight to the native side.
            return NativeIsLoggedOn(this.mngr);
        }
        /// <summary>
        /// The first flag crosses by its address, the second as a one-byte bool. The int result
        /// is passed back to the caller unchanged.
        /// </summary>
        public int LogOn([MarshalAs(UnmanagedType.U1)] bool bVerifyLogOn, [MarshalAs(UnmanagedType.U1)] bool bAllowOneTimePwd)
        {
            // The native call receives the address of the parameter's own local copy of
            // bVerifyLogOn.
            return NativeLogOn(this.mngr, &bVerifyLogOn, bAllowOneTimePwd);
        }
        /// <summary>
        /// Returns the native int untouched, with no mapping to an exception or bool. The dialog
        /// flag crosses as one byte.
        /// </summary>
        public int LogOff([MarshalAs(UnmanagedType.U1)] bool bDialog)
        {
            return NativeLogOff(this.mngr, bDialog);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ChangePassword()
        {
            return NativeChangePassword(this.mngr);
        }
        /// <summary>
        /// Returns nothing, so a caller cannot tell from here whether the native timer was reset.
        /// </summary>
        public void ResetTimer()
        {
            NativeResetTimer(this.mngr);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool LogOnNewProject()
        {
            return NativeLogOnNewProject(this.mngr);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CurrentLevelRequiresPwd()
        {
            return NativeCurrentLevelRequiresPwd(this.mngr);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool VerifyCurrentLogOn()
        {
            return NativeVerifyCurrentLogOn(this.mngr);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsProjectOpen()
        {
            return NativeIsProjectOpen(this.mngr);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsDevelopmentLevel()
        {
            return NativeIsDevelopmentLevel(this.mngr);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CurrentProjectIsConsistentWithPwdLevelConfiguration()
        {
            return NativeCurrentProjectIsConsistentWithPwdLevelConfiguration(this.mngr);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CurrentProjectHasPwdData()
        {
            return NativeCurrentProjectHasPwdData(this.mngr);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CurrentProjectClearAllPwdData()
        {
            // Calls the native clear directly, with no confirmation step in this wrapper. The bool
            // result is the only outcome the caller sees.
            return NativeCurrentProjectClearAllPwdData(this.mngr);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool PrepareLevelChangeOkInternal()
        {
            return NativePrepareLevelChangeOkInternal(this.mngr);
        }

        /// <summary>
        /// Only disposing == true calls ReleaseManager. With false, this method releases nothing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Dispose() passes true. A subclass that overrides this method must call the base
            // version to keep ReleaseManager running.
            if (disposing)
            {
                ReleaseManager();
            }
        }

        public void Dispose()
        {
            // Cleanup runs before finalization is suppressed, so if Dispose(true) throws,
            // SuppressFinalize is not reached.
            this.Dispose(true);
            // Tells the runtime not to finalize this object, because its cleanup has already run
            // through Dispose(true).
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// ThisCall sends manager as the hidden object argument of a native member function.
        /// ExactSpelling makes the runtime look up only this exact export name, with no suffix
        /// probing. With PreserveSig the native return value comes back as is, with no HRESULT
        /// translation. The return byte is read as a bool: zero is false and any other value is
        /// true.
        /// </summary>
        [DllImport("CydaLin-CydaLin.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?IsLoggedOn@CPwdMngWrapper@@QAE_NXZ", ExactSpelling = true, PreserveSig = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern unsafe bool NativeIsLoggedOn(CPwdMng* manager);

        /// <summary>
        /// The native function takes a pointer to a one-byte bool, then a bool that carries U1 so
        /// that it goes across as a single byte.
        /// </summary>
        [DllImport("CydaLin-CydaLin.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?LogOn@CPwdMngWrapper@@QAEHPA_N_N@Z", ExactSpelling = true, PreserveSig = true)]
        internal static extern unsafe int NativeLogOn(CPwdMng* manager, bool* verifyLogOn, [MarshalAs(UnmanagedType.U1)] bool allowOneTimePwd);

        /// <summary>
        /// The int result crosses without interpretation. The bool parameter is marshalled as U1,
        /// so the native side receives one byte rather than a four-byte BOOL.
        /// </summary>
        [DllImport("CydaLin-CydaLin.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?LogOff@CPwdMngWrapper@@QAEH_N@Z", ExactSpelling = true, PreserveSig = true)]
        internal static extern unsafe int NativeLogOff(CPwdMng* manager, [MarshalAs(UnmanagedType.U1)] bool dialog);

        [DllImport("CydaLin-CydaLin.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?ChangePassword@CPwdMngWrapper@@QAE_NXZ", ExactSpelling = true, PreserveSig = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern unsafe bool NativeChangePassword(CPwdMng* manager);

        /// <summary>
        /// Void import: the runtime reads no return value for this call.
        /// </summary>
        [DllImport("CydaLin-CydaLin.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?ResetTimer@CPwdMngWrapper@@QAEXXZ", ExactSpelling = true, PreserveSig = true)]
        internal static extern unsafe void NativeResetTimer(CPwdMng* manager);

        [DllImport("CydaLin-CydaLin.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?LogOnNewProject@CPwdMngWrapper@@QAE_NXZ", ExactSpelling = true, PreserveSig = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern unsafe bool NativeLogOnNewProject(CPwdMng* manager);

        [DllImport("CydaLin-CydaLin.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?CurrentLevelRequiresPwd@CPwdMngWrapper@@QAE_NXZ", ExactSpelling = true, PreserveSig = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern unsafe bool NativeCurrentLevelRequiresPwd(CPwdMng* manager);

        [DllImport("CydaLin-CydaLin.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?VerifyCurrentLogOn@CPwdMngWrapper@@QAE_NXZ", ExactSpelling = true, PreserveSig = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern unsafe bool NativeVerifyCurrentLogOn(CPwdMng* manager);

        [DllImport("CydaLin-CydaLin.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?IsProjectOpen@CPwdMngWrapper@@QAE_NXZ", ExactSpelling = true, PreserveSig = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern unsafe bool NativeIsProjectOpen(CPwdMng* manager);

        [DllImport("CydaLin-CydaLin.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?IsDevelopmentLevel@CPwdMngWrapper@@QAE_NXZ", ExactSpelling = true, PreserveSig = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern unsafe bool NativeIsDevelopmentLevel(CPwdMng* manager);

        [DllImport("CydaLin-CydaLin.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?CurrentProjectIsConsistentWithPwdLevelConfiguration@CPwdMngWrapper@@QAE_NXZ", ExactSpelling = true, PreserveSig = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern unsafe bool NativeCurrentProjectIsConsistentWithPwdLevelConfiguration(CPwdMng* manager);

        [DllImport("CydaLin-CydaLin.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?CurrentProjectHasPwdData@CPwdMngWrapper@@QAE_NXZ", ExactSpelling = true, PreserveSig = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern unsafe bool NativeCurrentProjectHasPwdData(CPwdMng* manager);

        /// <summary>
        /// Same one-byte bool return and ThisCall layout as the other parameterless imports,
        /// differing only in the export name.
        /// </summary>
        [DllImport("CydaLin-CydaLin.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?CurrentProjectClearAllPwdData@CPwdMngWrapper@@QAE_NXZ", ExactSpelling = true, PreserveSig = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern unsafe bool NativeCurrentProjectClearAllPwdData(CPwdMng* manager);

        /// <summary>
        /// The manager pointer is the only argument, passed as the native object on which the
        /// member function runs.
        /// </summary>
        [DllImport("CydaLin-CydaLin.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?PrepareLevelChangeOkInternal@CPwdMngWrapper@@QAE_NXZ", ExactSpelling = true, PreserveSig = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern unsafe bool NativePrepareLevelChangeOkInternal(CPwdMng* manager);

        /// <summary>
        /// Raw pointer to the native manager object, shared by every wrapper method as the object
        /// argument of its native call. The garbage collector does not track what it points to.
        /// </summary>
        private unsafe CPwdMng* mngr;
    }
}
