namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Whether this program's own windows are in the user's way.
    /// </summary>
    public interface IWindowUtil
    {
        bool AreWindowsOpen();
        bool IsModalWindowActive();
    }
}
