namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// What a notification asks the receiving process to do; the host reads the numeric value.
    /// </summary>
    public enum IPCNotifyWhich
    {
        ipcSetEnableOneClick,
        ipcGoPreviousImage,
        ipcGoNextImage,
        ipcChangeVfiBackgroundColor,
        ipcColorPickerReloadMyColors
    }
}
