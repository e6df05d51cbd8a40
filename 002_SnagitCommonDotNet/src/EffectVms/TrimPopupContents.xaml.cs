using System.Windows;

namespace SnagitCommonDotNet.EffectVms
{
	/// <summary>
	/// Interaction logic for TrimPopupContents.xaml
	/// </summary>
	public partial class TrimPopupContents : EffectPopupContents
	{
		public TrimPopupContents()
		{
			// The XAML declares only an empty panel, so this control shows no editors.
			this.InitializeComponent();
		}
	}
}
