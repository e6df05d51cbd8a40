/*
 * Declares dialogs for offline activation, taking a certificate request, and for offline
 * deactivation.
 */
using SnagitCommonDotNet.OfflineActivation.UI;

namespace SnagitCommonDotNet.OfflineActivation
{
  public interface IOfflineActivation
  {
    /// <summary>
    /// The activation dialog returns an OfflineActivationDialogResult, while the deactivation
    /// dialog returns only a bool.
    /// </summary>
    OfflineActivationDialogResult ShowOfflineActivationDialog(string activationCertificateRequest);

    bool ShowOfflineDeactivationDialog();
  }
}
