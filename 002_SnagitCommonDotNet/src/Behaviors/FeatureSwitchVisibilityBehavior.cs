/*
 * Sets an element's visibility once, at attach time, from whether the configured feature is
 * enabled in the shared FeatureSwitchManager instance. A disabled feature collapses the element,
 * so it takes no layout space.
 */
using System.Windows;
using System.Windows.Interactivity;
using SnagitCommonDotNet.FeatureSwitch;

namespace SnagitCommonDotNet.Behaviors
{
	public class FeatureSwitchVisibilityBehavior : Behavior<UIElement>
	{
		private SwitchedFeature _featureSwitch;

		public SwitchedFeature FeatureSwitch
		{
			private get => _featureSwitch;
			set => _featureSwitch = value;
		}

		protected override void OnAttached()
		{
			if (null != AssociatedObject)
			{
				AssociatedObject.Visibility = FeatureSwitchManager.Instance().IsFeatureEnabled(FeatureSwitch) ? Visibility.Visible : Visibility.Collapsed;
			}
		}
	}
}
