/*
 * Static facade so callers can read and write registry settings without being given an
 * IRegistryConfig. Each method forwards to one implementation resolved from the dependency
 * container.
 */
using System.Diagnostics.CodeAnalysis;

namespace SnagitCommonDotNet.Registry
{
    /// <inheritdoc cref="IRegistryConfig" />
    [SuppressMessage("ReSharper", "MemberCanBeMadeStatic.Global", Justification = "The static class wraps the actual IRegistryConfig implementation")]
    public static class RegistryConfig
    {
        private static IRegistryConfig s_registryConfig;
        /// <summary>
        /// Resolved lazily on first use and then cached for the process lifetime. A test
        /// registering a mock must do so before the first call, and later registrations are
        /// ignored.
        /// </summary>
        private static IRegistryConfig Config => s_registryConfig ?? (s_registryConfig = ObsaDex.DependencyInjection.Dependency.DependencyContainer.Resolve<IRegistryConfig>());

        #region IRegistryConfig implementation

        /// <summary>
        /// Each facade method forwards unchanged, so its behaviour, including for unset items, is
        /// the resolved implementation's.
        /// </summary>
        public static bool GetValue(BoolItem item)
        {
            return Config.GetValue(item);
        }

        public static int GetValue(IntItem item)
        {
            return Config.GetValue(item);
        }

        public static string GetValue(StringItem item)
        {
            return Config.GetValue(item);
        }

        public static void SetValue(BoolItem item, bool value)
        {
            Config.SetValue(item, value);
        }

        public static void SetValue(IntItem item, int value)
        {
            Config.SetValue(item, value);
        }

        public static void SetValue(StringItem item, string value)
        {
            Config.SetValue(item, value);
        }

        public static bool KeyExists(RegistryKeyPath keyPath, RegistryKeyRoot keyRoot)
        {
            return Config.KeyExists(keyPath, keyRoot);
        }
        #endregion
    }
}
