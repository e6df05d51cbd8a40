/*
 * Lists two distortion modes, Perspective as 0 and Shear as 1.
 */
namespace SnagitCommonDotNet.EffectVms
{
  public enum PerspectiveType
  {
    Perspective = 0,
    Shear
  }
}
