/*
 * Holds the sharing and output state that the WPF views bind to. This covers the chosen share
 * type, the video being output, progress and cancel flags, the active output icon and whether the
 * finish preset is shown. Every setter goes through SetProperty, which raises change notification
 * for the named property. Only the share type setter does more: it also makes WPF re-evaluate
 * command availability.
 */
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using SnagitCommonDotNet.Utilities;
using ObsaDex.CloudServices.Api;
using ObsaDex.CloudServices.Api.Models;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Outputs
{
    /// <summary>
    /// Callers set these properties to drive the UI, and bindings read them back, so the same
    /// instance must be shared by everyone who reports output progress.
    /// </summary>
    public class SharingStateViewModel : ViewModelBase, ISharingStateInterop
    {
        private DocumentShareType _currentDocumentShareType;
        public DocumentShareType CurrentDocumentShareType
        {
            get => _currentDocumentShareType;
            set
            {
                // SetProperty's return value is used to force the command requery only when it
                // reports a change, not on every assignment.
                if (SetProperty(ref _currentDocumentShareType, value, nameof(CurrentDocumentShareType)))
                {
                    // This raises CommandManager.RequerySuggested so bound commands re-run
                    // CanExecute; without it, buttons that depend on the share type could stay
                    // stale until the next user input.
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }
        private string _videoDocumentBeingOutput;
        public string VideoDocumentBeingOutput
        {
            get => _videoDocumentBeingOutput;
            set => SetProperty(ref _videoDocumentBeingOutput, value, nameof(VideoDocumentBeingOutput));
        }

        private bool _finishPresetVisible;
        public bool FinishPresetVisible
        {
            get => _finishPresetVisible;
            set => SetProperty(ref _finishPresetVisible, value, nameof(FinishPresetVisible));
        }

        private BitmapSource _activeOutputIcon;
        public BitmapSource ActiveOutputIcon
        {
            get => _activeOutputIcon;
            set => SetProperty(ref _activeOutputIcon, value, nameof(ActiveOutputIcon));
        }

        /// <summary>
        /// Set this alongside OutputProgress; when true, the view can show progress without a
        /// specific value.
        /// </summary>
        private bool _progressIsIndeterminate;
        public bool ProgressIsIndeterminate
        {
            get => _progressIsIndeterminate;
            set => SetProperty(ref _progressIsIndeterminate, value, nameof(ProgressIsIndeterminate));
        }

        private bool _outputInProgress;
        public bool OutputInProgress
        {
            get => _outputInProgress;
            set => SetProperty(ref _outputInProgress, value, nameof(OutputInProgress));
        }

        private double _outputProgress;
        public double OutputProgress
        {
            get => _outputProgress;
            set => SetProperty(ref _outputProgress, value, nameof(OutputProgress));
        }

        /// <summary>
        /// Kept separate from OutputInProgress, because an output can be running but still be
        /// impossible to cancel.
        /// </summary>
        private bool _canCancelOutput;
        public bool CanCancelOutput
        {
            get => _canCancelOutput;
            set => SetProperty(ref _canCancelOutput, value, nameof(CanCancelOutput));
        }
    }
}
