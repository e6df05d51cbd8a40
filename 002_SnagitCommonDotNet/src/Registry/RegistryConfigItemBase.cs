/*
 * Reads and writes typed configuration values in the Windows registry for derived classes. Each
 * value is described by a ConfigItemAttribute, which GetConfigItemAttribute finds on the member
 * whose name matches the item's ToString. Every access picks the 64-bit or 32-bit registry view to
 * match the current process and goes through the injected IRegistryKeyWrapper. Reads and writes
 * swallow all exceptions, so a failed read returns the caller's fallback and a failed write gives
 * no signal.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace SnagitCommonDotNet.Registry
{
   public abstract class RegistryConfigItemBase
   {
      protected RegistryConfigItemBase(IRegistryKeyWrapper keyWrapper)
      {
         mKeyWrapper = keyWrapper;
      }

      protected T GetValue<T>(ConfigItemAttribute itemAttr, T fallbackValue)
      {
         try
         {
            if (itemAttr != null)
            {
               var registryView = Environment.Is64BitProcess ? RegistryView.Registry64 : RegistryView.Registry32;

               var val = mKeyWrapper.GetValue(itemAttr.KeyRoot, registryView, itemAttr.KeyPath, itemAttr.KeyName, itemAttr.DefaultValue);

               // A DWORD comes back as an int, so a bool request converts it: 0 gives false and
               // any other value, such as 1, gives true. For a bool request a null val throws here
               // and ends in the fallback.
               if (typeof(T) == typeof(bool) && val.GetType() != typeof(bool) && itemAttr.ValueType == RegistryValueKind.DWord)
               {
                  return (T)(object)Convert.ToBoolean((int)val);
               }
               else
               {
                  // A value whose type can't be cast to T throws InvalidCastException, which is
                  // caught below, so the fallback is returned.
                  return (T)val;
               }
            }
         }
         catch (Exception)
         {
         }

         return fallbackValue;
      }

      protected void SetValue(ConfigItemAttribute itemAttr, object value)
      {
         try
         {
            if (itemAttr != null && !itemAttr.ReadOnly)
            {
               var registryView = Environment.Is64BitProcess ? RegistryView.Registry64 : RegistryView.Registry32;

               mKeyWrapper.SetValue(itemAttr.KeyRoot, registryView, itemAttr.KeyPath, itemAttr.KeyName, value, itemAttr.ValueType);
            }
         }
         catch (Exception)
         {
         }
      }

      protected bool KeyExists(RegistryKeyPath keyPath, RegistryKeyRoot keyRoot)
      {
         // The key path is the DescriptionAttribute text on the enum field; a field without one
         // yields an empty path.
         var attributes = (DescriptionAttribute[])keyPath.GetType().GetField(keyPath.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
         string name = attributes.Length > 0 ? attributes[0].Description : string.Empty;

         var hive = keyRoot == RegistryKeyRoot.HKCU ? RegistryHive.CurrentUser : RegistryHive.LocalMachine;
         var registryView = Environment.Is64BitProcess ? RegistryView.Registry64 : RegistryView.Registry32;
         return mKeyWrapper.KeyExists(hive, registryView, name);
      }

      protected ConfigItemAttribute GetConfigItemAttribute<T>(T item)
      {
         // The member is looked up by the item's ToString, so item must not be null; no matching
         // member or attribute gives null.
         var memInfo = item.GetType().GetMember(item.ToString());

         if (memInfo.Any())
         {
            var attrs = memInfo[0].GetCustomAttributes(typeof(ConfigItemAttribute), false);
            if (attrs.Any())
            {
               return attrs[0] as ConfigItemAttribute;
            }
         }

         return null;
      }

      private readonly IRegistryKeyWrapper mKeyWrapper;
   }
}
