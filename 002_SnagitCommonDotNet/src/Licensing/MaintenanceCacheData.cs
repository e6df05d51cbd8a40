using System;

namespace SnagitCommonDotNet.Licensing
{
    /// <summary>
    /// A quick class for recording when a user has seen a maintenance message
    /// </summary>
    public class MaintenanceCacheData
    {
        /// <summary>
        /// The maintenance uri at the time of displaying the message
        /// </summary>
        public Uri MaintenanceUrl;

        /// <summary>
        /// Date/time maintenance was shown for the given license id.
        /// </summary>
        public DateTime ShownDate;
    }
}
