namespace SnagitCommonDotNet.EffectVms
{
	/// <summary>
	/// Interaction logic for FilterPopupContents.xaml
	/// </summary>
	public partial class FilterPopupContents : EffectPopupContents
	{
		/// <summary>
		/// Filter intensity settings; layout is in the XAML.
		/// </summary>
		public FilterPopupContents()
		{
			InitializeComponent();
		}
	}
}
