using System;
using System.Windows;

namespace SnagitCommonDotNet.About
{
  /// <summary>
  /// Entry point for the About dialog; parentHandle is a native window handle used as owner.
  /// </summary>
  public interface IAboutDialog
  {
    /// <summary>
    /// Shows All About dialog.  The user has many choices to make in this dialog -
    /// however they won't see the DetailedBuildInfo dialog immediately.  It's a hidden
    /// dialog - by design.
    /// </summary>
    void ShowAboutDialog(IntPtr parentHandle);
  }
}
