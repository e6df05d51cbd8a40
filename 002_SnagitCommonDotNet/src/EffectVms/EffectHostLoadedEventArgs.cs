using System;

namespace SnagitCommonDotNet.EffectVms
{
	/// <summary>
	/// Event Args holding information about loaded EffectPreviewHost
	/// </summary>
	public class EffectHostLoadedEventArgs : EventArgs
	{
		/// <summary>
		/// effectToPreview can be null when the host's DataContext is not EffectSettings.
		/// </summary>
		public EffectHostLoadedEventArgs(EffectSettings effectToPreview)
		{
			EffectToPreview = effectToPreview;
		}

		/// <summary>
		/// The model that is being previewed
		/// </summary>
		public EffectSettings EffectToPreview { get; private set; }
	}
}
