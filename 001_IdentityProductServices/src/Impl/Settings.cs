/*
 * Supplies which OAuth login server to use. On first read it takes the "LoginServer" app setting
 * from the configuration file of the executing assembly, falls back to Live when the setting is
 * absent, and caches the result. Assigning Server replaces the cached value, and config is not
 * read again once a value is cached.
 */
using System.Configuration;
using ObsaDex.Logging;

namespace Identity.Product.Services.Impl
{
    using System.Reflection;

    /// <summary>
    /// Environment level utility application settings that let us switch between the different OAuth server environments we can connect to.
    /// </summary>
    internal static class Settings
    {
        private static AccountController.ServerEnum? _server;
        public static AccountController.ServerEnum Server
        {
            get
            {
                if (_server == null)
                {
                    var server = GetSetting("LoginServer");
                    // Enum.Parse is case-sensitive here. An unknown name throws and leaves _server
                    // null, so the next read tries again.
                    _server = server == null ? AccountController.ServerEnum.Live : (AccountController.ServerEnum) System.Enum.Parse(typeof (AccountController.ServerEnum), server.Value);
                }
                return (AccountController.ServerEnum)_server;
            }

            set
            {
                _server = value;
            }
        }

        private static KeyValueConfigurationElement GetSetting(string name)
        {
            // Opens the configuration of this assembly's own file location rather than that of the
            // host process.
            var loc = Assembly.GetExecutingAssembly().Location;
            var setting =  ConfigurationManager.OpenExeConfiguration(loc).AppSettings.Settings[name];
            // Every lookup logs the setting's name, its value or "(null)", and the path it came
            // from.
            Log.Info(name + " = " + (setting == null ? "(null)" :setting.Value) + " from " + loc, "Microsoft.RTP", "", 33);
            return setting;
        }
    }
}
