/*
 * Gives plugins what they need from the host: the parent window handle, per-plugin preference
 * folders, the product name and the server environment name. Each of these is delegated to a
 * wrapper passed into the constructor. The constructor computes the preferences root once. The
 * folder getters then build paths under that root and create the directory before returning it.
 */
using System.IO;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace SnagitCommonDotNet.Outputs
{
    public class PluginContext : IPluginContext, IAppContext
    {
        private readonly IParentWindowWrapper _parentWindowWrapper;
        private readonly string _preferencesFilePath;
        private readonly IDirectory _directory;
        private readonly Redirect.IRedirect _redirect;
        private readonly ObsaDexServerEnvironment.IServerEnvironmentManager _environmentManager;

        public PluginContext(
            IParentWindowWrapper parentWindowWrapper,
            ISnagitPaths snagitPaths,
            IDirectory directory,
            Redirect.IRedirect redirect,
            ObsaDexServerEnvironment.IServerEnvironmentManager environmentManager)
        {
            _parentWindowWrapper = parentWindowWrapper;
            // An extra "Snagit" folder is nested inside AppDataRoamingSnagitDirectory, so a root
            // of R gives preferences under R\Snagit\PluginPreferences.
            string snagitAppData = Path.Combine(snagitPaths.AppDataRoamingSnagitDirectory, "Snagit");
            _preferencesFilePath = Path.Combine(snagitAppData, "PluginPreferences");
            _directory = directory;
            _redirect = redirect;
            _environmentManager = environmentManager;

        }

        public nint GetParentWindowHwnd()
        {
            return _parentWindowWrapper.Handle;
        }

        public string GetPreferencesDirectory(string id)
        {
            string pluginPrefDir = Path.Combine(_preferencesFilePath, id);
            // The folder is created before the path is returned, so a plugin can write files there
            // straight away without checking whether it exists.
            _directory.CreateDirectoryIfItDoesntExist(pluginPrefDir);
            return pluginPrefDir;
        }

        public string GetPreferencesDirectory(string pluginId, string moduleId)
        {
            // Same as the single-id overload, but one level deeper:
            // R\Snagit\PluginPreferences\<pluginId>\<moduleId>.
            string pluginPrefDir = Path.Combine(_preferencesFilePath, pluginId, moduleId);
            _directory.CreateDirectoryIfItDoesntExist(pluginPrefDir);
            return pluginPrefDir;
        }

        public string GetProductName()
        {
            return _redirect.GetProductName();
        }

        public string GetServerEnvironment()
        {
            // The enum value's name is lowercased, so a value named Production would be returned
            // as "production".
            return _environmentManager.GetServerEnvironment().ToString().ToLower();
        }
    }
}
