using SnagitCommonDotNet.Licensing;

namespace SnagitCommonDotNet.About
{
  /// <summary>
  /// Backs the About dialog; the string getters supply the displayed text, and the organization may
  /// be empty.
  /// </summary>
  public interface IAboutDialogController
  {
    /// <summary>
    /// Show the DetailedBuildInfo modeless dialog.
    /// </summary>
    void OnSupport(System.IntPtr parentHandle);

    /// <summary>
    /// Navigate to the snagit privacy policy using the users default web browser
    /// </summary>
    void OnPrivacyPolicy();

    /// <summary>
    /// Navigates to the DetailedBuildInfo dialog. This is operated by a Key Sequence in the parent form.
    /// </summary>
    void OnDetailedBuildInfo(System.IntPtr parentHandle);


    /// <summary>
    /// Returns the version string of this product
    /// </summary>
    string GetVersionString();

    /// <summary>
    /// Get the copyright string for the about dialog
    /// </summary>
    /// <returns>A string identify copyright</returns>
    string GetCopyrightString();

    /// <summary>
    /// Get the Beta mode of Snagit
    /// </summary>
    /// <returns>True if Beta, False if not</returns>
    bool IsBetaMode();

    /// <summary>
    /// Get the Organization that owns this copy of Snagit.  Might be empty.
    /// </summary>
    /// <returns>A string identifying the owner</returns>
    string GetOrganizationString();

    /// <summary>
    /// Gets the license info details
    /// </summary>
    /// <returns>Dataset with product name, other information</returns>
    SnagitLicenseInfo GetLicenseInfo();

    /// <summary>
    /// Mirrors ILicensingWrapperController.UsePassiveLicensing so the dialog can show licensing
    /// state.
    /// </summary>
    bool UsePassiveLicensing();

    /// <summary>
    /// Get the Server Id
    /// </summary>
    /// <returns>A string identifying the output server</returns>
    string GetServerString();

  }
}
