/*
 * Provides a font picker combo box whose items come from a resolved font utility: a recent-fonts
 * section and an all-fonts section, each under a header item. On first load it hooks events,
 * builds the items, then two-way binds SelectedFont to SelectedIndex through FontIndexConverter.
 * Opening the drop-down records the current font and rebinds the index quietly. Closing it adds a
 * newly chosen font to the recent list and saves it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SnagitCommonDotNet.Utilities;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNetRes;
using System.Windows.Threading;

namespace SnagitCommonDotNet.Controls
{
	/// <summary>
	/// Converter that converts between strings and int.
	/// 
	/// The string is the value that will be in the IDocumentStyle
	/// The int is the index of the item inside the combo box.
	/// </summary>
	public class FontIndexConverter : IValueConverter
	{
		public FontIndexConverter(ItemCollection collection)
		{
			m_collection = collection;
		}

		public object Convert(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			// A null or empty name maps to -1, meaning no selection, which is also what
			// SelectedFont's "" default yields.
			if (value == null || (string) value == string.Empty)
				return -1;

			var font = (string) value;
			// The headers and recent fonts sit ahead of the full list in Items, so a recent font
			// resolves to its first position. For example, recent [Arial] gives Items [header,
			// Arial, header, …] and index 1.
			return m_collection.IndexOf(font);
		}

		public object ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			var index = (int) value;
			// Index -1 means nothing is selected and is written back as an empty name.
			if (index == -1)
				return string.Empty;

			return m_collection[index];
		}

		private readonly ItemCollection m_collection;
	}

	public class RecentFontVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			if (value == null)
			{
				return Visibility.Collapsed;
			}

			// This is bound to the recent list's Count, so the recent header shows only when at
			// least one recent font exists.
			return (int) value <= 0 ? Visibility.Collapsed : Visibility.Visible;
		}

		public object ConvertBack(object value, Type targetType, object parameter,
								System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// WPF control that shows a list of fonts
	/// </summary>
    public class FontComboBox : ComboBox
	{
		public static readonly DependencyProperty SelectedFontProperty;
		static FontComboBox()
		{
			SelectedFontProperty = DependencyProperty.Register(
				"SelectedFont",
				typeof(string),
				typeof(FontComboBox), new PropertyMetadata(""));

			DefaultStyleKeyProperty.OverrideMetadata(typeof(FontComboBox), new FrameworkPropertyMetadata(typeof(FontComboBox)));
		}

		private readonly IFontUtils m_fontUtils = Dependency.DependencyContainer?.Resolve<IFontUtils>();

		public FontComboBox()
		{
			Loaded += HandleLoaded;
		}

		private void HandleLoaded(object sender, RoutedEventArgs e)
		{
			Loaded -= HandleLoaded; // only do this once

			this.DropDownOpened += HandleDropDownOpened;
			this.DropDownClosed += HandleDropDownClosed;
			this.SelectionChanged += HandleSelectionChanged;

			// A null source subscribes to the static event. The weak manager keeps this
			// subscription from holding the control alive, and each raise rebuilds the items.
			WeakEventManager<FontUtils, EventArgs>.AddHandler(null, nameof(FontUtils.AvailableFontFamiliesChanged), HandleFontFamiliesChanged);
			PopulateListBox();

			var binding = new Binding("SelectedFont")
			{
				Converter = new FontIndexConverter(Items),
				Source = this,
				Mode = BindingMode.TwoWay
			};

			// The binding is set after PopulateListBox so the first conversion searches filled
			// Items. The converter keeps the Items collection itself, so it also sees later
			// rebuilds.
			BindingOperations.SetBinding(this, SelectedIndexProperty, binding);
		}

		private void HandleFontFamiliesChanged(object sender, EventArgs e)
		{
			PopulateListBox();
		}

		private void PopulateListBox()
		{
			var recentFontItem = new ComboBoxItem()
			{
				Content = SnagitCommonDotNetRes.Resources.FontComboRecentFonts,
				Style = (Style)FindResource("FontComboRecentHeaderStyle")
			};

			BindingOperations.SetBinding(recentFontItem, VisibilityProperty, new Binding(nameof(m_fontUtils.RecentFontFamilies) + ".Count")
			{
				Source = m_fontUtils,
				Converter = new RecentFontVisibilityConverter()
			});

			var recentFonts = new CollectionContainer();

			BindingOperations.SetBinding(recentFonts, CollectionContainer.CollectionProperty, new Binding(nameof(m_fontUtils.RecentFontFamilies))
			{
				Source = m_fontUtils
			});

			var headerItem = new ComboBoxItem()
			{
				Content = SnagitCommonDotNetRes.Resources.FontComboAllFonts,
				Style = (Style)FindResource("FontComboItemGroupStyle")
			};

			var container = new CollectionContainer();

			BindingOperations.SetBinding(container, CollectionContainer.CollectionProperty, new Binding(nameof(m_fontUtils.AvailableFontFamilies))
			{
				Source = m_fontUtils
			});

			// Order matters to FontIndexConverter's indexes: recent header, recent fonts,
			// all-fonts header, then all fonts.
			ItemsSource = new CompositeCollection()
			{
				recentFontItem,
				recentFonts,
				headerItem,
				container
			};
		}

		void HandleSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (m_isInDropDown == false)
			{
				FontSelected?.Invoke(sender, EventArgs.Empty);
			}
		}

		private void HandleDropDownClosed(object sender, EventArgs e)
		{
			// ContextIdle queues AddRecentFont behind the dispatcher's higher-priority pending
			// work, so SelectedItem is read after the close is processed.
			Dispatcher.BeginInvoke(new Action(AddRecentFont), DispatcherPriority.ContextIdle);
		}

		private void AddRecentFont()
		{
			var currentSelectedFont = this.SelectedItem as string;

			// A font is added only if it differs from the one selected when the drop-down opened,
			// so opening and closing without a change adds nothing.
			if (currentSelectedFont != m_selectedFontWhenDropDownWasOpened)
			{
				m_fontUtils?.RecentFontFamilies?.Add(currentSelectedFont);
				FontUtils.SaveRecentFonts();
			}
		}

		void HandleDropDownOpened(object sender, EventArgs e)
		{
			// The flag is set only around the synchronous rebind, so FontSelected is muted just
			// for the selection changes that the rebind causes.
			m_selectedFontWhenDropDownWasOpened = this.SelectedItem as string;
			m_isInDropDown = true;
			RefresSelectedIndex();
			m_isInDropDown = false;
		}

		private void RefresSelectedIndex()
		{
			var selectedIndexBinding = BindingOperations.GetBinding(this, SelectedIndexProperty);

			if (selectedIndexBinding != null)
			{
				// Refresh the binding so that the control that is broken - it will refresh the 
				// recent fonts list only having 1 item visible
				BindingOperations.ClearBinding(this, SelectedIndexProperty);
				// Forcing -1 between clearing and re-adding the binding makes the re-applied index
				// a change even when it matches the old one. UpdateTarget then pushes SelectedFont
				// through the converter again.
				SetCurrentValue(SelectedIndexProperty, -1);
				BindingOperations.SetBinding(this, SelectedIndexProperty, selectedIndexBinding);
				var bindingExpression = BindingOperations.GetBindingExpression(this, SelectedIndexProperty);
				bindingExpression.UpdateTarget();
			}
		}

		public string SelectedFont
		{
			get { return (string) GetValue(SelectedFontProperty); }
			set { SetValue(SelectedFontProperty, value); }
		}

		public event EventHandler FontSelected;
		private bool m_isInDropDown;
		private string m_selectedFontWhenDropDownWasOpened;
	}

}
