/*
 * Hosts the offline deactivation dialog. The constructor wires a save command, which writes with
 * File.WriteAllText and shows a message box if the write fails. It also builds a view model that
 * gets the certificate provider and a confirmation prompt, then binds it as DataContext.
 * ShowDialog shows the content in a modal window owned by a native handle. It reports success by
 * whether a request code was generated, not by the window's result.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using SnagitCommonDotNet.OfflineActivation.ReusableDialog.CustomControls;
using SnagitCommonDotNet.OfflineActivation.ViewModels;
using SnagitCommonDotNet.OfflineActivation.Wrappers;
using SnagitCommonDotNet.Utilities.MessageBoxes;

namespace SnagitCommonDotNet.OfflineActivation.UI
{
    public partial class OfflineDeactivationDialogContent : ReusableDialogContent
    {
        private readonly OfflineDeactivationViewModel viewModel;
        private readonly IMessageBoxFactory messageBoxFactory;

        public OfflineDeactivationDialogContent(Func<string> deactivationCertificateProvider, IMessageBoxFactory messageBoxFactory)
        {
            InitializeComponent();
            this.messageBoxFactory = messageBoxFactory;
            var saveAsCommand = new SaveAsCommand(new SaveFileDialogWrapper(), System.IO.File.WriteAllText, OnSaveErrorShowDialog);
            // The view model calls OnDeactivateShowDialog before the provider, so the provider
            // runs only after the user accepts.
            viewModel = new OfflineDeactivationViewModel(saveAsCommand, deactivationCertificateProvider, OnDeactivateShowDialog);
            DataContext = viewModel;
        }

        private void OnSaveErrorShowDialog()
        {
            messageBoxFactory.ShowMessageBox(MessageBoxType.LicenseSaveAsError, false);
        }

        private bool OnDeactivateShowDialog()
        {
            // Only an explicit Deactivate (the factory answers Accept) allows the request code to be generated.
            var dialogResult = messageBoxFactory.ShowMessageBox(MessageBoxType.LicenseDeactivationConfirmation, false).MessageBoxResponse == MessageBoxResponse.Accept;
            return dialogResult;
        }

        public bool ShowDialog(IntPtr owner)
        {
            var dialog = new ReusableDialog.Dialogs.ReusableDialog(this)
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
            };
            new WindowInteropHelper(dialog).Owner = owner;
            // The window's own result is discarded here.
            dialog.ShowDialog();

            // True whenever a non-empty request code exists, regardless of how the window was
            // closed.
            return viewModel.HasGeneratedCertificate;
        }
    }
}
