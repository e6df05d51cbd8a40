/*
 * Turns SwitchedFeature values into their display names and passes queries and updates to a
 * controller, which holds the actual switch state. Instance() lazily builds one shared manager
 * whose controller comes from the dependency container. The other constructor takes a controller
 * directly.
 */
using System.Collections.Generic;
using SnagitCommonDotNetRes;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.FeatureSwitch
{
    public class FeatureSwitchManager : IFeatureSwitch
    {
        private static FeatureSwitchManager s_Instance;

        private readonly IFeatureSwitchController m_Controller;

        public static FeatureSwitchManager Instance()
        {
            // Created on the first call and then reused, separate from any instances built through
            // the public constructors.
            return s_Instance ?? (s_Instance = new FeatureSwitchManager());
        }

        public FeatureSwitchManager()
        {
            m_Controller = DependencyContainer.Resolve<IFeatureSwitchController>();
        }

        /// <summary>                             
        /// This is constructor is for testing. 
        /// </summary>                            
        public FeatureSwitchManager(IFeatureSwitchController controller)
        {
            m_Controller = controller;
        }

        public virtual bool IsFeatureEnabled(SwitchedFeature feature)
        {
            // Features are keyed by GetFeatureName, so changing an attribute's Name changes which
            // stored switch a feature reads.
            return IsFeatureEnabled(feature.GetFeatureName());
        }

        public bool IsFeatureEnabled(string featureName)
        {
            return m_Controller.IsFeatureEnabled(featureName);
        }

        public void SetFeatureSwitchEnabled(SwitchedFeature feature, bool enabled)
        {
            m_Controller.SetFeatureSwitchEnabled(feature.GetFeatureName(), enabled);
        }

        public List<string> FeatureNames()
        {
            return m_Controller.FeatureNames();
        }
    }
}
