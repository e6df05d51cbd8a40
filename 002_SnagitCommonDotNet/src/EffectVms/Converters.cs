/*
 * Three WPF value converters for effect settings bindings: one shifts direction indices around
 * TopCenter, one maps an EdgeType to a corner glyph from a XAML resource dictionary, and one
 * copies channels between InteropColor and the media Color struct. Each works on its own, and only
 * the direction and color converters support ConvertBack.
 */
using WPFCommonControls;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace SnagitCommonDotNet.EffectVms
{
	[ValueConversion(typeof(int), typeof(Direction))]
	internal class DirectionsRemoveCenterConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The value must be a boxed int, and anything else throws on the unbox. Inputs at or
			// above TopCenter come back one lower, so TopCenter's own value maps to the value just
			// below it.
			var direction = (Direction)(int)value;
			if (direction >= Direction.TopCenter)
			{
				return (int)direction - 1;
			}
			return (int)direction;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var direction = (Direction)(int)value;
			if (direction >= Direction.TopCenter)
			{
				// Adds one back to inputs at or above TopCenter and returns the result as a
				// Direction, whereas Convert returns an int.
				return direction + 1;
			}
			return direction;
		}
	}

	[ValueConversion(typeof(EdgeType), typeof(ControlTemplate))]
	internal class EdgeTypeToGlyphConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!(value is EdgeType))
			{
				return null;
			}
			// The glyph dictionary is loaded anew on each call. A value that is not an EdgeType,
			// or an EdgeType without a case below, yields null.
			ResourceDictionary dict =
				new ResourceDictionary { Source = new Uri("/DynamicResources;component/EdgeCornerGlyphDictionary.xaml", UriKind.RelativeOrAbsolute) };
			var edge = (EdgeType)value;
			switch (edge)
			{
				case EdgeType.Torn:
					return dict["TornEdgeCornerGlyph"];
				case EdgeType.Wave:
					return dict["WaveEdgeCornerGlyph"];
				case EdgeType.Saw:
					return dict["SawEdgeCornerGlyph"];
				case EdgeType.Sharktooth:
					return dict["SharkToothEdgeCornerGlyph"];
				case EdgeType.Fade:
					return dict["FadeEdgeCornerGlyph"];
				case EdgeType.Bevel:
					return dict["BevelEdgeCornerGlyph"];
			}
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}

namespace SnagitCommonDotNet.EffectVms
{
	/// <summary>
	/// Converter to take values between the interop color struct and the media Color struct
	/// </summary>
	internal sealed class InteropColorToMediaColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!(value is InteropColor color))
			{
				// Input that is not an InteropColor yields a default Color rather than null, and
				// ConvertBack likewise returns a default InteropColor.
				return new Color();
			}
			return new Color
			{
				A = (byte)color.Alpha,
				R = (byte)color.Red,
				G = (byte)color.Green,
				B = (byte)color.Blue
			};
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!(value is Color color))
			{
				return new InteropColor();
			}
			return new InteropColor
			{
				Alpha = color.A,
				Red = color.R,
				Green = color.G,
				Blue = color.B
			};
		}
	}
}
