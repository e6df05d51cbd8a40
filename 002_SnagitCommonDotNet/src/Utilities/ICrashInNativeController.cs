/*
 * Exposes one parameterless call, DoCrashInNative, that returns nothing.
 */
namespace SnagitCommonDotNet.Utilities
{
    public interface ICrashInNativeController
    {
        void DoCrashInNative();
    }
}
