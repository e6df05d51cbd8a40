/*
 * Declares a factory that builds an untyped view model from license information.
 */
namespace SnagitCommonDotNet.Licensing
{
  public interface IMaintenanceViewModelFactory
  {
    object MakeViewModel(SnagitLicenseInfo licenseInfo);
  }
}
