namespace SnagitCommonDotNet.EffectVms
{
  public enum CaptionOutsidePosition
  {
    /// <summary>
    /// Ordinal values are relied on for back compat, so never reorder or insert.
    /// </summary>
    Left, //the camel casing is intentional
    Right,
    Top,
    Bottom //IMPORTANT - these MUST stay in this exact order for back compat
  }
}
