namespace SnagitCommonDotNet.EffectVms
{
   /// <summary>
   /// Interaction logic for ColorReplacementPopupContents.xaml
   /// </summary>
   public partial class ColorReplacementPopupContents : EffectPopupContents
   {
      public ColorReplacementPopupContents()
      {
         InitializeComponent();
      }
   }
}
