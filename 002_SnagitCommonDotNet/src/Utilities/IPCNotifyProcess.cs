namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// The process a notification goes to; the host reads the numeric value.
    /// </summary>
    public enum IPCNotifyProcess
    {
        processSnagItCapture,
        processSnagItEditor
    }
}
