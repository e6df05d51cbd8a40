/*
 * Lists two layout directions for a control, Horizontal and Vertical.
 */
namespace SnagitCommonDotNet.EnhancedTooltip
{
  public enum ControlOrientation
  {
    Horizontal,
    Vertical
  }
}
