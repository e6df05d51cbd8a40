using System;
using System.Globalization;
using System.Linq;
using ObsaDex.DependencyInjection;

namespace SnagitCommonDotNet.Licensing
{
    /// <summary>
    /// Decides from the licence data whether the maintenance expiry message is due, and permits it
    /// once per maintenance URL: the URLs permitted are recorded in the maintenance cache.
    /// </summary>
    public static class MaintenanceMessagePermitter
    {
        /// <summary>
        /// An evaluation copy has no maintenance to expire. Otherwise the message is due unless the
        /// expiry date, read in invariant culture, is today or later; a missing or unreadable date
        /// counts as expired. A due message is permitted unless its maintenance URL is already in the
        /// cache; when permitted, the URL is recorded with the date shown.
        /// </summary>
        public static bool CanShowMessage(SnagitLicenseInfo licenseInfo)
        {
            if (licenseInfo.LicenseType == LicenseType.LicenseEval)
                return false;

            if (DateTime.TryParse(licenseInfo.MaintExpirationDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime maintExpirationDate)
                && maintExpirationDate.Date >= DateTime.Today)
                return false;

            var cache = Dependency.DependencyContainer.Resolve<IMaintenanceInfoCache>();
            var shown = cache.DeserializeInfo();
            var url = new Uri(licenseInfo.MaintenanceWebViewUrl);
            if (shown.Any(data => data.MaintenanceUrl == url))
                return false;

            shown.Add(new MaintenanceCacheData { MaintenanceUrl = url, ShownDate = DateTime.Now });
            cache.SerializeInfo(shown);

            return true;
        }
    }
}
