namespace SnagitCommonDotNet.EffectVms
{
	/// <summary>
	/// Interaction logic for ScalePopupContents.xaml
	/// </summary>
	public partial class ScalePopupContents : EffectPopupContents
	{
		/// <summary>
		/// Scale settings; the XAML panel holds no controls of its own.
		/// </summary>
		public ScalePopupContents()
		{
			InitializeComponent();
		}
	}
}
