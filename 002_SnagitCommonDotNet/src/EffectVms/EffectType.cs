/*
 * Lists the effect kinds, each with an explicit value from 0 to 15, with EffectNone as 0.
 */
namespace SnagitCommonDotNet.EffectVms
{
  /// <summary>
  /// The types of effects supported by Snagit
  /// </summary>
  public enum EffectType
  {
    /// <summary>
    /// Each value is written out, so inserting or reordering members leaves the existing numbers
    /// unchanged.
    /// </summary>
    EffectNone = 0,
    EffectFilter = 1,
    EffectBorder = 2,
    EffectShadow = 3,
    EffectCaption = 4,
    EffectColorReplacement = 5,
    EffectScale = 6,
    EffectEdge = 7,
    EffectTrim = 8,
    EffectColorAdjustment = 9,
    EffectRotation = 10,
    EffectWatermark = 11,
    EffectPerspectiveShear = 12,
    EffectPageCurl = 13,
    EffectSpotlightMagnify = 14,
    EffectImageResolution = 15,
  }
}
