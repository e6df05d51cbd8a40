/*
 * Reads and writes the server environment as an integer in the registry configuration, converting
 * to and from the ServerEnvironment enum.
 */
using SnagitCommonDotNet.Registry;

namespace SnagitCommonDotNet.ObsaDexServerEnvironment
{
    public class ServerEnvironmentManager : IServerEnvironmentManager
    {
        private IRegistryConfig registryConfig;

        public ServerEnvironmentManager(IRegistryConfig registryConfig)
        {
            this.registryConfig = registryConfig;
        }

        public ServerEnvironment GetServerEnvironment()
        {
            return (ServerEnvironment)registryConfig.GetValue(IntItem.ServerEnvironment);
        }

        public void SetServerEnvironment(ServerEnvironment serverEnvironment)
        {
            registryConfig.SetValue(IntItem.ServerEnvironment, (int)serverEnvironment);
            // Every call also turns on the debug flag. The cast on read does not check that the
            // stored number is a defined enum value.
            registryConfig.SetValue(BoolItem.ServerEnvironmentDebug, true);
        }
    }
}
