/*
 * Stores loaded features, initializes each one with a single app context built from the plugin,
 * sign-in and protocol contexts, and hands out their modules. AddFeatures appends to the shared
 * list under m_SyncRoot and then raises ModulesAdded with the modules of only the newly added
 * features. GetModules<T> reads that list under the same lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace SnagitCommonDotNet.Outputs.Resolver
{
	/// <inheritdoc />
	public sealed class ThreadSafeFeatureProvider : IThreadSafeFeatureProvider
	{
		/// <inheritdoc />
		public event EventHandler<ModulesAddedEventArgs> ModulesAdded;

		private readonly List<IFeature> m_ExtensionFeatures = new List<IFeature>();
		private readonly object m_SyncRoot = new object();
		private readonly IAppContextProvider m_AppContextProvider;

		/// <inheritdoc />
		public ThreadSafeFeatureProvider(IPluginContext pluginContext, ISignInContext<OAuthAuthenticationInfo> signInContext, IProtocolContext protocolContext)
		{
			var provider = new ObsaDex.ExtensibilityFramework.Composition.AppContextProvider();
			provider.Add(pluginContext);
			provider.Add(signInContext);
			provider.Add(protocolContext);
			m_AppContextProvider = provider;
		}

		/// <inheritdoc />
		public void AddFeatures(IEnumerable<IFeature> features)
		{
			// Enumerates the input once, so the same feature objects are initialized, stored and
			// queried for modules below.
			var featureList = features.ToList();
			foreach (var feature in featureList)
			{
				feature.Initialize(m_AppContextProvider);
				lock (m_SyncRoot)
				{
					m_ExtensionFeatures.Add(feature);
				}
			}

			// Unlike GetModules<T>, this also takes modules from features whose IsEnabled is
			// false.
			var modulesToReturn = featureList.SelectMany(x => x.GetModules()).ToList();

			ModulesAdded?.Invoke(this, new ModulesAddedEventArgs(modulesToReturn));
		}

		/// <inheritdoc />
		public IReadOnlyList<T> GetModules<T>() where T : IFeatureModule
		{
			// The list is built under the lock and returned as a new list, so later AddFeatures
			// calls don't change what the caller holds.
			var modules = new List<T>();
			lock (m_SyncRoot)
			{
				foreach (var feature in m_ExtensionFeatures.Where(feature => feature.IsEnabled))
				{
					modules.AddRange(feature.GetModules().OfType<T>());
				}
			}

			return modules;
		}
	}
}
