/*
 * Immutable record of how the offline activation dialog ended: the window's result and the license
 * certificate text read from its view model.
 */
using System.Diagnostics.CodeAnalysis;

namespace SnagitCommonDotNet.OfflineActivation.UI
{
    [ExcludeFromCodeCoverage]
    public class OfflineActivationDialogResult
    {
        private readonly bool dialogResult;
        private readonly string licenseCertificateFromWeb;

        public bool DialogResult => dialogResult;

        public string LicenseCertificateFromWeb => licenseCertificateFromWeb;

        /// <summary>
        /// Leaves DialogResult false and LicenseCertificateFromWeb null.
        /// </summary>
        public OfflineActivationDialogResult()
        {
        }

        public OfflineActivationDialogResult(bool dialogResult, string licenseCertificateFromWeb)
        {
            this.dialogResult = dialogResult;
            this.licenseCertificateFromWeb = licenseCertificateFromWeb;
        }
    }
}
