namespace SnagitCommonDotNet.EffectVms
{
	/// <summary>
	/// Interaction logic for PageCurlPopupContents.xaml
	/// </summary>
	public partial class PageCurlPopupContents : EffectPopupContents
	{
		/// <summary>
		/// Page curl size settings; layout is in the XAML.
		/// </summary>
		public PageCurlPopupContents()
		{
			InitializeComponent();
		}
	}
}
