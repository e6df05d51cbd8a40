namespace SnagitCommonDotNet.Registry
{
    /// <summary>
    /// Typed access to the registry values declared by BoolItem, IntItem and StringItem; each
    /// overload takes its name, kind, default and root from the member's ConfigItem attribute.
    /// </summary>
    public interface IRegistryConfig
    {
        /// <summary>
        /// Returns the declared default when the value is absent.
        /// </summary>
        bool GetValue(BoolItem item);

        /// Get an integer value from the registry.
        int GetValue(IntItem item);

        /// Get a string value from the registry.
        string GetValue(StringItem item);

        /// Set a bool in the registry to the specified value.
        void SetValue(BoolItem item, bool value);
        
        /// Set an integer in the registry to the specified value.
        void SetValue(IntItem item, int value);
     
        /// Set a string in the registry to the specified value.
        void SetValue(StringItem item, string value);
        
        /// <summary>
        /// Method to check if a registry key exists
        /// </summary>
        /// <param name="keyPath">String value that represents the key path</param>
        bool KeyExists(RegistryKeyPath keyPath, RegistryKeyRoot keyRoot);
    }
}
