using WPFCommonViewModel.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace SnagitCommonDotNet.EffectVms
{
	/// <summary>
	/// The base user control for the different effect settings
	/// </summary>
	public class EffectPopupContents : UserControl
	{
		/// <summary>
		/// Inherits, so nested elements in a popup see the same preview context without each
		/// setting it.
		/// </summary>
		public static readonly DependencyProperty EffectPreviewContextProperty = DependencyProperty.Register(
			"EffectPreviewContext",
			typeof(ViewModelBase),
			typeof(EffectPopupContents),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

		/// <summary>
		/// Gets or sets the ViewModel that it is previewing
		/// </summary>
		public ViewModelBase EffectPreviewContext
		{
			get => (ViewModelBase) GetValue(EffectPreviewContextProperty);
			set => SetValue(EffectPreviewContextProperty, value);
		}
	}
}
