/*
 * Drives a survey dialog: ShowWindow resets the exit mode, reads the one-click setting from the
 * registry, clears stored answers and opens SurveyWindow on the UI dispatcher. The Save, Skip and
 * SignInToSave commands record an exit mode, then persist every answer on a worker thread through
 * SaveResponses, which wraps each question in a SurveyAnswer for the persistence service. A
 * non-skipped save also writes the one-click choice to the registry and notifies the capture
 * process. When the window closes, OnWindowClosing reads the exit mode and the forced-close flag
 * to decide whether trial users get a confirmation prompt, and IsBusy disables the commands while
 * work runs.
 */
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Survey.Model;
using SnagitCommonDotNet.Survey.Utils;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WpfAnimatedGif;

namespace SnagitCommonDotNet.Survey
{
    public class SurveyWindowVm : ViewModelBase, ISurveyWindowVm
    {
        /// <summary>
        /// Starts true, so the closing prompt applies unless a caller turns trial mode off.
        /// </summary>
        private bool _trialMode = true;
        private bool _oneClickEnabled;
        /// <summary>
        /// Set only by the window's ClosingForced event; once true, closing goes through without
        /// the trial prompt.
        /// </summary>
        private bool _isClosing;
        private bool _isBusy;
        private bool _isSignedIn;
        private bool _canSaveRegKeyTypeToCloud;
        private Model.Survey[] _surveyQuestions;
        private ExitMode _surveyExitMode;
        private ICommand _restartAnimationCommand;
        private ICommand _enableOneClickCommand;

        private readonly ISurveyPersistence surveyPersistence;
        private readonly IObsaDexIdentityWrapperController obsaDexIdentityWrapper;
        private readonly IRegistryConfig registryConfig;
        private readonly IIPCNotifyController ipcNotifyController;
        private readonly IMessageBoxFactory messageBoxFactory;

        /// <summary>
        /// Holds the GIF controller from the most recent RestartAnimation call.
        /// </summary>
        private ImageAnimationController _autoCaptureImageController;

        public enum ExitMode
        {
            Save,
            SignInToSave,
            Skip,
            Cancel,
        }

        public SurveyWindowVm(ISurveyPersistence surveyPersistence, IObsaDexIdentityWrapperController identityWrapper, IRegistryConfig registryConfig, IIPCNotifyController ipcNotifyController, IMessageBoxFactory messageBoxFactory)
        {
            this.surveyPersistence = surveyPersistence;
            this.obsaDexIdentityWrapper = identityWrapper;
            this.registryConfig = registryConfig;
            this.ipcNotifyController = ipcNotifyController;
            this.messageBoxFactory = messageBoxFactory;

            // Save and SignInToSave need every question answered; Skip and Cancel only need the
            // view model not to be busy.
            SaveCommand = new RelayCommand<Window>(Save, OnCanSave);
            SkipCommand = new RelayCommand<Window>(Skip, OnIsNotClosing);
            CancelCommand = new RelayCommand<Window>(Cancel, OnIsNotClosing);
            SignInToSaveCommand = new RelayCommand(SignInToSave, OnCanSignInToSave);
        }

        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }

        public bool UseOneClick
        {
            get => _oneClickEnabled;
            set => SetProperty(ref _oneClickEnabled, value);
        }

        public bool TrialMode
        {
            get => _trialMode;
            set => SetProperty(ref _trialMode, value);
        }

        public bool IsSignedIn
        {
            get => _isSignedIn;
            set => SetProperty(ref _isSignedIn, value);
        }

        public bool CanSaveRegKeyTypeToCloud
        {
            get => _canSaveRegKeyTypeToCloud;
            set => SetProperty(ref _canSaveRegKeyTypeToCloud, value);
        }

        /// <summary>
        /// A UITheme value of 0 selects the light images; any other value selects dark.
        /// </summary>
        private bool IsLightTheme => registryConfig.GetValue(IntItem.UITheme) == 0;

        private string ColorThemeString => IsLightTheme ? "Light" : "Dark";

