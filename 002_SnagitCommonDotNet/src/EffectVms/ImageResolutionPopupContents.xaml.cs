namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Interaction logic for ImageResolutionPopupContents.xaml
    /// </summary>
    public partial class ImageResolutionPopupContents : EffectPopupContents
    {
        /// <summary>
        /// Resolution settings; the XAML panel holds no controls of its own.
        /// </summary>
        public ImageResolutionPopupContents()
        {
            InitializeComponent();
        }
    }
}
