/*
 * Exception that carries one flag, set at construction and exposed read-only, telling whether the
 * plugin is newer.
 */
using System;

namespace SnagitCommonDotNet.Outputs
{
	[Serializable]
	class IncompatiblePluginException : Exception
	{
		private readonly bool m_PluginIsNewer;
		public bool PluginIsNewer => m_PluginIsNewer;

		public IncompatiblePluginException(bool pluginIsNewer)
		{
			m_PluginIsNewer = pluginIsNewer;
		}
	}
}
