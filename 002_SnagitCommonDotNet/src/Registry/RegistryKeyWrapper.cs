/*
 * Passes calls straight to Microsoft.Win32.RegistryKey. A missing subkey never throws here:
 * GetValue returns defaultValue, SetValue writes nothing because it only opens the subkey writable
 * and never creates it, KeyExists reports false and GetSubKeyNames returns null.
 */
using Microsoft.Win32;

namespace SnagitCommonDotNet.Registry
{
   internal sealed class RegistryKeyWrapper : IRegistryKeyWrapper
   {
      public object GetValue(RegistryHive hive, RegistryView view, string path, string name, object defaultValue) => RegistryKey.OpenBaseKey(hive, view).OpenSubKey(path)?.GetValue(name, defaultValue) ?? defaultValue;

      public void SetValue(RegistryHive hive, RegistryView view, string path, string name, object value, RegistryValueKind kind) => RegistryKey.OpenBaseKey(hive, view).OpenSubKey(path, true)?.SetValue(name, value, kind);

      public bool KeyExists(RegistryHive hive, RegistryView view, string path) => RegistryKey.OpenBaseKey(hive, view)?.OpenSubKey(path) != null;

      public string[] GetSubKeyNames(RegistryHive hive, RegistryView view, string path) => RegistryKey.OpenBaseKey(hive, view).OpenSubKey(path)?.GetSubKeyNames();
   }
}
