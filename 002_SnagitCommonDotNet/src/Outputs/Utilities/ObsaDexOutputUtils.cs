using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Utilities;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace SnagitCommonDotNet.Outputs.Utilities
{
	internal sealed class ObsaDexOutputUtils : IObsaDexOutputUtils
	{
		private readonly IThreadSafeFeatureProvider _featureProvider;
		private readonly ISnagitPaths _snagitPaths;

		public ObsaDexOutputUtils(IThreadSafeFeatureProvider featureProvider, ISnagitPaths snagitPaths)
		{
			this._featureProvider = featureProvider;
			this._snagitPaths = snagitPaths;
		}

		// Parses the .ico file for a particular output and returns a BitmapSource.
		private static BitmapSource CreateIcon(string filename)
		{
			try
			{
				using (FileStream iconStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
				{
					// Do this so that we can properly close the stream. PreservePixelFormat is necessary,
					// because otherwise pixel formats like 8bpp silently get rounded to 32bpp.
					IconBitmapDecoder decoder = new IconBitmapDecoder(
						iconStream,
						BitmapCreateOptions.PreservePixelFormat,
						BitmapCacheOption.OnLoad);

					// Frames are ranked by pixel area, largest first. For example, a 48x48 frame
					// (2304) comes before a 32x32 frame (1024), so the biggest frame is returned.
					var orderedFrames = decoder.Frames
												.OrderByDescending(item => item.Width * item.Height)
												.ToList();
					return orderedFrames.Count > 0 ? orderedFrames[0] : null;
				}
			}
			catch
			{
				// Any failure to open or decode the file yields null, the same as having no icon.
				return null;
			}
		}

		#region IObsaDexOutputUtils Members

		// Return the icon image for a ObsaDexOutput output
		public BitmapSource GetIconForOutput(ObsaDexOutput output)
		{
			// A null output, an unknown id or a missing file all end in null.
			if (output != null)
			{
				string filename = this.GetIconLocationForOutput(output.Id);

				if (File.Exists(filename))
				{
					return CreateIcon(filename);
				}
			}

			return null;
		}

		public string GetIconLocationForOutput(string outputId)
		{
			// Ids match ignoring case, and the first matching module wins.
			var foundOutput = this._featureProvider.GetModules<ObsaDexOutput>().FirstOrDefault(x => string.Equals(x.Id, outputId, System.StringComparison.OrdinalIgnoreCase));

			if (foundOutput != null)
			{
				return Path.Combine(this._snagitPaths.OutputInstallDirectory, foundOutput.PluginId, "");
			}

			return string.Empty;
		}

		// Checks to see if Snagit can use a particular architecture version
		public bool SnagitCanUseThisArchitectureVersion(Version architectureVersion, out bool pluginIsNewer)
		{
            Version snagitArchitectureVersion = Version.Parse("");
			pluginIsNewer = (architectureVersion > snagitArchitectureVersion);
			// A plugin is usable only when its major version equals the app's and it is not newer.
			// With an app version of 2.3, plugin 2.1 is usable, while plugin 3.0 is rejected and
			// also sets pluginIsNewer.
			return (snagitArchitectureVersion.Major == architectureVersion.Major && snagitArchitectureVersion >= architectureVersion);
		}
		#endregion
	}
}
