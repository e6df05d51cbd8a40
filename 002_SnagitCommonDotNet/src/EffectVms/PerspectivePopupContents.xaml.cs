namespace SnagitCommonDotNet.EffectVms
{
	/// <summary>
	/// Interaction logic for PerspectivePopupContents.xaml
	/// </summary>
	public partial class PerspectivePopupContents : EffectPopupContents
	{
		/// <summary>
		/// Perspective settings; layout is in the XAML.
		/// </summary>
		public PerspectivePopupContents()
		{
			InitializeComponent();
		}
	}
}
