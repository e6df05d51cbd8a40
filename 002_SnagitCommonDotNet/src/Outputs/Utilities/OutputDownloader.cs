/*
 * Downloads output data over HTTP: the manifest as text from the controller's URL, and a package
 * as bytes saved to a temp file. Each call uses its own HttpClient.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace SnagitCommonDotNet.Outputs.Utilities
{
	internal class OutputDownloader : IOutputDownloader
	{
		private readonly IOutputController _outputController;

		public OutputDownloader(IOutputController outputController)
		{
			this._outputController = outputController;
		}

		public async Task<string> DownloadOutputManifestXmlAsync()
		{
			string manifestUrl = this._outputController.GetOutputManifestUrl();
			using (HttpClient httpClient = new HttpClient())
			{
				try
				{
					return await httpClient.GetStringAsync(manifestUrl);
				}
				catch (HttpRequestException)
				{
					// Only HTTP failures become an empty string; other exceptions reach the
					// caller.
					return string.Empty;
				}
			}
		}

		// Fetches the output package and saves it with the output package extension in a temp location.
		public async Task<string> DownloadOutputPackageAsync(string url)
		{
			try
			{
				using (HttpClient httpClient = new HttpClient())
				{
					byte[] outputData = await httpClient.GetByteArrayAsync(url);
					// GetTempFileName creates an empty .tmp file; the bytes are written there,
					// then the file is renamed to the package extension and that path is handed to
					// the caller.
					string tempFile = Path.GetTempFileName();
					File.WriteAllBytes(tempFile, outputData);

					string cfxFile = Path.ChangeExtension(tempFile, OutputInstaller.PackageExtension);
					File.Move(tempFile, cfxFile);

					return cfxFile;
				}
			}
			catch (HttpRequestException)
			{
				return string.Empty;
			}
		}
	}
}
