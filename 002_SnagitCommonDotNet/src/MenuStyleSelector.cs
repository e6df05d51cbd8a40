/*
 * Picks a menu item style: a null item gets the SeparatorMenuItem resource and any other item gets
 * ChildMenuItem, both looked up from the container.
 */
using System.Windows;
using System.Windows.Controls;

namespace SnagitCommonDotNet;

public class MenuStyleSelector : StyleSelector
{
    public override Style SelectStyle(object item, DependencyObject container)
    {
        return item == null
            ? (container as FrameworkElement).FindResource("SeparatorMenuItem") as Style
            : (container as FrameworkElement).FindResource("ChildMenuItem") as Style;
    }
}
