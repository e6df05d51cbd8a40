namespace SnagitCommonDotNet.Outputs.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Mono.Cecil;
    using static ObsaDex.DependencyInjection.Dependency;
    using ObsaDex.ExtensibilityFramework;
    using ObsaDex.ExtensibilityFramework.Plugins;

    /// <summary>
    /// Version of the PluginMetadataReader that takes a file path to a directory.
    /// </summary>
    internal class PluginMetadataReader : IPluginMetadataReader
    {
        private readonly string[] _pluginDlls;

        /// <summary>
        /// Constructor for PluginMetadataReader that takes in the directory path the extracted plugin files.
        /// </summary>
        public PluginMetadataReader(string outputDirectory)
        {
            // Only dlls directly in the directory are read. Subfolders are ignored.
            this._pluginDlls = Directory.GetFiles(outputDirectory, "*.dll", SearchOption.TopDirectoryOnly);
        }

        /// <summary>
        /// Constructor for PluginMetadataReader that takes the path to the extracted plugin files.
        /// Only the dll files are kept.
        /// </summary>
        public PluginMetadataReader(IEnumerable<string> filePaths)
        {
            // EndsWith here is case-sensitive, so a path ending in ".DLL" is not kept.
            this._pluginDlls = filePaths.Where(filePath => filePath.EndsWith(".dll")).ToArray();
        }

        /// <summary>
        /// Verifies that a plugin's minimum architecture version meets our current architecture version.
        /// </summary>
        public void VerifyPluginPackage()
        {
            // This throws InvalidPluginException when no dll carries a parsable feature version.
            var minimumArchitectureVersion = GetFeatureVersion();

            var obsaDexOutputUtils = DependencyContainer.Resolve<IObsaDexOutputUtils>();

            // The out flag tells the exception whether it is Snagit, not the plugin, that is too
            // old.
            if (!obsaDexOutputUtils.SnagitCanUseThisArchitectureVersion(minimumArchitectureVersion, out var needToUpdateSnagit))
            {
                throw new IncompatiblePluginException(needToUpdateSnagit);
            }
        }

        /// <summary>
        /// Gets a plugin's id if one exists.
        /// </summary>
        /// <returns>The plugin Id</returns>
        public string GetPluginId()
        {
            // The first dll, in array order, with a non-empty id wins. Later dlls are not checked.
            foreach (var path in this._pluginDlls)
            {
                var plugin = GetAttributeTypeAsString(path, typeof(PluginMetadataAttribute));

                if (!string.IsNullOrEmpty(plugin))
                {
                    return plugin;
                }
            }

            throw new InvalidPluginException();
        }

        private Version GetFeatureVersion()
        {
            foreach (var path in this._pluginDlls)
            {
                string architectureVersion = GetAttributeTypeAsString(path, typeof(FeatureMetadataAttribute));

                if (!string.IsNullOrEmpty(architectureVersion))
                {
                    // A value that does not parse does not stop the search. The next dll is tried.
                    if (Version.TryParse(architectureVersion, out var version))
                    {
                        return version;
                    }
                }
            }

            throw new InvalidPluginException();
        }

        /// <summary>
        /// Returns path of the plugin's main dll.
        /// </summary>
        /// <returns>The fully qualified path to the plugin's main dll.</returns>
        public string GetMainPluginDllPath()
        {
            const string mainPluginBaseClassName = "FeaturePlugin";

            foreach (string path in this._pluginDlls)
            {
                // ReadAssembly throws on a file that is not a .NET assembly, and that exception is
                // not caught here.
                using (AssemblyDefinition assemblyDefinition = AssemblyDefinition.ReadAssembly(path))
                {
                    var types = assemblyDefinition?.MainModule?.GetTypes();
                    // Only the direct base class is matched, and by simple name without namespace.
                    // Deeper inheritance is not found.
                    if (types != null && types.Any(x => x?.BaseType?.Name == mainPluginBaseClassName))
                    {
                        return path;
                    }
                }
            }

            throw new InvalidPluginException();
        }

        /// <summary>
        /// Returns all plugin dll's used in the package.
        /// </summary>
        public string[] GetAllPluginDllPaths()
        {
            return this._pluginDlls;
        }

        /// <summary>
        /// index selects the constructor argument, and 0 means the first one. A non-string argument
        /// throws InvalidCastException, which is not caught.
        /// </summary>
        private static string GetAttributeTypeAsString(string filePath, Type attributeType, int index = 0)
        {
            using (AssemblyDefinition assemblyDefinition = AssemblyDefinition.ReadAssembly(filePath))
            {
                var types = assemblyDefinition?.MainModule?.GetTypes();

                if (types == null)
                {
                    return string.Empty;
                }

                foreach (var type in types)
                {
                    if (type?.CustomAttributes != null)
                    {
                        foreach (var attribute in type.CustomAttributes.Where(x => x?.AttributeType?.FullName == attributeType.FullName))
                        {
                            try
                            {
                                // The first matching attribute across all types decides the
                                // result.
                                if (attribute?.ConstructorArguments != null)
                                {
                                    return (string)attribute.ConstructorArguments[index].Value;
                                }
                            }
                            catch (ArgumentOutOfRangeException)
                            {
                                // Too few arguments gives an empty string, which callers treat as
                                // "not found" and move on to the next dll.
                                return string.Empty;
                            }
                        }
                    }
                }

                return string.Empty;
            }
        }
    }
}
