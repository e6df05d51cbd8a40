/*
 * Exposes one parameterless call, DoCrashInInterop, that returns nothing.
 */
namespace SnagitCommonDotNet.Utilities
{
    public interface ICrashInInteropController
    {
        void DoCrashInInterop();
    }
}
