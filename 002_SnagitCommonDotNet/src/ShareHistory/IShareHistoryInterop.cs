/*
 * Tells share history to refresh through one parameterless call.
 */
namespace SnagitCommonDotNet.ShareHistory
{
    public interface IShareHistoryInterop
    {
        void Refresh();
    }
}
