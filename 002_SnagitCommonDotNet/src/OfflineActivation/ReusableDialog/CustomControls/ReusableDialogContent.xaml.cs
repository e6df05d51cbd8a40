using SnagitCommonDotNet.OfflineActivation.ReusableDialog.ViewModel;
using System.Windows.Controls;

namespace SnagitCommonDotNet.OfflineActivation.ReusableDialog.CustomControls
{
    //Use case: In cases that you want most of the SAME custom UI everywhere across the apps
    //If not, you should use the standard wpf window system with your own <blah>.xaml and <blah>.xaml.cs window classes.

    /// <summary>
    /// Base content control hosted by a re-usable dialog.
    /// </summary>
    public class ReusableDialogContent : UserControl
    {
        /// <summary>
        /// Returns the viewmodel currently managing all logic and responsiveness to actions.
        /// If you wish to inherit a ViewModel for specialized behavior within a re-usable dialog,
        /// all of the hard work is already done. Simply inherit from <see cref="ReusableDialogViewModel"/>
        /// and you are done.
        /// </summary>
        public ReusableDialogViewModel ViewModel
        {
            // The dialog takes this same object as its own DataContext, so the window and its
            // content bind to one shared view model.
            get => DataContext as ReusableDialogViewModel;
            set => DataContext = value;
        }

        /// <summary>
        /// The checkbox is read as "don't show again", so a checked box returns false.
        /// </summary>
        public bool ShowTipAgain()
        {
            return !ViewModel.CheckBoxChecked;
        }
    }
}
