/*
 * Attribute placed on fields that records a registry value's name, kind, default, hive, key path
 * and read-only flag. The short constructor turns a RegistryKeyPath enum member into its
 * Description text and then chains to the full constructor. The full constructor maps the
 * RegistryKeyRoot choice onto a RegistryHive.
 */
using System;
using System.ComponentModel;
using Microsoft.Win32;

namespace SnagitCommonDotNet.Registry
{
    /// <summary> Describes where and how a configuration item is stored in the registry </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ConfigItemAttribute : Attribute
    {
        public string KeyName { get; private set; }

        public RegistryValueKind ValueType { get; private set; }

        public object DefaultValue { get; private set; }

        public RegistryHive KeyRoot { get; private set; }

        public string KeyPath { get; private set; }

        public bool ReadOnly { get; private set; }

        /// <summary>
        /// The defaults are the HKLM root and the SnagitVersion path. The path enum is resolved
        /// through GetDescription before the chained constructor runs.
        /// </summary>
        public ConfigItemAttribute(string keyName, RegistryValueKind valueType, object defaultValue, RegistryKeyRoot keyRoot = RegistryKeyRoot.HKLM, RegistryKeyPath keyPath = RegistryKeyPath.SnagitVersion, bool readOnly = false)
            : this(keyName, valueType, defaultValue, keyRoot, GetDescription(keyPath), readOnly)
        {
        }

        public ConfigItemAttribute(string keyName, RegistryValueKind valueType, object defaultValue, RegistryKeyRoot keyRoot, string keyPath, bool readOnly)
        {
            KeyName = keyName;
            ValueType = valueType;
            DefaultValue = defaultValue;

            // Only HKLM maps to LocalMachine. HKCU and any other value, including undefined casts,
            // map to CurrentUser.
            switch (keyRoot)
            {
                case RegistryKeyRoot.HKLM:
                    KeyRoot = RegistryHive.LocalMachine;
                    break;
                case RegistryKeyRoot.HKCU:
                default:
                    KeyRoot = RegistryHive.CurrentUser;
                    break;
            }

            KeyPath = keyPath;
            ReadOnly = readOnly;
        }

        private static string GetDescription(RegistryKeyPath keyPath)
        {
            // Reflection reads the DescriptionAttribute on the enum member's field. A value that
            // is not a named member makes GetField return null, and the GetCustomAttributes call
            // on it then throws.
            var attributes = (DescriptionAttribute[])keyPath.GetType().GetField(keyPath.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            // A member without Description yields an empty key path rather than throwing.
            if (attributes.Length == 0)
            {
                return string.Empty;
            }

            return attributes[0].Description;
        }
    }
}
