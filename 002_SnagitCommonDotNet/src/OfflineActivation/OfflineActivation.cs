/*
 * Shows the offline activation and deactivation dialogs over the window supplied by the parent
 * window wrapper. Activation builds its dialog from the given certificate request inside
 * UtilityMethods.CallOnUIThread and copies the dialog's result out of that callback. Deactivation
 * gives its dialog a delegate that asks the registration manager for the request.
 */
using SnagitCommonDotNet.OfflineActivation.UI;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;

namespace SnagitCommonDotNet.OfflineActivation
{
	internal sealed class OfflineActivation: IOfflineActivation
	{
		private readonly IMessageBoxFactory m_MessageBoxFactory;
		private readonly IParentWindowWrapper m_ParentWindowWrapper;
		private readonly IRegistrationManager m_RegistrationManager;

		public OfflineActivation(MessageBoxFactory messageBoxFactory, IParentWindowWrapper parentWindowWrapper, IRegistrationManager registrationManager)
		{
			m_MessageBoxFactory = messageBoxFactory;
			m_ParentWindowWrapper = parentWindowWrapper;
			m_RegistrationManager = registrationManager;
		}

		/// <inheritdoc />
		public OfflineActivationDialogResult ShowOfflineActivationDialog(string activationCertificateRequest)
		{
			// Starts as a new default result, and the callback below replaces it with whatever the
			// dialog returns.
			OfflineActivationDialogResult result = new OfflineActivationDialogResult();
			UtilityMethods.CallOnUIThread(
				() =>
				{
					var dialogContent = new OfflineActivationDialogContent(activationCertificateRequest, m_MessageBoxFactory);
					result = dialogContent.ShowDialog(m_ParentWindowWrapper.Handle);

				},true);

			return result;
		}

		/// <inheritdoc />
		public bool ShowOfflineDeactivationDialog()
		{
			// The method is passed, not its result, so the registration manager is asked for the
			// request only when the dialog calls the delegate.
			var dialogContent = new OfflineDeactivationDialogContent(GetDeactivationCertificateRequest, m_MessageBoxFactory);
			return dialogContent.ShowDialog(m_ParentWindowWrapper.Handle);
		}

		private string GetDeactivationCertificateRequest()
		{
			return m_RegistrationManager.GetDeactivationCertificateRequest();
		}
	}
}
