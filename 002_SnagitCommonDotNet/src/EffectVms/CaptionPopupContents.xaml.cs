/*
 * Popup contents for the caption effect, with a bindable AllowPrompt flag added on top of the
 * shared effect popup base.
 */
using System.Windows;

namespace SnagitCommonDotNet.EffectVms
{
   /// <summary>
   /// Interaction logic for CaptionPopupContents.xaml
   /// </summary>
   public partial class CaptionPopupContents : EffectPopupContents
   {
      /// <summary>
      /// The default is true, so AllowPrompt reads true until XAML, a binding or the setter gives
      /// it another value.
      /// </summary>
      public static readonly DependencyProperty AllowPromptProperty =
         DependencyProperty.Register("AllowPrompt", typeof(bool), typeof(CaptionPopupContents),
            new PropertyMetadata(true));

      public CaptionPopupContents()
      {
         InitializeComponent();
      }

      public bool AllowPrompt
      {
         get => (bool)GetValue(AllowPromptProperty);
         set => SetValue(AllowPromptProperty, value);
      }
   }
}
