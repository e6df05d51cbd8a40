using System.Windows;

namespace SnagitCommonDotNet.EffectVms
{
	/// <summary>
	/// Interaction logic for SpotlightMagnifyPopupContents.xaml
	/// </summary>
	public partial class SpotlightMagnifyPopupContents : EffectPopupContents
	{
		public SpotlightMagnifyPopupContents()
		{
			// Builds the magnification, dim, blur and offset sliders and text boxes from the XAML.
			this.InitializeComponent();
		}
	}
}
