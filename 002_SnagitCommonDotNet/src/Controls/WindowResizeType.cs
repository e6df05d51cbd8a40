/*
 * Flag set of resize directions; All equals 3, combining the Horizontal and Vertical bits.
 */
using System;
using System.Windows;

namespace SnagitCommonDotNet.Controls
{
  [Flags]
  public enum WindowResizeType
  {
    Horizontal = 1,
    Vertical = 2,
    All = Horizontal | Vertical
  }
}
