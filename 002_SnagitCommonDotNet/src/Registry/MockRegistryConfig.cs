using System;
using System.Collections.Generic;

namespace SnagitCommonDotNet.Registry
{
    /// <summary>
    /// A mock implementation of <see cref="IRegistryConfig"/> for unit testing with a RegistryConfig
    /// If a RegistryConfig method is called outside of a unit test, use <see cref="RegistryConfig"/> instead.
    /// </summary>
    public sealed class MockRegistryConfig : IRegistryConfig
    {
        /// <summary>
        /// Optional callback that decides KeyExists results. Null means every key is reported
        /// missing.
        /// </summary>
        private readonly Func<RegistryKeyPath, RegistryKeyRoot, bool> m_keyExistsCallbackFunc;

        /// <summary>
        /// The dictionaries start empty and are filled only through SetValue, so a test sees only
        /// the values it stored.
        /// </summary>
        private readonly Dictionary<BoolItem, bool> m_boolValues = new Dictionary<BoolItem, bool>();
        private readonly Dictionary<IntItem, int> m_intValues = new Dictionary<IntItem, int>();
        private readonly Dictionary<StringItem, string> m_stringValues = new Dictionary<StringItem, string>();


        /// <param name="keyExistsCallbackFunc">A function that is called when KeyExists is called</param>
        public MockRegistryConfig(Func<RegistryKeyPath, RegistryKeyRoot, bool> keyExistsCallbackFunc = null)
        {
            m_keyExistsCallbackFunc = keyExistsCallbackFunc;
        }

        /// <summary>
        /// Unset items give default: false, 0 or null. The registry-backed class passes
        /// string.Empty as its string fallback instead.
        /// </summary>
        private TPropType GetValueImpl<TItem, TPropType>(TItem item, Dictionary<TItem, TPropType> list)
        {
            if ( list == null )
            {
                return default;
            }

            list.TryGetValue(item, out TPropType result);
            return result;
        }

        #region IRegistryConfig implementation
        public bool GetValue(BoolItem item)
        {
            return GetValueImpl(item, m_boolValues);
        }

        public int GetValue(IntItem item)
        {
            return GetValueImpl(item, m_intValues);
        }

        public string GetValue(StringItem item)
        {
            return GetValueImpl(item, m_stringValues);
        }

        public void SetValue(BoolItem item, bool value)
        {
            // Writing the same item again replaces the earlier value.
            m_boolValues[item] = value;
        }

        public void SetValue(IntItem item, int value)
        {
            m_intValues[item] = value;
        }

        public void SetValue(StringItem item, string value)
        {
            m_stringValues[item] = value;
        }

        public bool KeyExists(RegistryKeyPath keyPath, RegistryKeyRoot keyRoot)
        {
            // Without a callback the answer is false.
            return m_keyExistsCallbackFunc?.Invoke(keyPath, keyRoot) ?? false;
        }
        #endregion
    }
}
