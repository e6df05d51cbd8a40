/*
 * Records usage events under a TrackerGroup, optionally with a number, and sets indexed custom
 * properties. It also fetches the next manual reach-out message, syncs with a server, forced or
 * not, and restarts tracking.
 */
namespace SnagitCommonDotNet.Trackerbird
{
    public interface ITrackerbirdController
    {
        void TrackEventUnderGroup(
            TrackerGroup trackerGroup, 
            TrackerEvent trackerEvent);

        void TrackEventUnderGroupNum(
            TrackerGroup trackerGroup, 
            TrackerEvent trackerEvent, 
            double num);

        void SetCustomProperty(int index, string propertyValue);

        string GetNextManualReachOutMessage();

        bool SyncWithServer(bool forceSync);

        void RestartTracking();
    }
}
