/*
 * Two groups of strings: resource ids whose value repeats their own name, and bracketed tokens
 * whose value is the name inside angle brackets.
 */
namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>
    /// Ids of the licence texts looked up in the downloaded resources, and the values the licence
    /// messages insert into their text.
    /// </summary>
    public static class DynamicReceipt
    {
        /// <summary>
        /// Lookups use the value, not the constant's name, so renaming a constant changes nothing,
        /// but editing its text changes which resource is fetched.
        /// </summary>
        public const string LicenseMessageSoftLimitReached = "LicenseMessageSoftLimitReached";
        public const string LicenseHeaderSoftLimitReached = "LicenseHeaderSoftLimitReached";
        public const string LicenseMessageSoftLimitExceeded = "LicenseMessageSoftLimitExceeded";
        public const string LicenseHeaderSoftLimitExceeded = "LicenseHeaderSoftLimitExceeded";
        /// <summary>
        /// HardLimitReached and InvalidRetrievedKey have message ids but no header id of their own.
        /// </summary>
        public const string LicenseMessageHardLimitReached = "LicenseMessageHardLimitReached";
        public const string LicenseMessageHardLimitRetrieved = "LicenseMessageHardLimitRetrieved";
        public const string LicenseHeaderHardLimitRetrieved = "LicenseHeaderHardLimitRetrieved";
        public const string LicenseMessageVersionTooLow = "LicenseMessageVersionTooLow";
        public const string LicenseHeaderVersionTooLow = "LicenseHeaderVersionTooLow";
        public const string LicenseMessageInvalidKey = "LicenseMessageInvalidKey";
        public const string LicenseMessageInvalidRetrievedKey = "LicenseMessageInvalidRetrievedKey";
        public const string LicenseHeaderInvalidKey = "LicenseHeaderInvalidKey";
        public const string LicenseMessageHostUnreachable = "LicenseMessageHostUnreachable";
        public const string LicenseHeaderHostUnreachable = "LicenseHeaderHostUnreachable";
        /// <summary>
        /// The save-format warning pair is named Header and Body and lacks the License prefix.
        /// </summary>
        public const string WarningInvalidSaveFormatHeader = "WarningInvalidSaveFormatHeader";
        public const string WarningInvalidSaveFormatBody = "WarningInvalidSaveFormatBody";

        /// <summary>
        /// From here on the values are tokens, so SOLFilename is "&lt;SOLFilename&gt;"; the
        /// brackets are part of the value.
        /// </summary>
        public const string OfflineActivationFilename = "<OfflineActivationFilename>";
        public const string SOLFilename = "<SOLFilename>";
        public const string OfflineDeactivationFilename = "<OfflineDeactivationFilename>";
        public const string DeactivatedSOLFilename = "<DeactivatedSOLFilename>";
        public const string TryAgainInNoticeDays = "<TryAgainInNoticeDays>";
        public const string DenylistedCode = "<DenylistedCode>";
        public const string InvalidSystemClockYear = "<InvalidSystemClockYear>";
    }
}
