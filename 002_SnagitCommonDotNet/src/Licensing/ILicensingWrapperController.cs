using ObsaDex.CloudServices.Api;

namespace SnagitCommonDotNet.Licensing
{
    /// <summary>
    /// Licensing operations shared by about box, trial manager and licensing services.
    /// </summary>
    public interface ILicensingWrapperController
    {
        /// <summary>
        /// return a license back to the pool when a new not activated
        /// license has been using in a trial.
        /// </summary>
        void ReturnLicense();

        /// <summary>
        /// Retrieve the licensing info
        /// Used by licensing services and about box
        /// </summary>
        SnagitLicenseInfo GetLicenseInfo();

        /// <summary>
        /// Retrieve the licensing trial info
        /// Used by the trial manager
        /// </summary>
        SnagitTrialInfo GetTrialInfo();

        /// <summary>
        /// Force a refresh / update of the licensing data
        /// </summary>
        void RefreshLicenseData();

        /// <summary>
        /// Determines if the licensing for Snagit is passive or active
        /// </summary>
        bool UsePassiveLicensing();

        /// <summary>
        /// Creates a url for the Buy Api and then
        /// navigates to the url that was created
        /// </summary>
        void Buy();

        /// <returns>If a new trial was started</returns>
        bool ExtendTrial();

        /// <summary>
        /// Lets callers throttle reminders to at most one per 24 hours.
        /// </summary>
        bool HasReminderShownInPast24hrs();
    }
}
