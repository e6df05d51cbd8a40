using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Threading.Tasks;
using SnagitCommonDotNet.Outputs.Utilities;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Composition.Catalogs;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace SnagitCommonDotNet.Outputs.Resolver
{
	/// <summary>
	/// This class leverages a <see cref="IThreadSafeFeatureProvider"/> to resolve features.
	/// </summary>
	internal class FeatureResolver : IFeatureResolver
	{
		private readonly IThreadSafeFeatureProvider m_FeatureProvider;

		/// <inheritdoc />
		public FeatureResolver(IThreadSafeFeatureProvider featureProvider)
		{
			m_FeatureProvider = featureProvider;
		}

		/// <inheritdoc />
		public async Task ResolveFeaturesInDirectoriesAsync(IEnumerable<string> directories)
		{
			// Filled only inside the background task and read after the await, so the list is
			// never touched by two threads at once.
			var features = new List<IFeature>();

			//MEF will hang the UI if we don't do this in a separate task.
			//The use of the Task is due to the delay loading of many system assemblies.
			await Task.Run(() =>
			{
				foreach (var directory in directories)
				{
					features.AddRange(ResolveFeatures(directory));
				}
			});

			// Runs back on the caller's context after the await, so initialisation and the
			// ModulesAdded event happen there rather than on the pool thread.
			m_FeatureProvider.AddFeatures(features);
		}

		/// <inheritdoc />
		public async Task ResolveFeaturesInDirectoryAsync(string directory)
		{
			var features = new List<IFeature>();

			//MEF will hang the UI if we don't do this in a separate task.
			//The use of the Task is due to the delay loading of many system assemblies.
			await Task.Run(() => features.AddRange(ResolveFeatures(directory)));

			m_FeatureProvider.AddFeatures(features);
		}

		/// <summary>
		/// Each directory gets its own catalog and container; a directory that yields no plugin
		/// contributes an empty list, not null.
		/// </summary>
		private static IEnumerable<IFeature> ResolveFeatures(string directory)
		{
			//We wrote this MEF wrapper class because we cannot use [Import] in this class for testing purposes.
			var mefWrapper = new MefWrapper();

			//ToList to evaluate full enumeration right away so we don't trigger evaluation in the ui thread
			return mefWrapper.ResolveFeaturesInDirectory(directory).ToList();
		}
	}

	/// <summary>
	/// Narrows a plugin folder's files to the single main plugin DLL named by its metadata.
	/// </summary>
	internal sealed class PluginFilter : ICatalogFilter
	{
		public IEnumerable<string> FilterFiles(IEnumerable<string> filePaths)
		{
			try
			{
				var pluginMetadataReader = new PluginMetadataReader(filePaths);
				var mainPluginFilePath = pluginMetadataReader.GetMainPluginDllPath();

				return new[]
				{
					mainPluginFilePath
				};
			}
			catch
			{
				// Any failure reading the metadata excludes the whole folder instead of failing
				// resolution for every directory.
				return new List<string>();
			}
		}
	}

	internal sealed class MefWrapper
	{
		//Had to wrap this code here as we cannot test due to the import attribute
		[ImportMany(typeof(IFeature))]
		#pragma warning disable 649
		private IEnumerable<IFeature> m_ExtensionContainers;

		public IEnumerable<IFeature> ResolveFeaturesInDirectory(string directory)
		{
			using (var catalog = new FilteredDirectoryCatalog(directory, new PluginFilter()))
			using (var container = new CompositionContainer(catalog))
			{
				// Composition must finish before the catalog and container are disposed at the end
				// of the using block.
				container.ComposeParts(this);

				// The field stays null if composition never assigns it, so callers always get a
				// non-null sequence.
				return m_ExtensionContainers ?? new List<IFeature>();
			}
		}
	}
}
