/*
 * Lists edge styles numbered from Torn at 0, with NoEdge last at 6.
 */
namespace SnagitCommonDotNet.EffectVms
{
  public enum EdgeType
  {
    Torn = 0,
    Wave,
    Saw,
    Sharktooth,
    Fade,
    Bevel,
    NoEdge
  }
}
