/*
 * Declares an assembly-internal downloader that returns the output manifest XML and package
 * results as strings.
 */
using System.Threading.Tasks;
using SnagitCommonDotNet.Logging;

namespace SnagitCommonDotNet.Outputs.Utilities
{
  internal interface IOutputDownloader
  {
    Task<string> DownloadOutputManifestXmlAsync();

    Task<string> DownloadOutputPackageAsync(string url);
  }
}
