using System;

namespace SnagitCommonDotNet.Outputs
{
  /// <summary>
  /// Flags enum: values are powers of two so share types can combine; NoShareType = 0 means none.
  /// </summary>
  [Flags]
  public enum DocumentShareType
  {
    NoShareType = 0,

    // No support for clearly named synonym, use ImageVideo instead
    ImageShareType = 1,

    VideoShareType = 2,

    /// <summary>
    /// Equals 3, the union of image and video.
    /// </summary>
    ImageAndVideoShareType = (ImageShareType | VideoShareType), // = ImageVideo

    AnimatedImageShareType = 4,

    MultiFileShareType = 8
  }
}
