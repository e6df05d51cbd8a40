/*
 * Finds newer output plugin packages in a downloaded manifest and installs them.
 * CheckForOutputUpdatesAsync downloads the manifest XML and hands it to
 * ProcessOutputManifestXmlFile, which sets version and update state on matching outputs and
 * records each matched entry's package URL by plugin id. UpdateOutputAsync reads that URL map, so
 * an output can only be updated after a check has listed it; otherwise it shows an error and sets
 * the state back to Available. A started install finishes through the installer's
 * InstallationComplete event, not through the returned task.
 */
namespace SnagitCommonDotNet.Outputs.Updater
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Xml;
    using SnagitCommonDotNet.Registry;
    using SnagitCommonDotNet.Utilities;
    using SnagitCommonDotNet.Utilities.MessageBoxes;
    using SnagitCommonDotNet.Outputs.Utilities;

    /// <summary>
    /// Methods for updating plugins.
    /// </summary>
    internal sealed class OutputUpdater : IOutputUpdater
    {
        private readonly IOutputInstaller _outputInstaller;
        private readonly IRegistryConfig _registry;
        private readonly IAppUtilsController _appUtils;
        private readonly IOutputDownloader _outputDownloader;
        private readonly IMessageBoxFactory _messageBoxFactory;
        private readonly IObsaDexOutputUtils _outputUtils;
        /// <summary>
        /// Written only by ProcessOutputManifestXmlFile; a later check overwrites an existing id's
        /// URL, and entries are never removed.
        /// </summary>
        private readonly Dictionary<string, string> _idToUpdateUrlDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Constructor for OutputUpdater.
        /// </summary>
        /// <param name="outputInstaller">The output installer.</param>
        /// <param name="registry">The registry.</param>
        /// <param name="appUtils">The app utils.</param>
        /// <param name="downloader">The downloader.</param>
        /// <param name="messageBoxFactory">the message box factory.</param>
        /// <param name="outputUtils">The output utils.</param>
        public OutputUpdater(
            IOutputInstaller outputInstaller,
            IRegistryConfig registry,
            IAppUtilsController appUtils,
            IOutputDownloader downloader,
            IMessageBoxFactory messageBoxFactory,
            IObsaDexOutputUtils outputUtils)
        {
            this._outputInstaller = outputInstaller;
            this._registry = registry;
            this._appUtils = appUtils;
            this._outputDownloader = downloader;
            this._messageBoxFactory = messageBoxFactory;
            this._outputUtils = outputUtils;
        }

        /// <summary>
        /// Checks for available updates for plugins specified by pluginIds.
        /// </summary>
        /// <param name="outputs">The outputs interface.</param>
        /// <returns>Task that returns nothing.</returns>
        public async Task CheckForOutputUpdatesAsync(IEnumerable<IOutputUpdateInfo> outputs)
        {
            var outputManifestXml = await this._outputDownloader.DownloadOutputManifestXmlAsync();
            // The list is built once because the lookup below scans it again for every manifest
            // entry.
            this.ProcessOutputManifestXmlFile(outputManifestXml, outputs.ToList());
        }

        /// <summary>
        /// Tries to download and install a new plugin package.
        /// </summary>
        /// <param name="output">The output.</param>
        /// <returns>Task that returns nothing.</returns>
        public async Task UpdateOutputAsync(IOutputUpdateInfo output)
        {
            // When updates are not allowed, it returns with no message box and no state change.
            if (!this.CanUpdateOutputs())
            {
                return;
            }

            // Ids that no earlier check recorded skip straight to the error message below.
            if (this._idToUpdateUrlDictionary.ContainsKey(output.PluginId))
            {
                try
                {
                    output.CurrentUpdateState = UpdateState.InProgress;
                    var url = this._idToUpdateUrlDictionary[output.PluginId];
                    // A null or empty path, or any exception thrown by the download or install,
                    // also ends at the error message and the Available state.
                    string localPackagePath = await this._outputDownloader.DownloadOutputPackageAsync(url);

                    if (!string.IsNullOrEmpty(localPackagePath))
                    {
                        // The handler removes itself so later completions no longer change this
                        // output, then deletes the downloaded package.
                        void OnOnInstallationComplete(object s, EventArgs a)
                        {
                            output.CurrentUpdateState = UpdateState.PendingRestart;
                            this._outputInstaller.InstallationComplete -= OnOnInstallationComplete;

                            if (File.Exists(localPackagePath))
                            {
                                File.Delete(localPackagePath);
                            }
                        }

                        // It is subscribed before InstallOutput so that a completion raised during
                        // that call is still handled.
                        this._outputInstaller.InstallationComplete += OnOnInstallationComplete;
                        this._outputInstaller.InstallOutput(localPackagePath, false);
                        // Returning here skips the error path; the state stays InProgress until
                        // the completion handler sets PendingRestart.
                        return;
                    }
                }
                catch
                {
                }
            }

            ((IMessageBoxFactoryInterop)this._messageBoxFactory).ShowMessageBox(MessageBoxType.PluginUpdateError, false);

            // Revert back to available state
            output.CurrentUpdateState = UpdateState.Available;
        }

        /// <summary>
        /// Checks if we are able to update output plugins.
        /// </summary>
        /// <returns>True if able to update plugins, else false</returns>
        public bool CanUpdateOutputs()
        {
            var canUpdateOutputs = this._registry.GetValue(BoolItem.AllowOutputManager);

            bool isBeta = this._appUtils.IsBetaActive();
            // Both conditions must hold: with AllowOutputManager true but beta active, the result
            // is false.
            return canUpdateOutputs && !isBeta;
        }

        private void ProcessOutputManifestXmlFile(string outputManifestXml, IReadOnlyCollection<IOutputUpdateInfo> outputs)
        {
            OutputManifestParser parser;
            try
            {
                // Malformed XML throws XmlException from LoadXml; the check then ends quietly and
                // no output's state or URL changes.
                parser = new OutputManifestParser(outputManifestXml);
            }
            catch (XmlException)
            {
                return;
            }

            foreach (OutputManifestEntry outputManifestEntry in parser.GetManifestEntries())
            {
                // Entries whose architecture version cannot be used are skipped, so their outputs
                // keep their previous state and get no URL.
                if (!this._outputUtils.SnagitCanUseThisArchitectureVersion(outputManifestEntry.ArchitectureVersion, out _))
                {
                    continue;
                }

                // The null-conditional lets null items in outputs be passed over. If two usable
                // entries share an id, the later one's version and URL win.
                var outputInfo = outputs.FirstOrDefault(x => x?.PluginId == outputManifestEntry.Id);

                if (outputInfo != null)
                {
                    outputInfo.LatestAvailableVersion = outputManifestEntry.Version;
                    outputInfo.CurrentUpdateState = outputInfo.CurrentVersion < outputInfo.LatestAvailableVersion
                                                        ? UpdateState.Available
                                                        : UpdateState.None;
                    this._idToUpdateUrlDictionary[outputManifestEntry.Id] = outputManifestEntry.PackageUrl;
                }
            }
        }
    }
}
