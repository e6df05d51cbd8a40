using System;
using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework;

namespace SnagitCommonDotNet.Outputs.Resolver
{
	/// <summary>
	/// EventArgs for the ModulesAdded event.
	/// </summary>
	public class ModulesAddedEventArgs : EventArgs
	{
		/// <summary>
		/// The caller's list is kept as is, not copied, so later changes to it show through
		/// Modules.
		/// </summary>
		private readonly List<IFeatureModule> m_Modules;

		/// <summary>
		/// ModulesAddedEventArgs.
		/// </summary>
		/// <param name="modules">List of new IFeatureModules that were added</param>
		public ModulesAddedEventArgs(List<IFeatureModule> modules)
		{
			m_Modules = modules;
		}

		/// <summary>
		/// List of new IFeatureModules that were added.
		/// </summary>
		public List<IFeatureModule> Modules => m_Modules;
	}
}
