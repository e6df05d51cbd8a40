namespace SnagitCommonDotNet.Licensing
{
    /// <summary>
    /// The licence data the host hands over; the maintenance expiry date is kept as the host's text.
    /// </summary>
    public class SnagitLicenseInfo
    {
        public LicenseType LicenseType { get; set; }

        public string MaintID { get; set; }

        /// <summary>
        /// Read in invariant culture, e.g. "2022-01-31".
        /// </summary>
        public string MaintExpirationDate { get; set; }

        public string MaintenanceWebViewUrl { get; set; }
    }
}
