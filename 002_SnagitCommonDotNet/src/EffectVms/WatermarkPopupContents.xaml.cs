using System.Windows;

namespace SnagitCommonDotNet.EffectVms
{
	/// <summary>
	/// Interaction logic for WatermarkPopupContents.xaml
	/// </summary>
	public partial class WatermarkPopupContents : EffectPopupContents
	{
		public WatermarkPopupContents()
		{
			// Creates the placement rectangle, scale and emboss sliders and the checkboxes from
			// the XAML.
			this.InitializeComponent();
		}
	}
}
