using System;
using System.Windows.Media;

namespace SnagitCommonDotNet.Utilities
{
	/// <summary>
	/// Colour helpers for WPF colours, going through System.Drawing to get HSL values.
	/// </summary>
	public static class ColorUtil
	{
		#region Miscellaneous

		/// <summary>
		/// Adjusts the saturation of the <see cref="Color"/>. Will return a <see cref="Color"/> with the
		/// new <see cref="Color"/> values. The original values of <paramref name="color"/> are not modified.
		/// </summary>
		/// <param name="color">The <see cref="Color"/> whose saturation is being adjusted.</param>
		/// <param name="factor">The change in saturation. Can be in the range of 0-1.</param>
		/// <returns>The new <see cref="Color"/>.</returns>
		public static Color AdjustSaturation( Color color, double factor )
		{
			// Convert to HSL.
			HSL hsl = RGBToHSL( color );

			// Adjust the saturation.
			hsl.S *= Sanitize( factor );

			// Convert back to RGB based on the new Hue, Saturation and Luminance values.
			return HSLToRGB( hsl );
		}

		private static double Sanitize( double value )
		{
			const double max = 1d;
			const double min = 0d;

			// Clamps to 0..1, so saturation can only drop or stay the same: 1.5 acts as 1, and
			// -0.2 as 0.
			return Math.Min( Math.Max( value, min ), max );
		}

		/// <summary>
		/// Converts a <see cref="Color"/> in the RGB color space to the HSL/HSV color space.
		/// </summary>
		/// <param name="rgb">The RGB <see cref="Color"/>.</param>
		/// <returns>The HSL/HSV <see cref="Color"/>.</returns>
		/// <remarks>
		/// Algorithm provided by: http://en.wikipedia.org/wiki/HSV_color_space.
		/// </remarks>
		public static HSL RGBToHSL( Color rgb )
		{
			// Alpha is dropped here, and HSLToRGB always returns an opaque colour, so transparency
			// is lost.
			var color = System.Drawing.Color.FromArgb( rgb.R, rgb.G, rgb.B );
			// System.Drawing gives hue in degrees 0..360 and saturation and brightness in 0..1.
			// Brightness is the HSL lightness that HSLToRGB expects.
			return new HSL
			       {
				       H = color.GetHue(), S = color.GetSaturation(), L = color.GetBrightness()
			       };
		}

		/// <summary>
		/// Converts a <see cref="Color"/> in the HSL/HSV color space to the RGB color space.
		/// </summary>
		/// <param name="hsl">The HSL/HSV <see cref="Color"/>.</param>
		/// <returns>The RGB <see cref="Color"/>.</returns>
		/// <remarks>
		/// Algorithm provided by: http://en.wikipedia.org/wiki/HSV_color_space.
		/// </remarks>
		public static Color HSLToRGB( HSL hsl )
		{
			// Example: L 0.5, S 1, H 120 gives chroma 1, hueDivided 2, intermediate 0 and
			// lightnessBase 0, so the result is pure green (0, 255, 0).
			double chroma         = ( 1 - Math.Abs( ( 2 * hsl.L ) - 1 ) ) * hsl.S;
			double hueDivided     = ( hsl.H / 60d );
			double intermediate   = chroma * ( 1d - Math.Abs( ( hueDivided % 2d ) - 1d ) );
			Tuple< double, double, double > rgbProtoValues = GetRgbFromHsl( chroma, hueDivided, intermediate );
			double lightnessBase = hsl.L - ( chroma / 2 );

			// With H, S and L in range, each sum stays within 0..1, so the byte cast cannot
			// overflow.
			return new Color
			       {
				       A = byte.MaxValue,
				       R = (byte)Math.Round( ( rgbProtoValues.Item1 + lightnessBase ) * byte.MaxValue ),
				       G = (byte)Math.Round( ( rgbProtoValues.Item2 + lightnessBase ) * byte.MaxValue ),
				       B = (byte)Math.Round( ( rgbProtoValues.Item3 + lightnessBase ) * byte.MaxValue )
			       };
		}

		private static Tuple< double, double, double > GetRgbFromHsl( double chroma, double hueDivided, double intermediate )
		{
			var rgbProtoValues = Tuple.Create( 0d, 0d, 0d );
			// Sector edges overlap, so an exact edge takes the earlier branch. A hueDivided
			// outside 0..6 leaves all three at zero, giving a grey equal to lightnessBase.
			if( 0 <= hueDivided && hueDivided <= 1 )
			{
				rgbProtoValues = Tuple.Create( chroma, intermediate, 0.0 );
			}
			else if( 1 <= hueDivided && hueDivided <= 2 )
			{
				rgbProtoValues = Tuple.Create( intermediate, chroma, 0.0 );
			}
			else if( 2 <= hueDivided && hueDivided <= 3 )
			{
				rgbProtoValues = Tuple.Create( 0.0, chroma, intermediate );
			}
			else if( 3 <= hueDivided && hueDivided <= 4 )
			{
				rgbProtoValues = Tuple.Create( 0.0, intermediate, chroma );
			}
			else if( 4 <= hueDivided && hueDivided <= 5 )
			{
				rgbProtoValues = Tuple.Create( intermediate, 0.0, chroma );
			}
			else if( 5 <= hueDivided && hueDivided <= 6 )
			{
				rgbProtoValues = Tuple.Create( chroma, 0.0, intermediate );
			}
			return rgbProtoValues;
		}

		#endregion
	}
}
