/*
 * Wraps registry access addressed by hive, view, subkey path and value name: a read given a
 * fallback object, a write with an explicit RegistryValueKind, a key existence check and subkey
 * listing. Each call names its RegistryView, so the 32-bit or 64-bit view is chosen per call.
 */
using Microsoft.Win32;

namespace SnagitCommonDotNet.Registry
{
    public interface IRegistryKeyWrapper
    {
        object GetValue(
            RegistryHive hive, RegistryView view,
            string path, string name,
            object defaultValue
        );

        void SetValue(
            RegistryHive hive, RegistryView view,
            string path, string name,
            object value, RegistryValueKind kind
        );

        bool KeyExists(
            RegistryHive hive, RegistryView view,
            string path
        );

        string[] GetSubKeyNames(
            RegistryHive hive, RegistryView view,
            string path
        );
    }
}