        /// <summary>
        /// Each read builds a new BitmapImage; with theme 0 the URI ends in
        /// SurveyWindowBgLight.png.
        /// </summary>
        public ImageSource WindowPngImageSource => new BitmapImage(new Uri("pack://application:,,,/SnagitCommonDotNet;component/Resources/SurveyWindowBg" + ColorThemeString + ".png"));

        public ImageSource WindowAndWidgetPngImageSource => new BitmapImage(new Uri("pack://application:,,,/SnagitCommonDotNet;component/Resources/SurveyWindowBgAndWidget" + ColorThemeString + ".png"));

        public ImageSource WindowAndWidgetGifImageSource => new BitmapImage(new Uri("pack://application:,,,/SnagitCommonDotNet;component/Resources/SurveyWindowBgAndWidget" + ColorThemeString + ".gif"));

        public Model.Survey[] SurveyQuestions
        {
            get => _surveyQuestions;
            set
            {
                // The property name handed to SetProperty is CanSave, not SurveyQuestions.
                SetProperty(ref _surveyQuestions, value, nameof(CanSave));
            }
        }

        /// <summary>
        /// A null array or an empty one counts as savable; with selections {0, 2, -1}, All returns
        /// false and Save stays disabled.
        /// </summary>
        private bool CanSave => SurveyQuestions?.All(question => question.Selected != -1) ?? true;

        public void ShowWindow(IntPtr parent)
        {
            // Resetting to Cancel means a close from the title bar is treated as a cancel until a
            // command sets another mode.
            _surveyExitMode = ExitMode.Cancel;
            // Writes the field directly, so SetProperty is not involved for this initial value.
            _oneClickEnabled = registryConfig.GetValue(BoolItem.OneClickEnabled);

            // Clears stored answers before each showing.
            surveyPersistence.Clear();

            // Invoke runs the delegate on the UI thread and waits for it to return before
            // ShowWindow does.
            Application.Current.Dispatcher.Invoke(() =>
            {
                var window = new SurveyWindow(this);
                window.Closing += OnWindowClosing;
                window.ClosingForced += (sender, args) => _isClosing = true;
                window.ShowDialog(parent);
            });
        }

        private void OnWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Example: in trial mode with every question answered and exit mode Save, no prompt is
            // shown and the handler detaches; with exit mode Skip the prompt appears.
            var surveyIncomplete = !CanSave;
            var cancelingOrSkipping = _surveyExitMode == ExitMode.Cancel || _surveyExitMode == ExitMode.Skip;
            var requestClose = _isClosing;

