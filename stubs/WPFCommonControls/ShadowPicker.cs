// Stand-in for the maker's WPFCommonControls library: only the members this project calls.
using System.Windows.Controls;

namespace WPFCommonControls
{
    /// <summary>
    /// The shadow direction picker. This project uses none of its members, so it is a bare control.
    /// </summary>
    public class ShadowPicker : Control
    {
    }
}
