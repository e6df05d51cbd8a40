/*
 * Lists two colour replacement modes with fixed values, Replace as 0 and Swap as 1.
 */
namespace SnagitCommonDotNet.EffectVms
{
  public enum ColorReplacementMode
  {
    Replace = 0,
    Swap = 1,
  }
}
