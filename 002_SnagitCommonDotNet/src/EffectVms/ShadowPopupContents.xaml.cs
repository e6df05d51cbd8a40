using System.Windows;

namespace SnagitCommonDotNet.EffectVms
{
	/// <summary>
	/// Interaction logic for ShadowPopupContents.xaml
	/// </summary>
	public partial class ShadowPopupContents : EffectPopupContents
	{
		public ShadowPopupContents()
		{
			// Loads the slider declared in the XAML; it must run before any named element is
			// touched.
			this.InitializeComponent();
		}
	}
}
