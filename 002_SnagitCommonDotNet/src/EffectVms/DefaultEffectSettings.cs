/*
 * Keeps one prototype settings object for each effect type and hands out clones, so callers can
 * edit what they get without touching the shared defaults. The static constructor fills the table
 * once, before first use, and FromType looks up a type and clones its prototype.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SnagitCommonDotNet.EffectVms
{
   public static class DefaultEffectSettings
   {
      static DefaultEffectSettings()
      {
         s_EffectSettingsDictionary = new Dictionary<EffectType, EffectSettings>();

         // Dictionary.Add throws on a duplicate key, so adding the same EffectType twice would
         // make the static constructor fail and leave the class unusable.
         s_EffectSettingsDictionary.Add(EffectType.EffectNone, new EffectSettings());
         s_EffectSettingsDictionary.Add(EffectType.EffectFilter, new EffectSettingsFilter());
         s_EffectSettingsDictionary.Add(EffectType.EffectBorder, new EffectSettingsBorder());
         s_EffectSettingsDictionary.Add(EffectType.EffectShadow, new EffectSettingsShadow());
         s_EffectSettingsDictionary.Add(EffectType.EffectCaption, new EffectSettingsCaption());
         s_EffectSettingsDictionary.Add(EffectType.EffectColorReplacement, new EffectSettingsColorReplacement());
         s_EffectSettingsDictionary.Add(EffectType.EffectScale, new EffectSettingsScale());
         // The edge effect is the only entry given non-default values here: its Directions start
         // as Top and Right.
         s_EffectSettingsDictionary.Add(EffectType.EffectEdge, new EffectSettingsEdge
         {
            Directions = new ObservableCollection<WPFCommonControls.Direction>
            {
               WPFCommonControls.Direction.Top,
               WPFCommonControls.Direction.Right
            }
         });
         s_EffectSettingsDictionary.Add(EffectType.EffectTrim, new EffectSettingsTrim());
         s_EffectSettingsDictionary.Add(EffectType.EffectColorAdjustment, new EffectSettingsColorAdjustment());
         s_EffectSettingsDictionary.Add(EffectType.EffectRotation, new EffectSettingsRotation());
         s_EffectSettingsDictionary.Add(EffectType.EffectWatermark, new EffectSettingsWatermark());
         s_EffectSettingsDictionary.Add(EffectType.EffectSpotlightMagnify, new EffectSettingsSpotlightMagnify());
         s_EffectSettingsDictionary.Add(EffectType.EffectPageCurl, new EffectSettingsPageCurl());

         s_EffectSettingsDictionary.Add(EffectType.EffectPerspectiveShear, new EffectSettingsPerspectiveShear());
         s_EffectSettingsDictionary.Add(EffectType.EffectImageResolution, new EffectSettingsImageResolution());
      }


      public static EffectSettings FromType(EffectType effectType)
      {
         // An EffectType with no entry throws KeyNotFoundException from the indexer instead of
         // returning null. EffectNone maps to a plain EffectSettings.
         return s_EffectSettingsDictionary[effectType].Clone(); ;
      }

      #region Private Data
      /// <summary>
      /// Read only through FromType after the static constructor fills it. Callers receive clones
      /// of the prototypes and never the prototypes themselves.
      /// </summary>
      private static readonly Dictionary<EffectType, EffectSettings> s_EffectSettingsDictionary;
      #endregion
   }
}
