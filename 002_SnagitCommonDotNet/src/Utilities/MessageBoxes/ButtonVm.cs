/*
 * Holds the bindable state of one message-box button: its caption, its default and cancel roles,
 * and the command run on click, with each setter raising change notification through SetProperty.
 */
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    public class ButtonVm : ViewModelBase
    {
        private string _text;
        private bool _isDefault;
        private bool _isCancel;
        private ICommand _clickedCommand;
        private object _clickedCommandParam;

        public string Text { get => _text; set { SetProperty(ref _text, value); } }

        public bool IsDefault { get => _isDefault; set { SetProperty(ref _isDefault, value); } }

        public bool IsCancel { get => _isCancel; set { SetProperty(ref _isCancel, value); } }

        /// <summary>
        /// CustomMessageBox sets this to a command that raises ButtonSelected and may close the
        /// dialog.
        /// </summary>
        public ICommand ClickedCommand { get => _clickedCommand; set { SetProperty(ref _clickedCommand, value); } }

        public object ClickedCommandParam { get => _clickedCommandParam; set { SetProperty(ref _clickedCommandParam, value); } }
    }
}
