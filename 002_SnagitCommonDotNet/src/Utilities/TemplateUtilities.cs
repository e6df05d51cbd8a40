using System.Windows;

namespace SnagitCommonDotNet.Utilities
{
	/// <summary>
	///     Contains template utilities that are used in multiple ui libraries
	/// </summary>
	public static class TemplateUtilities
	{
		/// <summary>
		///     Corner radius attached proper that forces the same radius to all four corners
		/// </summary>
		public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.RegisterAttached("CornerRadius",
			typeof(CornerRadius),
			typeof(TemplateUtilities),
			new PropertyMetadata(new CornerRadius(0)));

		/// <summary>
		/// Attached property setter and getter required by XAML for TemplateUtilities.CornerRadius.
		/// </summary>
		public static void SetCornerRadius(UIElement element, CornerRadius value)
		{
			element.SetValue(CornerRadiusProperty, value);
		}

		public static CornerRadius GetCornerRadius(UIElement element)
		{
			return (CornerRadius)element.GetValue(CornerRadiusProperty);
		}
	}
}
