/*
 * Lists four time and date layouts, with TimeThenDate as 0.
 */
namespace SnagitCommonDotNet.EffectVms
{
  public enum TimeStampOrder
  {
    TimeThenDate = 0,
    TimeOnly,
    DateThenTime,
    DateOnly
  }
}
