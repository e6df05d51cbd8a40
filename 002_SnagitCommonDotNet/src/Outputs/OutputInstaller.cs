namespace SnagitCommonDotNet.Outputs;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using SnagitCommonDotNet.Properties;
using System.Linq;
using System.Threading;
using System.IO.Compression;
using System.Reflection;
using Newtonsoft.Json;
using SnagitCommonDotNet.Outputs.Dialogs;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Outputs.Utilities;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.Utilities.Wrappers;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using ObsaDex.Logging;
using Unity.Interception.Utilities;

/// <summary>
///     This class is responsible for installing and loading outputs into Snagit.
/// </summary>
internal class OutputInstaller : IOutputInstaller, IOutputInstallerInterop
{
	/// <summary>
	/// The extention of the plugin package.
	/// </summary>
	public const string PackageExtension = ".tscplugin";
    /// <summary>
    /// The directory the plugins are stored to and install later
    /// </summary>
    public const string PendingInstallDirectoryName = "PendingInstall";

	/// <summary>
	///     The full path to the directory to which the install manager
	///     will move outputs that are installed.
	/// </summary>
	private readonly string pendingInstallDirectory;

	/// <summary>
	///     The IOutputController.
	/// </summary>
	private readonly IOutputController outputController;

	/// <summary>
	///     The feature resolver.
	/// </summary>
	private readonly IFeatureResolver resolver;

	/// <summary>
	///     Handles the loading of outputs into Snagit.
	/// </summary>
	private readonly IThreadSafeFeatureProvider featureProvider;

	/// <summary>
	///     The parent window wrapper.
	/// </summary>
	private readonly IParentWindowWrapper parentWindowWrapper;

	/// <summary>
	///     A class for manipulating directories.
	/// </summary>
	private readonly IDirectory directory;

	/// <summary>
	///     A class for getting paths to key Snagit directories.
	/// </summary>
	private readonly ISnagitPaths snagitPaths;

	/// <summary>
	///     A factory class that can show a message box for us.
	/// </summary>
	private readonly IMessageBoxFactory messageBoxFactory;

	/// <summary>
	///     Provides access to the registry.
	/// </summary>
	private readonly IRegistryConfig registryConfig;

	/// <summary>
	///     Handles calls from top level snagit to built-in outputs.
	/// </summary>
	private readonly IObsaDexOutputUtils outputUtils;

	/// <summary>
	/// Worker that drains _outputInstallQueue. It is replaced by a new thread only when it is null
	/// or no longer alive.
	/// </summary>
	private Thread _installThread;
	/// <summary>
	/// Guards _outputInstallQueue and the ShowUI flags of its entries. It is held only to enqueue,
	/// dequeue and reset flags, never during an install.
	/// </summary>
	private readonly object lockObj = new object();
	private readonly Queue<NextInstallInfo> _outputInstallQueue = new Queue<NextInstallInfo>();

	/// <summary>
	/// Creates a new instance of <see cref="OutputInstaller"/>.
	/// </summary>
	/// <param name="controller">
	///     The main Output Controller.
	/// </param>
	/// <param name="resolver">
	///     The feature resolver that hooks everything up.
	/// </param>
	/// <param name="featureProvider">
	///     Handles the loading of outputs into Snagit.
	/// </param>
	/// <param name="parentWindowWrapper">
	///     The parent window wrapper.
	/// </param>
	/// <param name="directory">
	///     A class for manipulating directories.
	/// </param>
	/// <param name="snagitPaths">
	///     A class for getting paths to key Snagit directories.
	/// </param>
	/// <param name="messageBoxFactory">
	///     A factory class that can show a message box for us.
	/// </param>
	/// <param name="registryConfig">
	///     Provides access to the registry.
	/// </param>
	/// <param name="outputUtils">
	/// Handles calls from top level snagit to built-in outputs.
	/// </param>
	public OutputInstaller(IOutputController controller, IFeatureResolver resolver,
		IThreadSafeFeatureProvider featureProvider, IParentWindowWrapper parentWindowWrapper, IDirectory directory,
		ISnagitPaths snagitPaths, IMessageBoxFactory messageBoxFactory, IRegistryConfig registryConfig, IObsaDexOutputUtils outputUtils)
	{
		outputController = controller;
		this.resolver = resolver;
		this.featureProvider = featureProvider;
		this.parentWindowWrapper = parentWindowWrapper;
		this.directory = directory;
		this.snagitPaths = snagitPaths;
		this.messageBoxFactory = messageBoxFactory;
		this.registryConfig = registryConfig;
		this.outputUtils = outputUtils;

		// A package that cannot replace an existing plugin directory is staged here by plugin id,
		// e.g. OutputInstallDirectory\PendingInstall\<pluginId>, until the next start.
		pendingInstallDirectory = Path.Combine(this.snagitPaths.OutputInstallDirectory, PendingInstallDirectoryName);
	}

