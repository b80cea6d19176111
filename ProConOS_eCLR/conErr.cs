namespace ProConOS_eCLR
{
    /// <summary>
    /// Error types of the firmware error log (the first argument of ErrorLog.SetError) and abort
    /// classes.
    /// </summary>
    public static class conErrType
    {
        public const ushort ERR_APPLICATION = 9;
        public const ushort ERR_GENERIC = 0x8000;
    }

    /// <summary>
    /// Error codes of the firmware error log.
    /// </summary>
    public static class conErr
    {
        public const ushort ERR_OK = 0;
        public const ushort ERR_FATAL = 1;
        public const ushort ERR_GENERIC_STRINGOVERFLOW = 0x12;
        public const ushort ERR_GENERIC_NOCONTENT = 0x13;
        public const ushort ERR_GENERIC_BADCALLPARA = 0x14;
        public const ushort ERR_GENERIC_SELFREFERENCE = 0x15;
        public const ushort ERR_GENERIC_OUTOFRANGE = 0x17;
    }
}
