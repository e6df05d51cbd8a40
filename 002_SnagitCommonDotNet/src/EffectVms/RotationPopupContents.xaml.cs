/*
 * Code-behind for the rotation effect popup, whose constructor only loads the popup's XAML
 * content.
 */
using System.Windows;

namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Interaction logic for RotationPopupContents.xaml
    /// </summary>
    public partial class RotationPopupContents : EffectPopupContents
    {
        public RotationPopupContents()
        {
            this.InitializeComponent();
        }
    }
}
