/*
 * Lists the ways a control can be identified: by name, exact tooltip or fuzzy tooltip.
 */
namespace SnagitCommonDotNet.EnhancedTooltip
{
  public enum ControlIdMode
  {
    Name = 0,

    ExactToolTip = 1,

    FuzzyToolTip = 2
  }
}
