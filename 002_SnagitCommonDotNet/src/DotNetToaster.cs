/*
 * Shows a toast popup. Each call builds a new ToasterViewModel from the title, body, icon, link
 * text and an optional view action, then assigns it to one lazily created ToasterPopup and opens
 * it. The handle-based overload turns a Win32 icon handle into a WPF bitmap. It supplies a view
 * action that starts the link text as a process, then delegates to the first overload.
 */
using System;
using System.Diagnostics;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet;

public class DotNetToaster : IToaster, IToasterInterop
{
    /// <summary>
    /// The popup is created on the first show and reused afterwards, so a later toast replaces the
    /// content of the current one rather than stacking.
    /// </summary>
    private readonly Lazy<ToasterPopup> _toasterControl = new(() => new ToasterPopup());

    public void ShowToaster(
        string title,
        string body,
        BitmapSource icon,
        string clipboardStr,
        Action viewOutputAction)
    {
        var viewOutputCommand = new RelayCommand(() =>
        {
            try
            {
                viewOutputAction();
            }
            catch
            {
                // Do nothing
            }
        });

        var toasterVm = new ToasterViewModel
        {
            Title = title,
            Body = body,
            Icon = icon,
            CanViewOutput = viewOutputAction != null,
            CanGetLink = !string.IsNullOrEmpty(clipboardStr),
            ViewOutputCommand = viewOutputAction != null ? viewOutputCommand : null,
            GetLinkCommand = new RelayCommand(() =>
            {
                // Copies the link text, retrying twice with 200 ms between attempts if the
                // clipboard is busy; true keeps the data after the process exits.
                System.Windows.Forms.Clipboard.SetDataObject(clipboardStr, true, 2, 200);
            })
        };

        var control = _toasterControl.Value;
        control.DataContext = toasterVm;
        control.IsOpen = true;
    }

    public void ShowToaster(string title, string body, IntPtr iconHandle, string clipboardStr)
    {
        var iconBitmap = Imaging.CreateBitmapSourceFromHIcon(
            iconHandle,
            System.Windows.Int32Rect.Empty,
            BitmapSizeOptions.FromEmptyOptions());

        Action viewOutputAction = () => Process.Start(clipboardStr);
        ShowToaster(title, body, iconBitmap, clipboardStr, viewOutputAction);
    }
}
