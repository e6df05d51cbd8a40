namespace SnagitCommonDotNet.Licensing
{
    /// <summary>
    /// The licence data the host's licensing wrapper hands over.
    /// </summary>
    public class SnagitLicenseInfo
    {
        public LicenseType LicenseType { get; set; }
    }
}
