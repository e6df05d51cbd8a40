using System.Collections.Generic;

namespace SnagitCommonDotNet.FeatureSwitch
{
    /// <summary>
    /// Feature switches, kept by the native host and asked for by name.
    /// </summary>
    public interface IFeatureSwitch
    {
        bool IsFeatureEnabled( SwitchedFeature feature );
        bool IsFeatureEnabled( string featureName );
        void SetFeatureSwitchEnabled( SwitchedFeature feature, bool enabled );
        List<string> FeatureNames();
    }
}