	/// <inheritdoc />
	public event EventHandler InstallationComplete;

	/// <summary>
	///     Installs the specified output.
	/// </summary>
	public void InstallOutput(string packageFilePath, bool showUI)
	{
		// Only the exact ".tscplugin" extension is installed, compared case-sensitively. Any other
		// file only shows the OldPlugin message, and only when showUI is true.
		if (Path.GetExtension(packageFilePath) == PackageExtension)
		{
			// Installs started here pass alwaysInstall false, so a plugin that is already
			// installed is staged rather than overwritten.
			InstallPlugin(packageFilePath, false, showUI);
		}
		else if (showUI)
		{
			messageBoxFactory.ShowMessageBox(MessageBoxType.OldPlugin, false);
		}
	}

	/// <summary>
	///     Kicks off a install thread and queues up the given paths to be installed.
	/// </summary>
	private void InstallPlugin(string aPath, bool alwaysInstall, bool showUI)
	{
		lock (lockObj)
		{
			_outputInstallQueue.Enqueue(new NextInstallInfo(aPath, alwaysInstall, showUI));
		}

		// The entry is queued before this check, so a worker that is still alive picks it up.
		if (_installThread == null || !_installThread.IsAlive)
		{
			_installThread = new Thread(StartQueueProcessing);
			_installThread.Start();
		}
	}

