// Stand-in for the maker's WPFCommonControls library: only the members this project calls.
using System.Windows;
using System.Windows.Controls.Primitives;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonControls.AttachedBehaviors
{
    public static class PopupStaysOpenOnClickBehavior
    {
        /// <summary>
        /// Closes the open popups of the application's windows, except, when keepPopupUnderMouse
        /// is true, one the mouse is over.
        /// </summary>
        public static void ClosePopupsIfNecessary(bool keepPopupUnderMouse)
        {
            foreach (Window window in Application.Current.Windows)
            {
                foreach (var popup in window.FindChildrenInVisualTree<Popup>())
                {
                    if (popup.IsOpen && !(keepPopupUnderMouse && popup.Child?.IsMouseOver == true))
                    {
                        popup.IsOpen = false;
                    }
                }
            }
        }
    }
}
