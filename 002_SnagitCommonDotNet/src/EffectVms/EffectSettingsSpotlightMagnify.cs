/*
 * Settings for the spotlight and magnify effect: a magnification clamped to a fixed range, plus
 * dim, blur, drop shadow, canvas resizing and offsets. Apart from the clamping, each property is a
 * plain value raised through SetProperty.
 */
using System;

namespace SnagitCommonDotNet.EffectVms
{
	[Serializable]
	public class EffectSettingsSpotlightMagnify : EffectSettings
	{
		/// <summary>
		/// Bounds that apply to Magnification, whose default is the minimum.
		/// </summary>
		public const double MagnificationMin = 100;
		public const double MagnificationMax = 400;

		private double magnification = EffectSettingsSpotlightMagnify.MagnificationMin;

		public double Magnification
		{
			get => this.magnification;
			set
			{
				// Clamps before storing, so 50 stores 100 and 500 stores 400. A value that clamps
				// to the current magnification raises no change.
				value = Math.Min(Math.Max(EffectSettingsSpotlightMagnify.MagnificationMin, value), EffectSettingsSpotlightMagnify.MagnificationMax);
				this.SetProperty(ref this.magnification, value);
			}
		}

		/// <summary>
		/// Dim, Blur and both offsets are stored without any range check.
		/// </summary>
		private double dim;

		public double Dim
		{
			get => this.dim;
			set => this.SetProperty(ref this.dim, value);
		}

		private double blur;

		public double Blur
		{
			get => this.blur;
			set => this.SetProperty(ref this.blur, value);
		}

		private bool hasDropShadow;

		public bool HasDropShadow
		{
			get => this.hasDropShadow;
			set => this.SetProperty(ref this.hasDropShadow, value);
		}

		/// <summary>
		/// Defaults to true, while HasDropShadow defaults to false.
		/// </summary>
		private bool resizeCanvas = true;

		public bool ResizeCanvas
		{
			get => this.resizeCanvas;
			set => this.SetProperty(ref this.resizeCanvas, value);
		}

		private double horizontalOffset;

		public double HorizontalOffset
		{
			get => this.horizontalOffset;
			set => this.SetProperty(ref this.horizontalOffset, value);
		}

		private double verticalOffset;

		public double VerticalOffset
		{
			get => this.verticalOffset;
			set => this.SetProperty(ref this.verticalOffset, value);
		}
	}
}
