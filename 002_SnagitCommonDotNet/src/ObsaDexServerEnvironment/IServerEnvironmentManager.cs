/*
 * Reads and stores which server environment, Dev, Stage or Live, is selected.
 */
namespace SnagitCommonDotNet.ObsaDexServerEnvironment
{
    public interface IServerEnvironmentManager
    {
        ServerEnvironment GetServerEnvironment();

        void SetServerEnvironment(ServerEnvironment serverEnvironment);
    }
}
