/*
 * Declares the calls that load built-in and installed outputs and query their titles, icons,
 * supported extensions and share types by plugin id.
 */
using System;
using System.Collections.Generic;

namespace SnagitCommonDotNet.Outputs
{
  /// <summary>
  /// The interop object for the output manager modular
  /// </summary>
  public interface IOutputManagerInterop
  {
    /// <summary>
    /// The icon arrives as a raw IntPtr handle, and shareTypes is a DocumentShareType flag set, so
    /// one output can declare image and video support together.
    /// </summary>
    void LoadBuiltInOutput(string id, string title, string description, IntPtr iconHandle, DocumentShareType shareTypes);

    void LoadInstalledOutputs();

    List<string> GetSupportedImageExtensions(string pluginId);

    bool IsValidPluginId(string pluginId);

    bool CanEditOutputs();

    string GetOutputTitleById(string id);

    string GetOutputIconLocationById(string id);

    /// <summary>
    /// Checks a single share type against a plugin, using the same flag values given at load time.
    /// </summary>
    bool OutputSupportsShareType(string pluginId, DocumentShareType shareType);
  }
}
