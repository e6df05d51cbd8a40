/*
 * Works out the per-user, roaming and machine-wide folders the application reads and writes,
 * starting from the special folders supplied by the injected environment wrapper and letting
 * registry values override some of them. The user settings directory is resolved once and cached,
 * and most other user paths are built on top of it. Because both the environment and the registry
 * are injected, tests can stand in for either.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities.Wrappers;

namespace SnagitCommonDotNet.Utilities
{
	internal partial class SnagitPaths : ISnagitPaths
	{
		private readonly IEnvironment _environment;
		private readonly IRegistryConfig _registry;
		/// <summary>
		/// Lazily filled caches: a null or empty value means the path has not been resolved yet,
		/// and the getters work it out again.
		/// </summary>
		private string _userSettingsDirectory;
		private string _userSettingsDirectoryMajorSpecific;
		private IReadOnlyCollection<string> _oldSettingsDirectories;

		public SnagitPaths(IEnvironment environment, IRegistryConfig registry)
		{
			_environment = environment;
			_registry = registry;
		}

		private string LocalAppDataObsaDex =>
			Path.Combine(_environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ObsaDexFolder);

		private string AppDataRoamingObsaDex =>
			Path.Combine(_environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ObsaDexFolder);

		public string UserSettingsDirectory
		{
			get
			{
				if(!String.IsNullOrEmpty(_userSettingsDirectory))
				{
					return _userSettingsDirectory;
				}

				// Attempt to grab it from the registry
				string registrySettingsDir = _registry.GetValue(StringItem.UserSettingsPath);
				// A registry setting wins over the default location; environment variables in it,
				// such as %LOCALAPPDATA%, are expanded before the result is cached.
				if(!string.IsNullOrEmpty(registrySettingsDir))
				{
					_userSettingsDirectory = _environment.ExpandEnvironmentVariables(registrySettingsDir);
				}
				else
				{
					_userSettingsDirectory = Path.Combine(LocalAppDataObsaDex, SnagitFolder);
				}

				return _userSettingsDirectory;
			}
		}

		public string UserSettingsDirectoryMajorSpecific
		{
			get
			{
				if(!String.IsNullOrEmpty(_userSettingsDirectoryMajorSpecific))
				{
					return _userSettingsDirectoryMajorSpecific;
				}

				// Attempt to grab it from the registry
				string registrySettingsDir = _registry.GetValue(StringItem.UserSettingsPath);
				if(!string.IsNullOrEmpty(registrySettingsDir))
				{
					// When the registry override is set, it is used unchanged, with no version
					// subfolder, so this property returns the same directory as
					// UserSettingsDirectory.
					_userSettingsDirectoryMajorSpecific = _environment.ExpandEnvironmentVariables(registrySettingsDir);
				}
				else
				{
					// Without an override, the major version becomes a subfolder of the base
					// settings directory.
					_userSettingsDirectoryMajorSpecific = Path.Combine(UserSettingsDirectory, SnagitMajorVersion);
				}

				return _userSettingsDirectoryMajorSpecific;
			}
		}

		public string AppDataRoamingSnagitDirectory => Path.Combine(AppDataRoamingObsaDex, SnagitFolder);

		public string AppDataRoamingSnagitDirectoryMajorSpecific =>
			Path.Combine(AppDataRoamingObsaDex, SnagitVersionFolder);

		public string IdentityCacheDirectory =>
			Path.Combine(AppDataRoamingSnagitDirectoryMajorSpecific, IdentityCacheDir);

		public string OutputInstallRootDirectory => Path.Combine(UserSettingsDirectory, OutputsFolder);

		public string OutputInstallDirectory
		{
			get
			{
				string folder = Path.Combine(OutputInstallRootDirectory, SnagitMajorVersion);
				// This value is not cached, so the registry is read on every access and a later
				// registry change takes effect right away.
				string reg = _registry.GetValue(StringItem.AccessoryInstallPath);
				if(!String.IsNullOrEmpty(reg))
				{
					folder = _environment.ExpandEnvironmentVariables(reg);
				}

				return folder;
			}
		}

		private string VersionedSnagitFolder => SnagitVersionFolder;

		public string DefaultOutputsDirectory =>
			Path.Combine(_environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ObsaDexFolder,
				VersionedSnagitFolder, OtherDir);

		public string DefaultTemplatesDirectory =>
			Path.Combine(_environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ObsaDexFolder,
				VersionedSnagitFolder, TempDir);

		public string UserTemplatesDirectory => Path.Combine(UserSettingsDirectory, TempDir);

		public string CustomFontsDirectory =>
			Path.Combine(_environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ObsaDexFolder,
				SnagitFolder, FontsDir);

		/// <summary>
		///     The settings directories of earlier major versions, newest first, followed by the base settings
		///     directory. Helps find settings files that were left behind when the settings directory changed.
		/// </summary>
		public IReadOnlyCollection<string> OldSettingsDirectories
		{
			get
			{
				if(_oldSettingsDirectories == null)
				{
					string basepath = UserSettingsDirectory;

					var oldSettingsDirectories = new List<string>();
					// Counts down from one below the current major version to 19. For example, a
					// major version of "22" gives base\21, base\20 and base\19; a major version of
					// 19 or 20 adds nothing. int.Parse throws if SnagitMajorVersion is not
					// numeric.
					for(int i = int.Parse(SnagitMajorVersion) - 1; i >= 19; i--)
					{
						string path = Path.Combine(basepath, i.ToString());
						oldSettingsDirectories.Add(path);
					}

					// The unversioned base directory is appended last, so it is searched after
					// every versioned folder.
					oldSettingsDirectories.Add(basepath);

					_oldSettingsDirectories = oldSettingsDirectories;
				}

				return _oldSettingsDirectories;
			}
		}
	}
}
