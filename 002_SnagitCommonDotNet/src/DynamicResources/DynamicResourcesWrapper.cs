/*
 * Looks up localized strings through a resolver built for the app's UI culture, and starts
 * resource downloads in the background through the injected downloader.
 */
using System.Threading.Tasks;
using SnagitCommonDotNet.Localization;

namespace SnagitCommonDotNet.DynamicResources
{
    public class DynamicResourcesWrapper : IDynamicResourcesWrapper
    {
	    private readonly global::DynamicResources.IResourceDownloader _resourceDownloader;
        private readonly global::DynamicResources.IDynamicResourceResolver _dynamicResourceResolver;

        public DynamicResourcesWrapper(ICultureRetriever cultureRetriever, global::DynamicResources.IResourceRepository resourceRepository, global::DynamicResources.IResourceDownloader resourceDownloader)
        {
            _resourceDownloader = resourceDownloader;
            // The culture is read once here, so later changes to the app's UI culture are not seen
            // by this resolver.
            _dynamicResourceResolver = new global::DynamicResources.DynamicResourceResolver(resourceRepository, cultureRetriever.GetCurrentAppUICulture());
        }

        public string GetResource(string resourceId, string defaultValue)
        {
            return _dynamicResourceResolver.GetResource(resourceId, defaultValue);
        }

        /// <summary>
        /// Runs DownloadResources on a background thread.
        /// </summary>
        public void DownloadResources()
        {
            // The Task is discarded, so the call returns at once and the caller neither waits for
            // the download nor observes its exceptions.
            Task.Run(DownloadResourcesRun);
        }

        private void DownloadResourcesRun()
        {
            _resourceDownloader.DownloadResources();
        }
    }
}
