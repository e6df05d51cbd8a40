/*
 * View model for the offline deactivation dialog. Running its command asks for confirmation and,
 * if approved, pulls a request code from the injected provider into
 * DeactivationCertificateRequest. That setter also raises change notification for
 * HasGeneratedCertificate, which the dialog host reads after the window closes. The deactivation
 * URL comes from resources and is exposed with the save command for binding.
 */
using System;
using System.Windows.Input;
using SnagitCommonDotNet.OfflineActivation.ReusableDialog.ViewModel;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.OfflineActivation.ViewModels
{
    public class OfflineDeactivationViewModel : ReusableDialogViewModel
    {
        private Func<string> deactivationCertificateProvider;
        private Func<bool> confirmDeactivation;
        private string deactivationCertificateRequest;

        public string DeactivationCertificateRequest
        {
            get => deactivationCertificateRequest;
            set
            {
                SetProperty(ref deactivationCertificateRequest, value);
                // HasGeneratedCertificate is derived from the request and has no setter of its
                // own, so without this notification any bindings to it would not refresh.
                OnPropertyChanged(nameof(HasGeneratedCertificate));
            }
        }
        private readonly string deactivationUrl;
        public string DeactivationUrl => deactivationUrl;

        /// <summary>
        /// A null or empty value from the provider counts as not generated.
        /// </summary>
        public bool HasGeneratedCertificate => !string.IsNullOrEmpty(DeactivationCertificateRequest);
        private readonly ICommand generateDeactivationCertificateCommand;
        public ICommand GenerateDeactivationCertificateCommand => generateDeactivationCertificateCommand;

        private readonly ICommand saveAsCommand;
        public ICommand SaveAsCommand => saveAsCommand;

        public OfflineDeactivationViewModel(ICommand saveAsCommand, Func<string> deactivationCertificateProvider, Func<bool> confirmDeactivation)
        {
            // All three dependencies are required and are checked in this order, so a null
            // argument throws before the URL or buttons are set.
            this.saveAsCommand = saveAsCommand ?? throw new ArgumentNullException(nameof(saveAsCommand));
            this.deactivationCertificateProvider = deactivationCertificateProvider ?? throw new ArgumentNullException(nameof(deactivationCertificateProvider));
            this.confirmDeactivation = confirmDeactivation ?? throw new ArgumentNullException(nameof(confirmDeactivation));
            deactivationUrl = Resources.IDS_Licensing_OfflineDeactivation_Url;

            ShowCheckbox = false;
            // The secondary button, third button and checkbox are hidden.
            ShowSecondaryActionButton = false;
            ShowThirdActionButton = false; 
            
            // Created with only an execute action; each run prompts again, and an accepted run may
            // replace an earlier request code.
            generateDeactivationCertificateCommand = new RelayCommand(GenerateDeactivationCertificate);
        }

        private void GenerateDeactivationCertificate()
        {
            // The provider is called only after a Deactivate answer; declining leaves any earlier request
            // code unchanged.
            if(confirmDeactivation())
            {
                DeactivationCertificateRequest = deactivationCertificateProvider();
            }
        }
    }
}
