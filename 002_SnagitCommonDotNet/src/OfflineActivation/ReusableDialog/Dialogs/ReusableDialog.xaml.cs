using SnagitCommonDotNet.OfflineActivation.ReusableDialog.CustomControls;
using SnagitCommonDotNet.OfflineActivation.ReusableDialog.DataTypes;
using SnagitCommonDotNet.OfflineActivation.ReusableDialog.ViewModel;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using WPFCommonControls.AttachedBehaviors;

namespace SnagitCommonDotNet.OfflineActivation.ReusableDialog.Dialogs
{
    /// <summary>
    /// Interaction logic for ReusableDialog.xaml
    /// </summary>
    public partial class ReusableDialog : Window
    {
        public ReusableDialog(ReusableDialogContent content)
        {
            // The content and its view model must be attached after InitializeComponent, because
            // the named ContentPresenter only exists once the XAML has loaded.
            InitializeComponent();

            // This will set the meta data appropriately.
            ReusableDialogContent.Content = content;

            // reset the view model of dialog to the injected content's view model
            // ***THIS IS THE KEY VALUE WE NEED FOR BINDING***
            ViewModel = content.ViewModel;

            // Both deactivation and moving the window dismiss any open popups, so they are not
            // left floating away from their owner.
            KeyDown += OnKeyDown;
            Deactivated += OnFocusChange;
            LocationChanged += OnFocusChange;
            Closed += OnExitCleanup;
        }

        private void OnExitCleanup(object sender, EventArgs e)
        {
            AutomaticCleanupOfContent();
        }

        private void AutomaticCleanupOfContent()
        {
            // Break the binding / reference to the  object
            Content = null;
        }

        public static ReusableDialogButtonType ShowReusableDialog(ReusableDialogContent content)
        {
            var dialog = CreateDialog(content, Application.Current.MainWindow);
            var result = dialog.ShowDialog();
            // ShowDialog returns null only if no result was ever set, and that case is mapped to
            // None. Closing with Escape or the close button gives false, so it reports whatever
            // ButtonClicked already holds.
            return result.HasValue ? dialog.GetButtonClicked() : ReusableDialogButtonType.None;
        }

        public static bool ShowModal(ReusableDialogContent content, Window owner, bool showInTaskbar = false)
        {
            var modal = CreateDialog(content, owner, showInTaskbar);
            // A null result counts as false, so closing without choosing reads the same as
            // cancelling.
            return modal.ShowDialog() ?? false;
        }

        public static bool ShowModal(ReusableDialogContent content, bool showInTaskbar = false)
        {
            return ShowModal(content, Application.Current.MainWindow, showInTaskbar);
        }

        private static ReusableDialog CreateDialog(ReusableDialogContent content, Window owner, bool showInTaskbar = false)
        {
            return new ReusableDialog(content)
            {
                Owner = owner,
                ShowInTaskbar = showInTaskbar,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
        }

        /// <summary>
        /// Get/Set the view model for the re-usable dialog.
        /// </summary>
        public ReusableDialogViewModel ViewModel
        {
            get => DataContext as ReusableDialogViewModel;
            set => DataContext = value;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Let the view model decide if the window can be closed with the escape key
            if (ViewModel.EnableEscapeKey && e.Key == Key.Escape)
            {
                e.Handled = true;
                DialogResult = false; // Treat it like the close / cancel button.
                Close();
            }
        }

        private void OnFocusChange(object sender, EventArgs e)
        {
            // Close any popups currently open 
            PopupStaysOpenOnClickBehavior.ClosePopupsIfNecessary(false);
        }
        private ReusableDialogButtonType GetButtonClicked()
        {
            return ViewModel.ButtonClicked;
        }

        /// <summary>
        /// Switches the window to a fixed height: 35 is added for the window chrome and margin, and
        /// 60 more when the footer is shown. For example, a base of 200 gives 295 with the footer
        /// and 235 without it. Calling this turns off automatic sizing to content.
        /// </summary>
        public void SetHeightForContent(double baseHeight)
        {
            var vm = DataContext as ReusableDialogViewModel;

            //Add the margin for the window.
            var newHeight = baseHeight + 35;

            if (vm.ShouldShowFooter)
            {
                newHeight += 60;
            }

            SizeToContent = SizeToContent.Manual;
            Height = newHeight;
        }
    }
}