            if (TrialMode && (surveyIncomplete || cancelingOrSkipping) && !requestClose)
            {
                // Answering Yes keeps the dialog open. Any other answer lets it close and records
                // that the trial questionnaire was refused. The factory answers Accept for the
                // complete-setup button (it never answers Yes).
                var result = (messageBoxFactory as IMessageBoxFactoryInterop).ShowMessageBox(MessageBoxType.TrialSetupCancelled, false);
                // Setting e.Cancel keeps the window open, and the handler stays attached so the
                // next close prompts again.
                if (result.MessageBoxResponse == MessageBoxResponse.Accept)
                {
                    e.Cancel = true;
                }
                else
                {
                    obsaDexIdentityWrapper.RefuseTrialSurveyCompletion();
                }
            }
            else
            {
                if (sender is Window window)
                {
                    // The handler is removed only when the close proceeds without a prompt.
                    window.Closing -= OnWindowClosing;
                }
            }
        }

        /// <summary>
        /// Any exception thrown by the sign-in call is swallowed, so it cannot escape into the
        /// fire-and-forget SignInToSave.
        /// </summary>
        private void TrySignIn()
        {
            try
            {
                obsaDexIdentityWrapper.SignInAsync();
            }
            catch
            {
            }
        }

        /// <summary>
        /// A null question array saves nothing and null entries are skipped; each answer carries
        /// the skip flag and TrialMode, and the save-state results are discarded.
        /// </summary>
        public void SaveResponses(bool isSkipped = false)
        {
            if (SurveyQuestions == null)
            {
                return;
            }

            var validQuestions = SurveyQuestions.Where(x => x != null);
            foreach (var question in validQuestions)
            {
                SaveSuveryQuestion(question, isSkipped);
            }

            if (!isSkipped)
            {
                // Registry and IPC settings change only on a real save, never on a skip.
                ApplyLocalSettings();
            }
        }

        private AnswerSaveState SaveSuveryQuestion(Model.Survey question, bool isSkipped)
        {
            // Every answer starts in the Undefined save state; the persistence service returns the
            // resulting state.
            var sa = new SurveyAnswer(question, isSkipped, TrialMode, AnswerSaveState.Undefined);
            return surveyPersistence.SaveAnswer(sa);
        }

        private void ApplyLocalSettings()
        {
            registryConfig.SetValue(BoolItem.OneClickEnabled, UseOneClick);

            // Sends 1 or 0 to the capture process so it picks up the new one-click setting, with
            // retry allowed.
            ipcNotifyController.SendIPCNotify(IPCNotifyProcess.processSnagItCapture,
                                              IPCNotifyWhich.ipcSetEnableOneClick,
                                              UseOneClick ? 1 : 0,
                                              binaryResponse: false,
                                              binaryWipe: false,
                                              canRetry: true);
        }

        /// <summary>
        /// IsBusy disables every command while saving, and the finally block clears it even if
        /// saving throws.
        /// </summary>
        private async void Save(Window window)
        {
            IsBusy = true;
            try
            {
                // The mode is set before Close so OnWindowClosing sees Save rather than the
                // default Cancel.
                _surveyExitMode = ExitMode.Save;

                // Saving runs on a worker thread, and the await resumes on the UI context so Close
                // runs on the window's thread.
                await Task.Run(() => SaveResponses());

                window?.Close();
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Saves answers and then starts sign-in one after the other, without setting IsBusy or
        /// closing the window.
        /// </summary>
        private async void SignInToSave()
        {
            _surveyExitMode = ExitMode.SignInToSave;

            await Task.Run(() => SignInToSaveInternal());

            await Task.Run(() => TrySignIn());
        }

        private async void Skip(Window window)
        {
            IsBusy = true;
            try
            {
                _surveyExitMode = ExitMode.Skip;

                // Skip still counts as canceling-or-skipping, so in trial mode the close prompts
                // after the skipped answers are stored.
                await Task.Run(() => SkipInternal());

                window?.Close();
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Closes without storing any answers.
        /// </summary>
        private void Cancel(Window window)
        {
            _surveyExitMode = ExitMode.Cancel;
            window?.Close();
        }

        private void RestartAnimation(Image image)
        {
            // Rewinds the image's GIF animation to its first frame.
            _autoCaptureImageController = ImageBehavior.GetAnimationController(image);
            _autoCaptureImageController.GotoFrame(0);
        }

        private void EnableOneClick(bool isEnabled)
        {
            UseOneClick = isEnabled;
        }

        /// <summary>
        /// Both commands are created on first read and reused afterwards.
        /// </summary>
        public ICommand RestartAnimationCommand => _restartAnimationCommand ?? (_restartAnimationCommand = new RelayCommand<Image>(RestartAnimation));

        public ICommand EnableOneClickCommand => _enableOneClickCommand ?? (_enableOneClickCommand = new RelayCommand<bool>(EnableOneClick));

        public ICommand SaveCommand { get; }

        public ICommand SignInToSaveCommand { get; }

        public ICommand SkipCommand { get; }

        public ICommand CancelCommand { get; }

        private bool OnCanSave(Window window) => !IsBusy && CanSave;

        private bool OnIsNotClosing(Window window) => !IsBusy;

        private bool OnCanSignInToSave() => !IsBusy && CanSave;

        private void SignInToSaveInternal()
        {
            SaveResponses(isSkipped: false);
        }

        private void SkipInternal()
        {
            SaveResponses(isSkipped: true);
        }
    }
}
