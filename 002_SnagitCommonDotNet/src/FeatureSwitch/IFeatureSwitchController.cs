using System.Collections.Generic;

namespace SnagitCommonDotNet.FeatureSwitch
{
    /// <summary>
    /// The interface for accessing the feature switch controller 
    /// </summary>
    public interface  IFeatureSwitchController
    {
        /// <summary>
        /// check if a feature is turned on 
        /// </summary>
        bool IsFeatureEnabled(string featureName);

        /// <summary>
        /// set a feature's value, on will be turned on; off will turned off.
        /// The feature switch controller will not persist the switch in the next run. 
        /// </summary>
        void SetFeatureSwitchEnabled(string featureName, bool enabled);

        /// <summary>
        /// retreve all of the feature names  
        /// </summary>
        List<string> FeatureNames();
    }
}
