using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media.Imaging;


namespace SnagitCommonDotNet
{
  /// <summary>
  /// WPF-facing toaster; viewOutputAction is not documented in the param list and is the callback
  /// for viewing the output.
  /// </summary>
  public interface IToaster
  {
    /// <summary>
    /// Raises a toaster outside confines of Snagit server
    /// </summary>
    /// <param name="title">The title that appears above the body of toast</param>
    /// <param name="body">The message which the toast contains</param>
    /// <param name="icon">Bitmap containing the desired icon in the toast</param>
    /// <param name="clipboardStr">The string that should be copied to the clipboard when the toast is clicked</param>
    void ShowToaster(string title, string body, BitmapSource icon, string clipboardStr, Action viewOutputAction);
  }

  /// <summary>
  /// Native-facing variant that takes an icon handle instead of a BitmapSource and has no
  /// view-output callback.
  /// </summary>
  public interface IToasterInterop
  {
    /// <summary>
    /// Raises a toaster outside confines of Snagit server
    /// </summary>
    /// <param name="title">The title that appears above the body of toast</param>
    /// <param name="body">The message which the toast contains</param>
    /// <param name="iconHandle">Bitmap containing the desired icon in the toast</param>
    /// <param name="clipboardStr">The string that should be copied to the clipboard when the toast is clicked</param>
    void ShowToaster(string title, string body, IntPtr iconHandle, string clipboardStr);
  }
}
