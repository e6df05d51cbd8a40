/*
 * Lists image filter kinds, with Soften at 0 and the rest numbered in declaration order.
 */
namespace SnagitCommonDotNet.EffectVms
{
  public enum FilterType
  {
    Soften = 0,
    Sharpen,
    Opacity,
    Monochrome,
    Grayscale,
    Invert
  }
}
