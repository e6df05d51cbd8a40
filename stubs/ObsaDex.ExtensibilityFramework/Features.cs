// Stand-in for the maker's plugin SDK (extensibility framework): only the members this project calls.
using System;
using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace ObsaDex.ExtensibilityFramework
{
    /// <summary>
    /// A plugin's entry point, exported through MEF.
    /// </summary>
    public interface IFeature
    {
        bool IsEnabled { get; }

        void Initialize( IAppContextProvider appContextProvider );

        IEnumerable<IFeatureModule> GetModules();
    }

    /// <summary>
    /// A unit of functionality a feature hands to the host.
    /// </summary>
    public interface IFeatureModule
    {
    }

    /// <summary>
    /// Names the minimum architecture version of the host that a feature needs.
    /// </summary>
    [AttributeUsage( AttributeTargets.Class )]
    public sealed class FeatureMetadataAttribute : Attribute
    {
        public FeatureMetadataAttribute( string architectureVersion )
        {
            ArchitectureVersion = architectureVersion;
        }

        public string ArchitectureVersion { get; }
    }
}
