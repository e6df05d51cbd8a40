using System.Collections.ObjectModel;
using System.Windows.Input;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>
    /// Bound state for CustomMessageBox. Right and left buttons are kept in separate collections so
    /// each side can be laid out on its own.
    /// </summary>
    public class CustomMessageBoxVm : ViewModelBase
    {
        private string _title;
        private string _boldMessage;
        private string _message;
        private System.Windows.Media.ImageSource _bannerImage;
        private CustomMessageBoxIconType _iconType;
        private bool _enableDontShowAgainCheck;
        private bool _dontShowAgainChecked;
        /// <summary>
        /// Defaults to the localized "don't ask again" text, so callers only set it to override.
        /// </summary>
        private string _dontShowAgainCheckText = Resources.DontAskAgain;
        /// <summary>
        /// Both button collections are readonly and created once, so bindings to them stay valid.
        /// Callers add to them rather than replacing them.
        /// </summary>
        private readonly ObservableCollection<ButtonVm> _buttons = new ObservableCollection<ButtonVm>();
        private readonly ObservableCollection<ButtonVm>  _leftButtons = new ObservableCollection<ButtonVm>();
        private ICommand _navigateToUrlCommand;

        public string Title { get => _title; set { SetProperty(ref _title, value); } }

        public string BoldMessage { get => _boldMessage; set { SetProperty(ref _boldMessage, value); } }

        public string Message { get => _message; set { SetProperty(ref _message, value); } }

        public System.Windows.Media.ImageSource BannerImage { get => _bannerImage; set { SetProperty(ref _bannerImage, value); } }

        /// <summary>
        /// A collection of buttons used in the message box.
        /// </summary>
        public ObservableCollection<ButtonVm> Buttons => _buttons;

        /// <summary>
        /// A collection of buttons used in the message box placed on the left side of the window.
        /// </summary>
        public ObservableCollection<ButtonVm> LeftButtons => _leftButtons;

        /// <summary>
        /// Flag to turn on the icon in the message box to indicate type of message being shown.
        /// </summary>
        public CustomMessageBoxIconType IconType { get => _iconType; set { SetProperty(ref _iconType, value); } }

        /// <summary>
        /// Flag to show check box for "dont show again" functionality.
        /// </summary>
        public bool EnableDontShowAgainCheck { get => _enableDontShowAgainCheck; set { SetProperty(ref _enableDontShowAgainCheck, value); } }

        /// <summary>
        /// Flag to indicate if the 'Dont Show Again' check box is checked.
        /// </summary>
        public bool DontShowAgainChecked { get => _dontShowAgainChecked; set { SetProperty(ref _dontShowAgainChecked, value); } }

        /// <summary>
        /// Text for the 'Dont Show Again' check box.
        /// </summary>
        public string DontShowAgainCheckText { get => _dontShowAgainCheckText; set { SetProperty(ref _dontShowAgainCheckText, value); } }

        /// <summary>
        /// Command used to navigate to a url.
        /// </summary>
        public ICommand NavigateToUrlCommand { get => _navigateToUrlCommand; set { SetProperty(ref _navigateToUrlCommand, value); } }

    }
}
