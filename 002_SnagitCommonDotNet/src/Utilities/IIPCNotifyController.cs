namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Implemented by the native host: sends a notification to one of the program's other
    /// processes.
    /// </summary>
    public interface IIPCNotifyController
    {
        void SendIPCNotify( IPCNotifyProcess process, IPCNotifyWhich which, string data, bool binaryResponse );

        void SendIPCNotify( IPCNotifyProcess process, IPCNotifyWhich which, int data, bool binaryResponse,
            bool binaryWipe, bool canRetry );
    }
}
