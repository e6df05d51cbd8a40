using System.Linq;

namespace SnagitCommonDotNet.FeatureSwitch
{
    /// <summary>
    /// Have a feature switchable from running environment
    /// To add a new feature, first add a new enumeration, and then use Featuremark to describe it
    /// Example     
    ///             [FeatureSwitchAttribute(Name= "INSERT_FEATURE_NAME", RestartRequired = true, HelpText= "INSERT_FEATURE_DESCRIPTION")]
    ///             FEATURE_INSERT_NAME 
    /// </summary>
    public enum SwitchedFeature
    { 
        /// <summary>
        /// User the WARP WPF Rendering (software rendering) 
        /// </summary>
        [FeatureSwitchAttribute(Name = "Direct2D11WARP", RestartRequired = true, HelpText = "Use software rendering (Windows Advanced Rasterization Platform or WARP)")]
        FEATURE_D2D11_WARP = 0,

        /// <summary>
        /// Turn the debug menu on / off
        /// </summary>
        [FeatureSwitchAttribute(Name = "DebugMenu", RestartRequired = true, HelpText = "Display the Debug menu (for both Snagit Capture and Snagit Editor)")]
        FEATURE_DEBUG_MENU = 1,

        /// <summary>
        /// Turn the show debug tool tip on / off 
        /// </summary>
        [FeatureSwitchAttribute(Name = "ShowDebugToolTip", RestartRequired = true, HelpText = "Provides additional tool tips:" + "\n- in the the combine/template dialog, a tool tip shows the full path of the template being hovered" + "\n- in the callout shape drop down, a tool tip shows the technical shape name of the callout" + "\n- over tray items, the tooltip has more information (full path, autosave, etc.).")]
        SHOW_DEBUG_TOOL_TIP = 2,

        #region TRANSLATE_FIELD_REGION
        /// <summary>
        /// Turn the Translate functionality on / off 
        /// </summary>
        [FeatureSwitchAttribute(Name = "TranslateFeature", RestartRequired = true, HelpText = "Enables Translate feature in Editor")]
        TRANSLATE_FEATURE = 3,
        #endregion
    }
}
