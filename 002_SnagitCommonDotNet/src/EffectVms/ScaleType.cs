/*
 * Lists scaling modes: by percentage, to width, to height, or to both.
 */
namespace SnagitCommonDotNet.EffectVms
{
  public enum ScaleType
  {
    PercentageScale = 0,
    ScaleToWidth,
    ScaleToHeight,
    ScaleToWidthHeight
  }
}
