/*
 * Registry-backed settings access. Each public method looks up the enum item's ConfigItemAttribute
 * and passes it to the shared base class, together with a fallback value for reads: false,
 * string.Empty or 0.
 */
namespace SnagitCommonDotNet.Registry
{
    /// <inheritdoc cref="IRegistryConfig" />
    internal sealed class RegistryConfigImpl : RegistryConfigItemBase, IRegistryConfig
    {
        /// <summary>
        /// The key wrapper goes to the base class, which does the actual registry access.
        /// </summary>
        public RegistryConfigImpl(IRegistryKeyWrapper keyWrapper) : base(keyWrapper)
        {
        }

        #region IRegistryConfig impl
        public bool GetValue(BoolItem item)
        {
            // False goes to the base read as the fallback for bool items.
            return GetValue(GetConfigItemAttribute(item), false);
        }

        public string GetValue(StringItem item)
        {
            // Strings use string.Empty as the fallback, not null.
            return GetValue(GetConfigItemAttribute(item), string.Empty);
        }

        public int GetValue(IntItem item)
        {
            return GetValue(GetConfigItemAttribute(item), 0);
        }

        public void SetValue(BoolItem item, bool value)
        {
            SetValue(GetConfigItemAttribute(item), value);
        }

        public void SetValue(IntItem item, int value)
        {
            SetValue(GetConfigItemAttribute(item), value);
        }

        public void SetValue(StringItem item, string value)
        {
            SetValue(GetConfigItemAttribute(item), value);
        }

        public bool KeyExists(RegistryKeyPath keyPath, RegistryKeyRoot keyRoot)
        {
            // Calls base explicitly so the call goes to the base class method rather than back
            // into this one.
            return base.KeyExists(keyPath, keyRoot);
        }
        #endregion
    }
}