	/// <summary>
	///     Processes the install queue.
	/// </summary>
	private void StartQueueProcessing()
	{
		while (true)
		{
			NextInstallInfo nextInstallInfo;

			lock (lockObj)
			{
				// The empty check and the dequeue share one lock, so the worker stops as soon as
				// nothing is queued.
				if (!_outputInstallQueue.Any())
				{
					break;
				}

				nextInstallInfo = _outputInstallQueue.Dequeue();
			}

			if (nextInstallInfo != null)
			{
				ProcessOutputInstall(nextInstallInfo.FilePath, nextInstallInfo.AlwaysInstall, nextInstallInfo.ShowUI);
				// Raised after every dequeued entry, including packages that were rejected or
				// failed to extract.
				InstallationComplete?.Invoke(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	///     Verifies that all the plugin dlls are signed by ObsaDex.
	/// </summary>
	/// <param name="dllPaths">All plugin dll file paths.</param>
	/// <returns>True if all the plugin dlls are signed.</returns>
	private bool AllPluginDllsVerified(IEnumerable<string> dllPaths)
	{
		return dllPaths.All(VerifyPlugin);
	}

	/// <summary>
	///     Shows a dialog asking the person if they'd like to install an output without a ObsaDex signature.
	/// </summary>
	private bool PluginSignatureWarningAccepted(string filePath)
	{
		var msgBoxText = Path.GetFileName(filePath);
		ShowMessageResult result = null;

		UtilityMethods.CallOnUIThread(() =>
		{
			result = messageBoxFactory.ShowContextualMessageBox(ContextualMessageBoxType.PluginNotSigned, msgBoxText);
		}, true);

		// CallOnUIThread is passed true and result is read right after, so this relies on the call
		// waiting for the dialog.
		return result.MessageBoxResponse == MessageBoxResponse.Accept;
	}

	private void ProcessOutputInstall(string filePath, bool alwaysInstall, bool showUI)
	{
		// A relative path is resolved against the current directory before extraction.
		if (!Path.IsPathRooted(filePath))
		{
			filePath = Path.GetFullPath(filePath);
		}

		// A package that cannot be opened or extracted is dropped without any message.
		if (!ExtractPackageToTempDir(filePath, out var tempExtractedPath))
		{
			return;
		}

		string extractedPluginId;
		string installPath;

		try
		{
			var pluginMetadataReader = new PluginMetadataReader(tempExtractedPath);

			// A false result means unsigned dlls were not accepted, and the install stops here.
			if (!ReadAndVerifyPluginPackage(filePath, showUI, pluginMetadataReader, out extractedPluginId))
			{
				return;
			}
		}

		catch (InvalidPluginException)
		{
			directory.DeleteIfExists(tempExtractedPath);

			if (showUI)
			{
				messageBoxFactory.ShowMessageBox(MessageBoxType.InvalidPlugin, false);
			}

			return;
		}
		catch (IncompatiblePluginException ex)
		{
			directory.DeleteIfExists(tempExtractedPath);

			if (showUI)
			{
				var messageBoxType = ex.PluginIsNewer ? MessageBoxType.IncompatiblePluginPluginIsNewer : MessageBoxType.IncompatiblePluginSnagitIsNewer;
				messageBoxFactory.ShowMessageBox(messageBoxType, false);
			}

			return;
		}

		//The package is verified at this point.
		installPath = Path.Combine(snagitPaths.OutputInstallDirectory, extractedPluginId);

		// An existing directory for this plugin id decides between overwriting now and staging for
		// the next start.
		if (directory.Exists(installPath))
		{
			if (alwaysInstall)
			{
				// With alwaysInstall, as for default outputs, the existing copy is deleted and
				// replaced in place.
				directory.DeleteIfExists(installPath);
				MoveCoreModuleToInstallDirectory(tempExtractedPath, extractedPluginId, installPath, showUI);
			}
			else
			{
				//We didn't install it but we did verify it
				HandleExistingPluginDirectory(tempExtractedPath, extractedPluginId, installPath, showUI);
			}
		}
		else
		{
			MoveCoreModuleToInstallDirectory(tempExtractedPath, extractedPluginId, installPath, showUI);
		}
	}

	/// <summary>
	///     Reads the metadata for a plugin and verifies that it's signed.
	/// </summary>
	/// <param name="zipFilePath">The package of the plugin</param>
	/// <param name="showUI">If showUI options with be displayed</param>
	/// <param name="pluginMetadataReader">Reader for plugin metadata file.</param>
	/// <param name="extractedPluginId">out param of the plugin id</param>
	/// <returns>True if the plugin is valid and signed. False otherwise.</returns>
	private bool ReadAndVerifyPluginPackage(
		string zipFilePath, bool showUI, IPluginMetadataReader pluginMetadataReader, out string extractedPluginId)
	{
		pluginMetadataReader.VerifyPluginPackage();
		var allPluginDllsSigned = AllPluginDllsVerified(pluginMetadataReader.GetAllPluginDllPaths());
		extractedPluginId = pluginMetadataReader.GetPluginId();

		// GetPluginId has already run, so the out value is set on both paths. Unsigned dlls pass
		// only when UI is allowed and the person accepts the warning. Without UI they are always
		// rejected.
		if (!allPluginDllsSigned && (!showUI || !PluginSignatureWarningAccepted(zipFilePath)))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	///     Handles an existing plugin's directory.
	/// </summary>
	/// <param name="tempExtractedPath">The path that all the files are extracted to</param>
	/// <param name="extractedPluginId">The id of the plugin extracted</param>
	/// <param name="installDir">The install path of the plugin</param>
	/// <param name="showUI">If showUI options will be showed</param>
	private void HandleExistingPluginDirectory(string tempExtractedPath, string extractedPluginId, string installDir, bool showUI)
	{
		// The three steps below must all succeed in order: create PendingInstall, clear an earlier
		// staging of the same id, then move the extraction in.
		var pendingInstallAppDir = Path.Combine(pendingInstallDirectory, extractedPluginId);

		//Attempt to make the directory
		if (directory.CreateDirectoryIfItDoesntExist(pendingInstallDirectory)
			&& directory.DeleteIfExists(pendingInstallAppDir)
			&& directory.Move(tempExtractedPath, pendingInstallAppDir))
		{
			//mark the directory so that the Snagit Installer can move it into place during upgrade
			File.Create(Path.Combine(pendingInstallAppDir, OutputInstallConstants.RequiresInstallMarkerFileName)).Close();
			// The running copy is marked for uninstall. On the next start
			// ProcessUnInstallDirectories deletes it before ProcessPendingInstallDirectories moves
			// the staged copy into its place.
			MarkPluginModulesForUninstall(installDir);

			if (showUI)
			{
				ShowPluginRequiresUpdateMessage(extractedPluginId);
			}
		}
		else if (showUI)
		{
			ShowInstallPermissionsError();
		}
	}

	private void ShowPluginRequiresUpdateMessage(string extractedPluginId)
	{
		UtilityMethods.CallOnUIThread(() =>
		{
			// Finds the loaded module with this id. The result is null when none is loaded.
			var outputToBeInstalled = featureProvider.GetModules<ObsaDexOutput>().FirstOrDefault(x => x?.PluginId == extractedPluginId);
			var outputIcon = outputUtils.GetIconForOutput(outputToBeInstalled);

			var result = new OutputInstalledDialog(outputToBeInstalled, outputIcon, true).ShowDialog(parentWindowWrapper.Handle);

			// A true result is the choice to restart now.
			if (result == true)
			{
				lock (lockObj)
				{
					//If the restart dialog is still open, turn off the UI of the queued outputs so they don't open a second dialog
					_outputInstallQueue.ForEach(x => x.SetShowIU(false));
				}

				// Drains the rest of the queue on this thread with UI turned off, so those
				// packages are staged before the restart.
				StartQueueProcessing(); //Start next output in queue
				outputController.TryToRestartSnagit();
			}
		}, true);
	}

	/// <summary>
	///     Moves the core module to the install directory
	/// </summary>
	private void MoveCoreModuleToInstallDirectory(string tempExtractedPath, string extractedPluginId,
		string installDir, bool showUI)
	{
		if (directory.Move(tempExtractedPath, installDir))
		{
			if (showUI)
			{
				// Subscribed before resolving, so the ModulesAdded raised by this load shows the
				// installed dialog. The handler unsubscribes itself.
				featureProvider.ModulesAdded += FeatureResolverOnModulesAdded;
			}

			//Load the plugin into snagit
			resolver.ResolveFeaturesInDirectoryAsync(installDir);

			//Used for messaging the plugin to potentially update any outputs of its own.
			outputController.NotifyOutputInstalled(extractedPluginId);
		}
		else if (showUI)
		{
			ShowInstallPermissionsError();
		}
	}

	/// <summary>
	///     This function loads an output into Snagit. It doesn't need to signed nor downloaded.
	///     Only needed when a plugin is installed and loaded into snagit before restart
	/// </summary>
	public void LoadInstalledOutput(string pluginId)
	{
		var dir = Path.Combine(snagitPaths.OutputInstallDirectory, pluginId);
		resolver.ResolveFeaturesInDirectoryAsync(dir);
	}

	public void DoPendingOutputOperations()
	{
		try
		{
			// Uninstalls run first, so a directory marked for removal is gone before its staged
			// replacement moves in. An IO or access error silently abandons the rest.
			ProcessUnInstallDirectories();
			ProcessPendingInstallDirectories();
		}
		catch (IOException)
		{
		}
		catch (UnauthorizedAccessException)
		{
		}
	}

	public void InstallDefaultOutputs()
	{
		// Default outputs are attempted once. The flag is set below even when some or all packages
		// failed, so failures are not retried.
		if (registryConfig.GetValue(BoolItem.DefaultOutputsInstalled))
		{
			return;
		}

		try
		{
			var packageFilePaths = directory.GetFiles(snagitPaths.DefaultOutputsDirectory, "*" + PackageExtension, SearchOption.TopDirectoryOnly);

			foreach (string filePath in packageFilePaths)
			{
				try
				{
					// alwaysInstall true overwrites any existing copy, and showUI false suppresses
					// every dialog and prompt.
					ProcessOutputInstall(filePath, true, false);
				}
				catch
				{
				}
			}
		}
		catch
		{
		}

		registryConfig.SetValue(BoolItem.DefaultOutputsInstalled, true);
	}

	public void UninstallOutputs()
	{
		// Removes every installed output. The root is removed only when no other directory remains
		// under it.
		directory.DeleteIfExists(snagitPaths.OutputInstallDirectory);
		var outputInstallRootDirectory = snagitPaths.OutputInstallRootDirectory;

		//We can delete the Outputs folder if it no longer has any directories, this will also delete the outputs registry if empty.
		if (directory.GetDirectories(outputInstallRootDirectory).Any() == false)
		{
			directory.DeleteIfExists(outputInstallRootDirectory);
		}
	}

	/// <summary>
	///     Uninstalls the specified output.
	/// </summary>
	/// <param name="pluginId">The plug-in identifier.</param>
	/// <param name="showUI"> If to show the uninstall dialog</param>
	/// <returns>If we finished uninstalling the output</returns>
	public bool UninstallOutput(string pluginId, bool showUI)
	{
		var uninstallPluginId = pluginId;
		// A loaded module means its files may be in use, so its removal waits for a marker and the
		// next start.
		var output = featureProvider.GetModules<ObsaDexOutput>()?.FirstOrDefault(x => x.PluginId == uninstallPluginId);
		var outputDirPath = Path.Combine(snagitPaths.OutputInstallDirectory, uninstallPluginId);

		if (output != null)
		{
			if (showUI)
			{
				var uninstallOutputDialog = new UninstallOutputDialog(output.Name);
				uninstallOutputDialog.ShowDialog();

				if (uninstallOutputDialog.Result == UninstallOutputDialogResult.UninstallAndRestart)
				{
					MarkPluginModulesForUninstall(outputDirPath);
					outputController.TryToRestartSnagit();
					return true;
				}

				if (uninstallOutputDialog.Result == UninstallOutputDialogResult.Uninstall)
				{
					MarkPluginModulesForUninstall(outputDirPath);
					return true;
				}

				return false;
			}

			// Without UI, a loaded output is always marked and reported as uninstalled.
			MarkPluginModulesForUninstall(outputDirPath);
		}
		else
		{
			// No loaded output matches this id, so the directory is deleted now.
			directory.DeleteIfExists(outputDirPath);
		}

		return true;
	}

	/// <summary>
	///     Let's the person know that Snagit doesn't have permission to install a plugin.
	/// </summary>
	public void ShowInstallPermissionsError()
	{
		messageBoxFactory.ShowMessageBox(MessageBoxType.NoPermissionToInstallPlugin, false);
	}

	/// <summary>
	///     Adds an uninstall marker file to the plugin directory
	/// </summary>
	/// <param name="targetPath">Path to the target directory</param>
	private static void MarkPluginModulesForUninstall(string targetPath)
	{
		// Creates an empty marker, overwriting any existing one. Close releases the handle so the
		// directory can later be deleted or moved.
		File.Create(Path.Combine(targetPath, OutputInstallConstants.RequiresUninstallMarkerFileName)).Close();
	}

	/// <summary>
	///     Goes through the install directory and looks for directories with markers.
	///     If found it will attempt to remove it else it will continue;
	/// </summary>
	private void ProcessUnInstallDirectories()
	{
		var installDirInfo = new DirectoryInfo(snagitPaths.OutputInstallDirectory);
		var directoryInfos = installDirInfo.GetDirectories();

		foreach (var dirInfo in directoryInfos)
		{
			if (dirInfo == null)
			{
				continue;
			}

			var files =
				dirInfo.GetFiles(OutputInstallConstants.RequiresUninstallMarkerFileName, SearchOption.TopDirectoryOnly);

			if (files.Length == 0)
			{
				continue;
			}

			// Deletes the whole plugin directory recursively, including the marker.
			dirInfo.Delete(true);
		}
	}

	/// <summary>
	///     Goes through the pending install directory and replaces any matching directory in the install path.
	///     It then looks for the marker file to know if the app requires updates to be marked as updated.
	/// </summary>
	private void ProcessPendingInstallDirectories()
	{
		if (!directory.Exists(pendingInstallDirectory))
		{
			return;
		}

		var pendingInstallDirInfo = new DirectoryInfo(pendingInstallDirectory);
		var directoryInfos = pendingInstallDirInfo.GetDirectories();

		foreach (var dirInfo in directoryInfos)
		{
			if (dirInfo == null)
			{
				continue;
			}

			var files =
				dirInfo.GetFiles(OutputInstallConstants.RequiresInstallMarkerFileName, SearchOption.TopDirectoryOnly);

			if (files.Length == 0)
			{
				continue;
			}

			// The marker is removed before the move so the installed copy is not staged again.
			files.ForEach(x => x.Delete());

			var newAppPath = Path.Combine(snagitPaths.OutputInstallDirectory, dirInfo.Name);

			// Any installed copy with the same id is replaced.
			directory.DeleteIfExists(newAppPath);

			dirInfo.MoveTo(newAppPath);
		}

		// The whole pending root is deleted, including subdirectories that had no marker.
		pendingInstallDirInfo.Delete(true);
	}

	/// <summary>
	///     Handles any modules that were added after Plugin Module was installed.
	/// </summary>
	/// <param name="sender">The sender of the event.</param>
	/// <param name="args">Contain extra arguments</param>
	private void FeatureResolverOnModulesAdded(object sender, ModulesAddedEventArgs args)
	{
		if (args == null)
		{
			return;
		}

		// Only ObsaDexOutput modules count, and only the first one gets a dialog.
		var addedModules = args.Modules.OfType<ObsaDexOutput>().ToList();

		if (addedModules.Count == 0)
		{
			return;
		}

		UtilityMethods.CallOnUIThread(() =>
		{
			var newModule = addedModules.First();
			var outputIcon = outputUtils.GetIconForOutput(newModule);

			new OutputInstalledDialog(newModule, outputIcon, false).ShowDialog(parentWindowWrapper.Handle);
		}, true);

		// Unsubscribes only after an event that added an output. Events without outputs leave the
		// handler attached.
		featureProvider.ModulesAdded -= FeatureResolverOnModulesAdded;
	}

	/// <summary>
	///     Extracts the given package into a temp directory for reading.
	/// </summary>
	/// <param name="path">The path to extract</param>
	/// <param name="tempExtractPath">The temp directory the contents are placed in if successful</param>
	private bool ExtractPackageToTempDir(string path, out string tempExtractPath)
	{
		// Every package uses this same temp directory. It is cleared first because
		// ExtractToDirectory fails on files that already exist.
		tempExtractPath = Path.Combine(Path.GetTempPath(), "SnEG8oEpYD");
		directory.DeleteIfExists(tempExtractPath);

		try
		{
			ZipFile.ExtractToDirectory(path, tempExtractPath);
			return true;
		}
		catch
		{
			return false;
		}
	}

	private bool VerifyPlugin(string mainModulePath)
	{
		return outputController.VerifySignature(mainModulePath);
	}

	private class NextInstallInfo
	{
		private readonly string _filePath;
		private readonly bool _alwaysInstall;
		/// <summary>
		/// The only mutable field. It is cleared under lockObj when a restart is chosen, so queued
		/// installs show no dialogs.
		/// </summary>
		private bool _showUI;

		public NextInstallInfo(string path, bool alwaysInstall, bool showUI)
		{
			_filePath = path;
			_alwaysInstall = alwaysInstall;
			SetShowIU(showUI);
		}

		public string FilePath => _filePath;

		public bool AlwaysInstall => _alwaysInstall;

		public bool ShowUI => _showUI;

		public void SetShowIU(bool showUI)
		{
			_showUI = showUI;
		}
	}
}
