/*
 * Toast popup that places itself at the bottom-right of the work area and fades in when opened.
 * Once ToasterGone fires it fades out through the FadeOutAnimation storyboard, postponing the fade
 * while the mouse is over it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ObsaDex.Win32;
using System.Windows.Controls.Primitives;
using Size = System.Windows.Size;

namespace SnagitCommonDotNet;

public partial class ToasterPopup
{
    public ToasterPopup()
    {
        InitializeComponent();
        CustomPopupPlacementCallback += PopupPlacementCallback;
    }

    private CustomPopupPlacement[] PopupPlacementCallback(
        Size popupSize,
        Size targetSize,
        Point offset)
    {
        // Uses the constant toast size rather than popupSize, passed through ScaleUI's
        // conversions. For example, with a 1920×1040 work area and no scaling, the top-left lands
        // at (1520, 940), so a 400×100 toast sits flush in the corner.
        var workAreaHeight = ScaleUI.ConvertPointToPixelY(SystemParameters.WorkArea.Height);
        var workAreaWidth = ScaleUI.ConvertPointToPixelX(SystemParameters.WorkArea.Width);
        var popupHeight = ScaleUI.ConvertPointToPixelY(ToasterViewModel.ToasterHeight);
        var popupWidth = ScaleUI.ConvertPointToPixelX(ToasterViewModel.ToasterWidth);
        var bottomOffset = workAreaHeight - popupHeight;
        var rightEdgeOffset = workAreaWidth - popupWidth;
        var point = new Point(rightEdgeOffset, bottomOffset);

        return new[] { new CustomPopupPlacement(point, PopupPrimaryAxis.Vertical) };
    }

    private void ToasterGone(object sender, EventArgs e)
    {
        if (IsMouseOver)
        {
            // Waits for the pointer to leave; RestartHoldTimer unsubscribes itself, so the fade
            // starts only once.
            MouseLeave += RestartHoldTimer;
        }
        else
        {
            StartFadingTimer();
        }
    }

    private void RestartHoldTimer(object sender, MouseEventArgs e)
    {
        MouseLeave -= RestartHoldTimer;
        StartFadingTimer();
    }

    private void StartFadingTimer()
    {
        var animation = FindResource("FadeOutAnimation") as Storyboard;
        animation?.Begin();
    }

    private void PopupControl_OnOpened(object sender, EventArgs e)
    {
        var animation = FindResource("FadeInAnimation") as Storyboard;
        animation?.Begin();
    }
}
