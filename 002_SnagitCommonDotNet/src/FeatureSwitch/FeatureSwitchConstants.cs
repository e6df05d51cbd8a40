/*
 * Extension methods that read the FeatureSwitchAttribute on a SwitchedFeature enum member. When
 * the member has no attribute they fall back to the enum name, false or null.
 */
namespace SnagitCommonDotNet.FeatureSwitch
{
   public static class FeatureSwitchConstants
   {
      /// <summary>
      /// Uses reflection to find the enum field named by the value, and returns null unless exactly
      /// one attribute is found. The value must name a declared member, or GetField returns null.
      /// </summary>
      static FeatureSwitchAttribute GetAttribute(SwitchedFeature id)
      {
         FeatureSwitchAttribute[] maybeAttribute = 
            id.GetType().GetField(id.ToString()).GetCustomAttributes(typeof(FeatureSwitchAttribute), false) as FeatureSwitchAttribute[];

         if ((maybeAttribute == null) || maybeAttribute.Length != 1)
            return null;
         return maybeAttribute[0];
      }

      public static string GetFeatureName(this SwitchedFeature feature)
      {
         // A member with no attribute, or with a null Name, yields its enum identifier.
         return GetAttribute(feature)?.Name ?? feature.ToString();
      }

      public static bool GetRestartRequired(this SwitchedFeature feature)
      {
         return GetAttribute(feature)?.RestartRequired ?? false;
      }

      public static string GetHelpText(this SwitchedFeature feature)
      {
         return GetAttribute(feature)?.HelpText;
      }
   }
}
