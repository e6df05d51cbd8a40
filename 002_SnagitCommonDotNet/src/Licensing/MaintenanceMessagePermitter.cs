using System;
using System.Globalization;

namespace SnagitCommonDotNet.Licensing
{
    /// <summary>
    /// Decides from the licence data alone whether the maintenance expiry message is due.
    /// </summary>
    public static class MaintenanceMessagePermitter
    {
        /// <summary>
        /// An evaluation copy has no maintenance to expire. Otherwise the message is due unless the
        /// expiry date, read in invariant culture, is today or later; a missing or unreadable date
        /// counts as expired.
        /// </summary>
        public static bool CanShowMessage(SnagitLicenseInfo licenseInfo)
        {
            if (licenseInfo.LicenseType == LicenseType.LicenseEval)
                return false;

            return !DateTime.TryParse(licenseInfo.MaintExpirationDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime maintExpirationDate)
                || maintExpirationDate.Date < DateTime.Today;
        }
    }
}
