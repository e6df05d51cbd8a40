namespace SnagitCommonDotNet.EffectVms
{
   /// <summary>
   /// Interaction logic for BorderPopupContents.xaml
   /// </summary>
   public partial class BorderPopupContents : EffectPopupContents
   {
      public BorderPopupContents()
      {
         InitializeComponent();
      }
   }
}
