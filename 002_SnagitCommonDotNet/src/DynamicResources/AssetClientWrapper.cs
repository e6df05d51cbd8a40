using ObsaDex.CloudServices.Api.Clients.AssetService;

namespace SnagitCommonDotNet.DynamicResources
{
    /// <summary>
    /// Asset client whose domain template follows the current server environment.
    /// </summary>
    public class AssetClientWrapper : AssetClient
    {
        public AssetClientWrapper(SnagitCommonDotNet.ObsaDexServerEnvironment.IServerEnvironmentManager environmentManager)
            : base(GetAssetConfig(environmentManager.GetServerEnvironment()), new System.Net.Http.HttpClient(), false)
        {
        }

        private static ObsaDex.CloudServices.Api.Clients.AssetService.AssetConfig GetAssetConfig(SnagitCommonDotNet.ObsaDexServerEnvironment.ServerEnvironment env)
        {
            // The {0} stays in the string for AssetConfig to fill; any environment other than QA
            // or Stage uses the production domain. Dev is the QA environment (as in AssetStoreUri).
            string serverDomainName = "service.{0}.cloud.example";
            serverDomainName = (env == ObsaDexServerEnvironment.ServerEnvironment.Dev) ? "qa-service.{0}.cloud.example" : serverDomainName;
            serverDomainName = (env == ObsaDexServerEnvironment.ServerEnvironment.Stage) ? "stage-service.{0}.cloud.example" : serverDomainName;

            return new AssetConfig(serverDomainName);
        }
    }
}
