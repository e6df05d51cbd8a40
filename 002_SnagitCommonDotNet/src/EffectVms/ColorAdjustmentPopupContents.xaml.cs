namespace SnagitCommonDotNet.EffectVms
{
   /// <summary>
   /// Interaction logic for ColorAdjustmentPopupContents.xaml
   /// </summary>
   public partial class ColorAdjustmentPopupContents : EffectPopupContents
   {
      public ColorAdjustmentPopupContents()
      {
         InitializeComponent();
      }
   }
}
