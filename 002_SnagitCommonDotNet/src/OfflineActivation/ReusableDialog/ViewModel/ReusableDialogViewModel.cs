using SnagitCommonDotNet.OfflineActivation.ReusableDialog.DataTypes;
using System.Windows;
using System.Windows.Input;
using System.Windows.Shell;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.OfflineActivation.ReusableDialog.ViewModel
{
    /// <summary>
    /// A view model for a <see cref="Dialogs.ReusableDialog"/> that handles its content.
    /// </summary>
    public class ReusableDialogViewModel : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Nullable so that null can mean "no result yet"; the window's attached DialogCloser
        /// property mirrors this value onto Window.DialogResult.
        /// </summary>
        private bool? _dialogResult;
        
        private bool _checkBoxChecked;
        private string _headerText = "Default Header";
        private double _minimumWidth = 300;
        private double _minimumHeight = 100;
        private Thickness _margin = new Thickness(0,0,0,0);
        private double _minimumButtonWidth = 72;
        private bool _shouldShowFooter = true;
        private string _checkboxText;
        private bool _showCheckbox;
        private bool _showHelpButton;
        private bool _showPrimaryActionButton = true;
        private bool _showSecondaryActionButton = true;
        private bool _showThirdButton;
        private bool _showWindowMinimizeButton;
        private bool _showWindowCloseButton = true;
        private bool _enableEscapeKey = true;
        /// <summary>
        /// Primary and secondary captions start from the localized resource strings, so a dialog
        /// that sets nothing still shows them.
        /// </summary>
        private string _primaryButtonText = SnagitCommonDotNetRes.Resources.Ok;
        private string _secondaryButtonText = SnagitCommonDotNetRes.Resources.Cancel;
        private string _thirdButtonText = string.Empty;
        private ResizeMode _resizeable;
        /// <summary>
        /// Stays at its default value until one of the three action button handlers records which
        /// button closed the dialog.
        /// </summary>
        private ReusableDialogButtonType _buttonClicked;

        private ICommand _helpCommand;
        private ICommand _primaryButtonCommand;
        private ICommand _secondaryButtonCommand;
        private ICommand _thirdButtonCommand;
        private TaskbarItemProgressState _taskbarItemProgressState;
        private double _taskbarItemProgressValue;

        private double _blurRadiusAmount = 15;

        private double _footerHeight = 24;

        private double _fontSize = 12;
        #endregion  


        #region Constructors
        public ReusableDialogViewModel()
        {
        }
        #endregion

        #region Properties
        public bool? DialogResult
        {
            get => _dialogResult;
            // The property name is passed explicitly here, while most other setters in this class
            // leave it out.
            set => SetProperty(ref _dialogResult, value, nameof(DialogResult));
        }

        /// <summary>
        /// This is the state of the checkbox off to the left of the primary action button.
        /// </summary>
        public bool CheckBoxChecked
        {
            get => _checkBoxChecked;
            set => SetProperty(ref _checkBoxChecked, value, nameof(CheckBoxChecked));
        }

        /// <summary>
        /// The title text displayed at the top of the window.
        /// </summary>
        public string HeaderText
        {
            get => _headerText;
            set => SetProperty(ref _headerText, value);
        }
        /// <summary>
        /// Determines the size of the window. These default to an arbitrary size but by default will expand as necessary to fit the content.
        /// </summary>
        public double MinimumWidth
        {
            get => _minimumWidth;
            set => SetProperty(ref _minimumWidth, value);
        }
        public double MinimumHeight
        {
            get => _minimumHeight;
            set => SetProperty(ref _minimumHeight, value);
        }

        /// <summary>
        /// Determines the amount of space between the border of the control and the area surrounding the focused control.
        /// </summary>
        public Thickness Margin
        {
            get => _margin;
            set => SetProperty(ref _margin, value);
        }

        /// <summary>
        /// The 'minimum' width that the buttons in the footer will attempt to have. Each button will make their width as small as possible while still being a constant width.
        /// </summary>
        public double MinimumButtonWidth
        {
            get => _minimumButtonWidth;
            set => SetProperty(ref _minimumButtonWidth, value);
        }

        /// <summary>
        /// Whether or not to show the footer. If no buttons are visible, this will hide the footer regardless.
        /// </summary>
        public bool ShouldShowFooter
        {
            get => _shouldShowFooter;
            set => SetProperty(ref _shouldShowFooter, value);
        }

        /// <summary>
        /// The text to the right of the checkbox if it is visible.
        /// </summary>
        public string CheckboxText
        {
            get => _checkboxText;
            set => SetProperty(ref _checkboxText, value);
        }

        /// <summary>
        /// Determines if the checkbox in the footer is shown
        /// </summary>
        public bool ShowCheckbox
        {
            get => _showCheckbox;
            set => SetProperty(ref _showCheckbox, value);
        }

        /// <summary>
        /// Determines if the help button is shown.
        /// </summary>
        public bool ShowHelpButton
        {
            get => _showHelpButton;
            set => SetProperty(ref _showHelpButton, value);
        }

        /// <summary>
        /// Reflects if the first action button is shown.
        /// </summary>
        public bool ShowPrimaryActionButton
        {
            get => _showPrimaryActionButton;
            set => SetProperty(ref _showPrimaryActionButton, value);
        }

        /// <summary>
        /// Reflects if the second action button is shown.
        /// </summary>
        public bool ShowSecondaryActionButton
        {
            get => _showSecondaryActionButton;
            set => SetProperty(ref _showSecondaryActionButton, value);
        }

        /// <summary>
        /// Set to true if the third button should be shown.
        /// </summary>
        public bool ShowThirdActionButton
        {
            get => _showThirdButton;
            set => SetProperty(ref _showThirdButton, value);
        }

        /// <summary>
        /// Determines if the minimize button in the header footer is visible.
        /// </summary>
        public bool ShowWindowMinimizeButton
        {
            get => _showWindowMinimizeButton;
            set => SetProperty(ref _showWindowMinimizeButton, value);
        }

        /// <summary>
        /// Determines if the close button in the header footer is visible.
        /// </summary>
        public bool ShowWindowCloseButton
        {
            // Typically the close button and the escape key triggering the same close operation
            // Allow this to dictate the state of the close behavior.
            get => _showWindowCloseButton;
            // Changing the close button's visibility also changes EnableEscapeKey, so Escape and
            // the close button stay in step. Setting EnableEscapeKey afterwards can still make
            // them differ.
            set
            {
                if (_showWindowCloseButton == value)
                    return;

                _showWindowCloseButton = value;
                EnableEscapeKey = value;
                // Raised by hand because the field is assigned directly rather than through
                // SetProperty.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Read on each key press by the dialog's Escape handler. No change notification is raised,
        /// so a binding to this property would not see updates.
        /// </summary>
        public bool EnableEscapeKey
        {
            get => _enableEscapeKey;
            set
            {
                if (_enableEscapeKey == value)
                    return;

                _enableEscapeKey = value;
            }
        }

        public string PrimaryButtonText
        {
            get => _primaryButtonText;
            set => SetProperty(ref _primaryButtonText, value);
        }

        public string SecondaryButtonText
        {
            get => _secondaryButtonText;
            set => SetProperty(ref _secondaryButtonText, value);
        }

        public string ThirdButtonText
        {
            get => _thirdButtonText;
            set => SetProperty(ref _thirdButtonText, value);
        }

        /// <summary>
        /// Exposes the window's Resizeable property. <see cref="ResizeMode"/>.
        /// </summary>
        public ResizeMode Resizeable
        {
            get => _resizeable;
            set => SetProperty(ref _resizeable, value);
        }

        public double BlurRadiusAmount
        {
            get => _blurRadiusAmount;
            set        
            {
                // BlurRadiusThickness is derived from this value, so it is re-announced only when
                // the stored amount actually changes; for example, 15 gives a uniform Thickness of
                // 15 on every side.
                if (SetProperty(ref _blurRadiusAmount, value))
                    OnPropertyChanged(nameof(BlurRadiusThickness));
            }
        }

        public Thickness BlurRadiusThickness => new Thickness(BlurRadiusAmount);

        /// <summary>
        /// No change notification is raised; the dialog reads this once after ShowDialog returns.
        /// </summary>
        public ReusableDialogButtonType ButtonClicked
        {
            get => _buttonClicked;
            set => _buttonClicked = value;
        }

        #region Command Properties
        /// <summary>
        /// Commands are created lazily and cached, so the same instance is handed to every binding.
        /// </summary>
        public ICommand HelpCommand => _helpCommand ?? (_helpCommand = new RelayCommand(Help, () => true));

        /// <summary>
        /// Invokes <see cref="ShowHelp"/>.
        /// </summary>
        private void Help()
        {
            ShowHelp();
        }

        /// <summary>
        /// Hook method called whenever the help command is executed.
        /// </summary>
        protected virtual void ShowHelp()
        {
        }

        /// <summary>
        /// Override PrimaryButtonCanClick to disable the primary button; RelayCommand queries it
        /// before each execution.
        /// </summary>
        public ICommand PrimaryButtonCommand => _primaryButtonCommand ?? (_primaryButtonCommand = new RelayCommand(PrimaryButtonHandler, PrimaryButtonCanClick));

        protected virtual bool PrimaryButtonCanClick()
        {
            return true;
        }

        /// <summary>
        /// Setting DialogResult closes the window through the DialogCloser binding. ButtonClicked
        /// is assigned after that, so the window may already be closing when it is set.
        /// </summary>
        protected virtual void PrimaryButtonHandler()
        {
            DialogResult = true;
            ButtonClicked = ReusableDialogButtonType.PrimaryButton;
        }

        public ICommand SecondaryButtonCommand => _secondaryButtonCommand ?? (_secondaryButtonCommand = new RelayCommand(SecondaryButtonHandler, () => true));

        protected virtual void SecondaryButtonHandler()
        {
            DialogResult = false;
            ButtonClicked = ReusableDialogButtonType.SecondaryButton;
        }

        public ICommand ThirdButtonCommand => _thirdButtonCommand ?? (_thirdButtonCommand = new RelayCommand(ThirdButtonHandler, () => true));

        /// <summary>
        /// The third button reports false, the same as the secondary button, so callers that only
        /// read the bool result cannot tell the two apart; ButtonClicked is what distinguishes
        /// them.
        /// </summary>
        protected virtual void ThirdButtonHandler()
        {
            DialogResult = false;
            ButtonClicked = ReusableDialogButtonType.ThirdButton;
        }
        #endregion

        public TaskbarItemProgressState TaskbarState
        {
            get => _taskbarItemProgressState;
            set => SetProperty(ref _taskbarItemProgressState, value);
        }

        public double TaskbarProgress
        {
            get => _taskbarItemProgressValue;
            set => SetProperty(ref _taskbarItemProgressValue, value);
        }

        public double FooterHeight
        {
            get => _footerHeight;
            set => SetProperty(ref _footerHeight, value);
        }

        public double FontSize
        {
            get => _fontSize;
            set => SetProperty(ref _fontSize, value);
        }
        #endregion
    }

}
