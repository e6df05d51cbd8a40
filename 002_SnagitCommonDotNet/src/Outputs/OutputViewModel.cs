/*
 * Wraps one output destination for display and binding, built either from a built-in output id or
 * from a plugin's ObsaDexOutput. The id-based constructor marks the output as built-in, turns a
 * native icon handle into a bitmap and picks an options view model by id. The plugin constructor
 * copies the plugin's name, ids, version, menu and options flags, and builds the share types from
 * its support flags. Most values are fixed at construction; only uninstall, version and update
 * state change later, and the three commands are assigned by outside code.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using SnagitCommonDotNet.Outputs.Updater;
using SnagitCommonDotNetRes;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Outputs
{
    public class OutputViewModel : ViewModelBase, IOutputUpdateInfo
    {
        /// <summary>
        /// Shared placeholder from the private constructor: both ids are the none-output constant
        /// and it covers image and video sharing, but it has no icon, description, options, plugin
        /// output or version.
        /// </summary>
        public static readonly OutputViewModel None = new OutputViewModel();
        private readonly ObsaDexOutput _output;

        /// <summary>
        /// Set to true only by the id-based constructor; plugin outputs and None keep false.
        /// </summary>
        private readonly bool _isBuiltIn;
        private readonly BitmapSource _icon;
        private readonly bool _hasMenu;
        private readonly bool _hasOptions;
        private readonly string _title;
        private readonly string _description;
        private readonly string _outputId;
        private readonly string _pluginId;
        private readonly DocumentShareType _shareTypes;
        /// <summary>
        /// Assigned only by the id-based constructor, so Options is null for plugin outputs and for
        /// None.
        /// </summary>
        private readonly OutputOptionsViewModel _options;

        /// <summary>
        /// The next three fields are the only mutable state besides the commands, changed through
        /// their properties via SetProperty.
        /// </summary>
        private bool _pendingUninstall;
        private readonly Version _currentVersion;
        private Version _latestAvailableVersion;
        private UpdateState _updateState;

        private ICommand _showOptionsCommand;
        private ICommand _uninstallOutputCommand;
        private ICommand _updateOutputCommand;

        private OutputViewModel()
        {
            _outputId = _pluginId = Constants.NONE_OUTPUT_ID;
            _title = Resources.OutputNoneTitle;
            _shareTypes = DocumentShareType.ImageAndVideoShareType;
        }

        /// <summary>
        /// Built-in output: the id doubles as plugin id, and CurrentVersion, HasMenu and HasOptions
        /// stay at their defaults.
        /// </summary>
        public OutputViewModel(string id, string title, string description, IntPtr iconHandle,
            DocumentShareType shareTypes)
        {
            _isBuiltIn = true;

            _outputId = _pluginId = id;
            _title = title;
            _description = description;
            _shareTypes = shareTypes;

            // A zero handle leaves the icon null, so IconBitmap is null for that output.
            if (iconHandle != IntPtr.Zero)
            {
                _icon = Imaging.CreateBitmapSourceFromHIcon(iconHandle, System.Windows.Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
            }

            // The id picks the options model; for example the clipboard id gets
            // ClipboardOptionsViewModel, and any id not listed gets the plain
            // OutputOptionsViewModel.
            switch (id)
            {
                case Constants.EMAIL_OUTPUT_ID:
                    _options = new EmailOptionsViewModel();
                    break;
                case Constants.CLIPBOARD_OUTPUT_ID:
                    _options = new ClipboardOptionsViewModel();
                    break;
                case Constants.PROGRAM_OUTPUT_ID:
                    _options = new ProgramOutputOptionsViewModel();
                    break;
                default:
                    _options = new OutputOptionsViewModel();
                    break;
            }
        }

        /// <summary>
        /// Plugin output: keeps the plugin object so Menu can query it later, and takes the icon as
        /// an already built bitmap.
        /// </summary>
        public OutputViewModel(ObsaDexOutput output, BitmapSource icon)
        {
            _output = output;
            _icon = icon;
            _description = output.Description;
            _outputId = output.Id;
            _pluginId = output.PluginId;
            _title = output.Name;
            _hasOptions = output.CanShowOptions;
            _currentVersion = output.Version;
            _hasMenu = output.HasMenu;

            // Share types start at the enum's default value and each supported kind is OR'd in, so
            // a plugin supporting videos and images ends with VideoShareType | ImageShareType.
            if (output.SupportsVideos)
            {
                _shareTypes |= DocumentShareType.VideoShareType;
            }

            if (output.SupportsAnimatedGifs)
            {
                _shareTypes |= DocumentShareType.AnimatedImageShareType;
            }

            if (output.SupportsImages)
            {
                _shareTypes |= DocumentShareType.ImageShareType;
            }
        }

        public bool IsBuiltIn => _isBuiltIn;

        public BitmapSource IconBitmap => _icon;

        public bool HasMenu => _hasMenu;

        public bool HasOptions => _hasOptions;

        public string Title => _title;

        public string Description => _description;

        public string OutputId => _outputId;

        public string PluginId => _pluginId;

        public DocumentShareType ShareTypes => _shareTypes;

        public OutputOptionsViewModel Options => _options;

        public bool IsPendingUninstall
        {
            get => _pendingUninstall;
            set => SetProperty(ref _pendingUninstall, value, nameof(IsPendingUninstall));
        }

        public Version CurrentVersion => _currentVersion;

        public Version LatestAvailableVersion
        {
            get => _latestAvailableVersion;
            set => SetProperty(ref _latestAvailableVersion, value, nameof(LatestAvailableVersion));
        }

        public UpdateState CurrentUpdateState
        {
            get => _updateState;
            set => SetProperty(ref _updateState, value, nameof(CurrentUpdateState));
        }

        /// <summary>
        /// Asks the plugin for its menu on each read; built-in outputs and None have no plugin, and
        /// a null menu or any exception from GetMenu yields an empty list instead.
        /// </summary>
        public IEnumerable<IOutputMenuItem> Menu
        {
            get
            {
                try
                {
                    return _output?.GetMenu() ?? new List<IOutputMenuItem>();
                }
                catch
                {
                    return new List<IOutputMenuItem>();
                }
            }
        }

        /// <summary>
        /// The three commands are plain settable properties assigned from outside; setting them
        /// does not go through SetProperty.
        /// </summary>
        public ICommand ShowOptionsCommand
        {
            get => _showOptionsCommand;
            set => _showOptionsCommand = value;
        }

        public ICommand UninstallOutputCommand
        {
            get => _uninstallOutputCommand;
            set => _uninstallOutputCommand = value;
        }

        public ICommand UpdateOutputCommand
        {
            get => _updateOutputCommand;
            set => _updateOutputCommand = value;
        }
    }
}
