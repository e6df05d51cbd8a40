using System;

namespace SnagitCommonDotNet.FeatureSwitch
{
    /// <summary>
    /// Placed on SwitchedFeature members to supply display metadata that FeatureSwitchConstants
    /// reads.
    /// </summary>
    public class FeatureSwitchAttribute : Attribute
    {
        /// <summary>
        /// User friendly name of the flag
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// If set the applications needs to restart for it to take affect
        /// </summary>
        public bool RestartRequired { get; set; }

        /// <summary>
        /// Context help for the feature switch
        /// </summary>
        public string HelpText { get; set; }
    }
}
