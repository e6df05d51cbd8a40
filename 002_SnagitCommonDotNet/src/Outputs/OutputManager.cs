/*
 * Keeps one shared list of output view models and fills it from two sources: built-in outputs
 * passed in one at a time, and output modules that arrive through the feature provider's
 * ModulesAdded event after installed-output folders are resolved. All changes to the list go
 * through the UI thread, and each batch ends with a NotifyOutputsUpdated call. Lookups by id,
 * share-type checks, image extensions and titles are answered from the list or from the provider's
 * modules. Email and clipboard option values are copied between the matching options view models
 * and the registry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using WPFCommonViewModel.Command;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Outputs.Updater;
using SnagitCommonDotNet.Outputs.Utilities;

namespace SnagitCommonDotNet.Outputs
{
    public class OutputManager : IOutputManager, IOutputManagerInterop
    {
        #region Members

        /// <summary>
        /// The one list of outputs that every lookup below reads; the constructor creates it and no
        /// method replaces it.
        /// </summary>
        private readonly OutputsViewModel viewModel;
        private readonly IOutputController _controller;
        private readonly IFeatureResolver _resolver;
        private readonly ISnagitPaths _snagitPaths;
        private readonly IThreadSafeFeatureProvider _featureProvider;
        private readonly IOutputInstaller _outputInstaller;
        private readonly IOutputUpdater _outputUpdater;
        private readonly IRegistryConfig _registry;
        private readonly IDirectory _directory;
        private readonly IObsaDexOutputUtils _tscOutputUtils;
        
        #endregion

        #region Constructor
        /// <summary>
        /// The install directory is created before its write access is checked, so a missing folder
        /// does not make CanEditOutputs false. CanEditOutputs is worked out once here and does not
        /// change when permissions change later.
        /// </summary>
        public OutputManager(IOutputController controller, IFeatureResolver resolver, ISnagitPaths snagitPaths,
            IThreadSafeFeatureProvider featureProvider, IOutputInstaller outputInstaller, IOutputUpdater outputUpdater,
            IRegistryConfig registry, IDirectory directory, IObsaDexOutputUtils tscOutputUtils)
        {
            _controller = controller;
            _resolver = resolver;
            _snagitPaths = snagitPaths;
            _featureProvider = featureProvider;
            _outputInstaller = outputInstaller;
            _outputUpdater = outputUpdater;
            _registry = registry;
            _directory = directory;
            _tscOutputUtils = tscOutputUtils;
            var outputDir = _snagitPaths.OutputInstallDirectory;
            directory.CreateDirectoryIfItDoesntExist(outputDir);

            viewModel = new OutputsViewModel
            {
                CanEditOutputs = directory.CanWriteToDirectory(outputDir) && _outputUpdater.CanUpdateOutputs(),
                CheckForOutputUpdates = new RelayCommand(() => _outputUpdater.CheckForOutputUpdatesAsync(ViewModel.Outputs), () => ViewModel.CanEditOutputs)
            };
            // Subscribes only after viewModel exists, because the handler adds to
            // ViewModel.Outputs.
            _featureProvider.ModulesAdded += OnNewModulesViaInterop;
        }
        #endregion

        #region Methods
        public void LoadBuiltInOutput(string id, string title, string description, IntPtr iconHandle, DocumentShareType shareTypes)
        {
            UtilityMethods.CallOnUIThread(() =>
            {
                // An entry is added only if no non-null item already has this OutputId, using a
                // case-sensitive compare.
                if (ViewModel.Outputs.All(y => y == null || (y != null && y.OutputId != id)))
                {
                    var outputVm = new OutputViewModel(id, title, description, iconHandle, shareTypes);
                    ViewModel.Outputs.Add(outputVm);
                    ViewModel.NotifyOutputsUpdated();
                }
                // The icon handle is destroyed whether or not an entry was added, so the caller
                // must not use it after this call.
                NativeMethods.DestroyIcon(iconHandle);
            });
        }

        /// <summary>
        /// A fire-and-forget wrapper with no Task, so its callers cannot wait for loading to
        /// finish.
        /// </summary>
        public async void LoadInstalledOutputs()
        {
            await LoadInstalledOutputsAsync();
        }

        public async Task LoadInstalledOutputsAsync()
        {
            try
            {
                var outputDir = _snagitPaths.OutputInstallDirectory;
                // Skips the subfolder named exactly "Builtin" (case-sensitive); every other
                // subfolder is passed to the resolver.
                var directories = _directory.GetDirectories(outputDir).Where(dir => Path.GetFileName(dir) != "Builtin").ToList();
                await _resolver.ResolveFeaturesInDirectoriesAsync(directories);
            }
            catch (UnauthorizedAccessException) { }
            catch (DirectoryNotFoundException) { }
            // Runs even when the install folder is missing or cannot be read, because those two
            // exceptions are swallowed above.
            UtilityMethods.CallOnUIThread(()=>
            {
                // The sort key is the plugin id's position in DefaultOutputOrder, and ids not in
                // that list get its Count, so they go after every listed one. For example,
                // clipboard gets 0, file gets 1, and an unknown plugin gets Count.
                ViewModel.Outputs.Sort(item =>
                {
                    var index = DefaultOutputOrder.IndexOf(item.PluginId);
                    if (index == -1)
                    {
                        return DefaultOutputOrder.Count;
                    }

                    return index;
                });
                ViewModel.NotifyOutputsUpdated();
            });
        }

        private void OnNewModulesViaInterop(object sender, ModulesAddedEventArgs e)
        {
            // A lazy query, so the modules are filtered inside the UI-thread callback; modules
            // that are not ObsaDexOutput are ignored.
            var outputs = e.Modules.OfType<ObsaDexOutput>();
            UtilityMethods.CallOnUIThread(() =>
            {
                foreach (var output in outputs)
                {
                    // Skips modules whose PluginId is already in the list (ordinal compare), so
                    // the same module added twice gives only one entry.
                    if (ViewModel.Outputs.All(y => y.PluginId != output.PluginId))
                    {
                        // If building one entry fails, the error is swallowed so the remaining
                        // modules are still added.
                        try
                        {
                            var outputVm = new OutputViewModel(output, _tscOutputUtils.GetIconForOutput(output));
                            // Options can be shown only while HasOptions is true.
                            outputVm.ShowOptionsCommand = new RelayCommand(() => OpenOutputOptions(output),
                                () => outputVm.HasOptions);
                            // Sets IsPendingUninstall to the value UninstallOutput returns for
                            // this plugin id.
                            outputVm.UninstallOutputCommand = new RelayCommand(() =>{outputVm.IsPendingUninstall = _outputInstaller.UninstallOutput(outputVm.PluginId, true);});
                            outputVm.UpdateOutputCommand = new RelayCommand(() => _outputUpdater.UpdateOutputAsync(outputVm));
                            ViewModel.Outputs.Add(outputVm);
                        }
                        catch
                        {
                        }
                    }
                }

                // Called once per event, after the loop, even when nothing was added.
                ViewModel.NotifyOutputsUpdated();
            }, true);
        }

        private void OpenOutputOptions(ObsaDexOutput output)
        {
            // User trying to email screencast from Snagit
            if (output.PluginId == "com.snagit.output.email" && !_controller.PrepareScreencast())
            {
                // For the email plugin, PrepareScreencast must succeed before its options open; if
                // it fails, nothing is shown.
                return;
            }

            //if a plugin trying to show options crashes we don't want to crash Snagit
            try
            {
                output.ShowOptions();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The None sentinel id always counts as supported. Any other id needs an exact,
        /// case-sensitive OutputId match whose ShareTypes include docType. For example, ShareTypes
        /// Image|Video with docType Image gives true.
        /// </summary>
        public bool IdSupportsDocType(string outputId, DocumentShareType docType)
        {
            return outputId == OutputViewModel.None.OutputId ||
                   ViewModel.Outputs.Any(output => output.OutputId == outputId && output.ShareTypes.HasFlag(docType));
        }


        /// <summary>
        /// Returns the shared None instance for the sentinel id, otherwise the first
        /// case-insensitive OutputId match, or null.
        /// </summary>
        public OutputViewModel GetOutputVmById(string outputId) 
        {
            if (outputId == OutputViewModel.None.OutputId)
            {
                return OutputViewModel.None;
            }

            return ViewModel.Outputs.FirstOrDefault(x =>
                string.Equals(x.OutputId, outputId, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Copies registry values into the email and clipboard options view models. An output that
        /// is missing, or whose Options has another type, is skipped.
        /// </summary>
        public void RefreshRegistryOutputOptions()
        {
            if (GetOutputVmById("com.snagit.output.email")?.Options is EmailOptionsViewModel emailOutput)
            {
                emailOutput.PasteAsHTML = _registry.GetValue(BoolItem.EmailOutputOptionsUseHtml);
                emailOutput.EmbedImagesInEmail = _registry.GetValue(BoolItem.EmailOutputOptionEmbedImages);
            }

            if (GetOutputVmById("com.snagit.output.clipboard")?.Options is ClipboardOptionsViewModel clipboardOutput)
            {
                clipboardOutput.PreventClipboardTransparency = _registry.GetValue(BoolItem.ClipboardOutputOptionPreventTransparency);
            }
        }

        /// <summary>
        /// The reverse of RefreshRegistryOutputOptions: it writes the same three values from the
        /// options view models back to the registry.
        /// </summary>
        public void CommitRegistryOutputOptions()
        {
            if (GetOutputVmById("com.snagit.output.email")?.Options is EmailOptionsViewModel emailOutput)
            {
                _registry.SetValue(BoolItem.EmailOutputOptionsUseHtml, emailOutput.PasteAsHTML);
                _registry.SetValue(BoolItem.EmailOutputOptionEmbedImages, emailOutput.EmbedImagesInEmail);
            }

            if (GetOutputVmById("com.snagit.output.clipboard")?.Options is ClipboardOptionsViewModel clipboardOutput)
            {
                _registry.SetValue(BoolItem.ClipboardOutputOptionPreventTransparency, clipboardOutput.PreventClipboardTransparency);
            }
        }

        /// <summary>
        /// Maps a plugin id (case-insensitive) to the module's Id. If no module matches, it returns
        /// the input unchanged.
        /// </summary>
        public string ConvertIdToOutputId(string id)
        {
            var output = _featureProvider.GetModules<ObsaDexOutput>().FirstOrDefault(x =>
                string.Equals(x.PluginId, id, StringComparison.OrdinalIgnoreCase));
            return output == null ? id : output.Id;
        }

        public List<string> GetSupportedImageExtensions(string pluginId)
        {
            var output = _featureProvider.GetModules<ObsaDexOutput>().FirstOrDefault(x =>
                string.Equals(x.PluginId, pluginId, StringComparison.OrdinalIgnoreCase));
            // Returns an empty list when no module matches, when the module has no formats, or
            // when it does not support images.
            if (output?.SupportedFileFormats == null || !output.SupportsImages)
            {
                return new List<string>();
            }

            // Flattens the extensions of every image-type format; duplicates are kept.
            return output.SupportedFileFormats.Where(x => x.IsOfType(FileFormatType.Image))
                .SelectMany(x => x.GetExtensions()).ToList();
        }

        public OutputsViewModel ViewModel
        {
            get => viewModel;
        }

        /// <summary>
        /// Checks only outputs already in the list, not every module the provider knows.
        /// </summary>
        public bool IsValidPluginId(string pluginId)
        {
            return ViewModel.Outputs.Any(x => string.Equals(x.PluginId, pluginId, StringComparison.OrdinalIgnoreCase));
        }

        public bool CanEditOutputs()
        {
            return ViewModel.CanEditOutputs;
        }

        /// <summary>
        /// Looks first in the list by output id (case-insensitive). If nothing is found, it falls
        /// back to the provider's modules by exact PluginId and returns null if both miss.
        /// </summary>
        public string GetOutputTitleById(string pluginId)
        {
            var output = GetOutputVmById(pluginId);
            if (output == null)
            {
                var outputObj = _featureProvider.GetModules<ObsaDexOutput>().FirstOrDefault(x => x.PluginId == pluginId);
                return outputObj?.Name;
            }
            else
            {
                return output.Title;
            }
        }

        public string GetOutputIconLocationById(string outputId)
        {
            // Passes the id to the output utilities, which resolve the icon location.
            return _tscOutputUtils.GetIconLocationForOutput(outputId);
        }

        public bool OutputSupportsShareType(string pluginId, DocumentShareType shareType)
        {
            // Matches by PluginId, case-insensitive, and returns false when no output matches.
            var output = ViewModel.Outputs.FirstOrDefault(x => string.Equals(x.PluginId, pluginId, StringComparison.OrdinalIgnoreCase));
            return output != null && output.ShareTypes.HasFlag(shareType);
        }

        #endregion
        /// <summary>
        /// Used only as the sort key in LoadInstalledOutputsAsync; IndexOf returns the first
        /// position of an id.
        /// </summary>
        private static readonly List<string> DefaultOutputOrder = new List<string>
        {
            "com.snagit.output.clipboard", "com.snagit.output.file", "com.snagit.output.printer", "com.snagit.output.email",
            "com.snagit.output.slack", "com.snagit.output.viddyoze", "com.snagit.output.bigpicture", "com.snagit.output.canvas",
            "com.snagit.output.youtube", "com.snagit.output.viddyoze"
        };
    }
}
