using System.Linq;

namespace SnagitCommonDotNet.Licensing
{
  /// <summary>
  /// Hooks the licensing object calls back into; implementations keep registration state so the
  /// maintenance view can refresh in place.
  /// </summary>
  public interface ILicensingInterop
  {
    /// <summary>
    /// This method is run in the customized licensing object whenever the licensing
    /// object updates the maintenance info.
    /// 
    /// The licensing wrapper must keep internal state and know the registration state so that
    /// when the Maintenance info is updated whilst maintenance is the active action in the 
    /// licensing view model, the maintenance view can be updated
    /// </summary>
    /// <param name="licenseInfo">The new maintenance info</param>
    void OnRefreshMaintenanceInfo(SnagitLicenseInfo licenseInfo);

    /// <summary>
    /// This method is run in the customized licensing object whenever the application regains keyboard focus
    /// This allows a refresh of licensing state (when a user returns from a browser purchace
    /// showing us they are licensed).
    /// </summary>
    void OnApplicationFocused();
}
}
