namespace SnagitCommonDotNet.Licensing
{
    /// <summary>
    /// The maintenance window binds straight to the licence data, so the data is the view model.
    /// </summary>
    public class MaintenanceViewModelFactory : IMaintenanceViewModelFactory
    {
        public object MakeViewModel(SnagitLicenseInfo licenseInfo)
        {
            return licenseInfo;
        }
    }
}
