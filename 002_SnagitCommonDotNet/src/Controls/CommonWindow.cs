using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;
using SnagitCommonDotNet.Behaviors;
using SnagitCommonDotNet.Utilities;
using WPFCommonControls.AttachedBehaviors;
using WPFCommonControls.Themes;

namespace SnagitCommonDotNet.Controls
{
	/// <summary>
	/// Provides a class to be used for common windows.
	/// </summary>
	[TemplatePart(Name = "PART_Close", Type = typeof(ButtonBase))]
	[TemplatePart(Name = "PART_ResizeThumbTR", Type = typeof(Thumb))]
	[TemplatePart(Name = "PART_ResizeThumbBL", Type = typeof(Thumb))]
	[TemplatePart(Name = "PART_ResizeThumbTL", Type = typeof(Thumb))]
	[TemplatePart(Name = "PART_ResizeThumbBR", Type = typeof(Thumb))]
	[TemplatePart(Name = "PART_ResizeThumbBottom", Type = typeof(Thumb))]
	[TemplatePart(Name = "PART_ResizeThumbLeft", Type = typeof(Thumb))]
	[TemplatePart(Name = "PART_ResizeThumbTop", Type = typeof(Thumb))]
	[TemplatePart(Name = "PART_MaximizeRestore", Type = typeof(ToggleButton))]
	[TemplatePart(Name = "PART_ResizeThumbRight", Type = typeof(Thumb))]
	[TemplatePart(Name = "PART_Root", Type = typeof(FrameworkElement))]
	[TemplatePart(Name = "PART_Minimize", Type = typeof(ButtonBase))]
	public class CommonWindow : Window
	{
		private const int BORDER_SIZE = 10;
		private const int MAXIMIZED_BORDER_MARGIN = 5;

		private bool? m_closeButtonDialogResult = null;
		private FrameworkElement m_Root;
		private ToggleButton m_MaximizeRestoreButton;
		private ButtonBase m_Close;
		private int m_borderSize;

		static CommonWindow()
		{
			CloseButtonCommandProperty =
				DependencyProperty.Register(
				"CloseButtonCommand",
				typeof(ICommand),
				typeof(CommonWindow),
				new PropertyMetadata(null, HandleCloseButtonCommandChange));

			CloseButtonVisibilityProperty =
				DependencyProperty.Register(
				"CloseButtonVisibility",
				typeof(Visibility),
				typeof(CommonWindow),
				new PropertyMetadata(Visibility.Visible));

			TitleBarBrushProperty =
				DependencyProperty.Register(
				"TitleBarBrush",
				typeof(System.Windows.Media.Brush),
				typeof(CommonWindow));

			DefaultStyleKeyProperty.OverrideMetadata(typeof(CommonWindow), new FrameworkPropertyMetadata(typeof(CommonWindow)));
		}

		public CommonWindow()
		{
			this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			this.Initialized += HandleInitializedEventEventHandler;
			this.Loaded += HandleWindowLoaded;
		}

		public WindowResizeType ResizeType { get; set; } = WindowResizeType.All;

		/// <summary>
		/// Gets or sets the value that will be returned from a Modal dialog when the close button is pressed.
		/// </summary>
		/// <value>The dialog result.</value>
		public bool? CloseButtonDialogResult
		{
			get { return m_closeButtonDialogResult; }
			set { m_closeButtonDialogResult = value; }
		}

		public static readonly DependencyProperty CloseButtonCommandProperty;

		/// <summary>
		/// Gets or sets the ICommand to execute when the close button is pressed.  If none is set the CommonWindow will close when the
		/// close button is pressed.
		/// </summary>
		/// <value>The close button command.</value>
		public ICommand CloseButtonCommand
		{
			get { return (ICommand)GetValue(CloseButtonCommandProperty); }
			set
			{
				SetValue(CloseButtonCommandProperty, value);
			}
		}

		public static readonly DependencyProperty CloseButtonVisibilityProperty;

		/// <summary>
		/// Gets or sets the visibility of the close button.
		/// WARNING - removing the close button means you will have to handle closing the window.
		/// </summary>
		/// <value>The close button visibility.</value>
		public Visibility CloseButtonVisibility
		{
			get { return (Visibility)GetValue(CloseButtonVisibilityProperty); }
			set
			{
				SetValue(CloseButtonVisibilityProperty, value);
			}
		}

		public static readonly DependencyProperty TitleBarBrushProperty;

		/// <summary>
		/// Gets or sets the brush for Titlebar of the Common Window.
		/// </summary>
		/// <value>The title bar brush.</value>
		public System.Windows.Media.Brush TitleBarBrush
		{
			get { return (System.Windows.Media.Brush)GetValue(TitleBarBrushProperty); }
			set
			{
				SetValue(TitleBarBrushProperty, value);
			}
		}

		private static void HandleCloseButtonCommandChange(object d, DependencyPropertyChangedEventArgs e)
		{
			((CommonWindow)d).HandleCloseButtonCommandChange();
		}

		private void HandleInitializedEventEventHandler(object sender, EventArgs e)
		{
			var behaviors = Interaction.GetBehaviors(this);
			if (behaviors != null)
			{
				// The watcher is added only for manually sized windows; windows that size to
				// content never get it.
				if (SizeToContent == SizeToContent.Manual)
				{
					AddBehavior(behaviors, new NonClientStateWatcherBehavior());
				}

				AddBehavior(behaviors, new ThemableWindowBehavior());
				AddBehavior(behaviors, new CenterChildWindowBehavior());
				AddBehavior(behaviors, new EditorChildWindowBehavior());
			}
		}

		private void HandleWindowLoaded(object sender, RoutedEventArgs e)
		{
			HandleCloseButtonCommandChange();
		}

		private static void AddBehavior<T>(BehaviorCollection collection, T behavior) where T : Behavior
		{
			// A behavior of the same type already attached, for example from XAML, wins and the
			// new instance is dropped.
			if (collection.FirstOrDefault(x => x is T) == null)
			{
				collection.Add(behavior);
			}
		}

		/// <summary>
		/// Runs both on command change and on Loaded, because the command can be set before the
		/// template supplies the close button.
		/// </summary>
		private void HandleCloseButtonCommandChange()
		{
			if (m_Close == null)
			{
				return;
			}

			m_Close.Command = CloseButtonCommand;

			var behaviors = Interaction.GetBehaviors(m_Close);
			if (behaviors != null)
			{
				// A command replaces the default closing, so the closer behavior must go or the
				// window would close as well as run the command.
				if (CloseButtonCommand != null)
				{
					var windowCloserBehavior = behaviors.FirstOrDefault(x => x is WindowCloser);

					if (windowCloserBehavior != null)
					{
						behaviors.Remove(windowCloserBehavior);
					}
				}
				else
				{
					// Each call with a null command adds another WindowCloser without checking for
					// an existing one, and it captures CloseButtonDialogResult as it is at that
					// moment.
					behaviors.Add(new WindowCloser() { DialogResult = CloseButtonDialogResult });
				}
			}
		}

		public override void OnApplyTemplate()
		{
			m_Root = GetTemplateChild("PART_Root") as FrameworkElement;
			m_MaximizeRestoreButton = GetTemplateChild("PART_MaximizeRestore") as ToggleButton;
			m_Close = GetTemplateChild("PART_Close") as ButtonBase;

			// Without transparency there is no room around the root for an invisible border, so
			// the margin drops to zero; with it, 10 pixels surround the content for the resize
			// thumbs.
			m_borderSize = AllowsTransparency ? BORDER_SIZE : 0;

			// StateChanged only matters when there is a root to re-margin; the unsubscribe keeps a
			// re-applied template without a root from leaving a stale handler.
			if (m_Root != null)
			{
				StateChanged += HandleStateChangedEvent;
			}
			else
			{
				StateChanged -= HandleStateChangedEvent;
			}

			// Order matters: state and maximize visibility read fields just fetched from the
			// template above.
			UpdateState();
			SetResizeBoxesState();
			SetResizeBoxesVisibility();
		}

		private void HandleStateChangedEvent(object o, EventArgs eventArgs)
		{
			UpdateState();
		}

		private void UpdateState()
		{
			if (m_MaximizeRestoreButton != null)
			{
				// Minimized also counts as checked, since only Normal clears the toggle.
				m_MaximizeRestoreButton.IsChecked = WindowState != WindowState.Normal;
			}

			if (m_Root != null)
			{
				// Maximized windows use a fixed 5-pixel margin whatever the transparency; normal
				// and minimized use the border size from OnApplyTemplate, so that must run first.
				m_Root.Margin = new Thickness(WindowState == WindowState.Maximized ? MAXIMIZED_BORDER_MARGIN : m_borderSize);
			}
		}

		/// <summary>
		/// Sets the resize boxes state.
		/// </summary>
		private void SetResizeBoxesState()
		{
			var minimizeButton = GetTemplateChild("PART_Minimize") as ButtonBase;
			bool canShowMaximize = false;

			/// Note: CanResizeWithGrip is exactly the same as CanReszizse in WPF except for cosmetics. See http://msdn.microsoft.com/en-us/library/system.windows.resizemode.aspx
			switch (ResizeMode)
			{
				case ResizeMode.NoResize:
					SetVisibility(minimizeButton, Visibility.Collapsed);
					break; // Don't need to do anything because everything will be collapsed by default
				case ResizeMode.CanMinimize:
					SetVisibility(minimizeButton, Visibility.Visible);
					break; // There is nothing to do here because the maximize and resizers are all already collapsed by default
				case ResizeMode.CanResize:
				case ResizeMode.CanResizeWithGrip:
					{
						SetVisibility(minimizeButton, Visibility.Visible);
						// Maximize is offered only when resizing is allowed in both directions;
						// any narrower ResizeType also disables maximize at the window level.
						canShowMaximize = (ResizeType == WindowResizeType.All);
						break;
					}
			}

			if (canShowMaximize)
			{
				SetVisibility(m_MaximizeRestoreButton, Visibility.Visible);
			}
			else
			{
				// Hiding the button alone would still leave other ways to maximize, so maximize is
				// disabled on the window too.
				this.DisableMaximize();
				SetVisibility(m_MaximizeRestoreButton, Visibility.Collapsed);
			}
		}

		/// <summary>
		/// Sets the state of the resize boxes.
		/// </summary>
		private void SetResizeBoxesVisibility()
		{
			var thumbTR = GetTemplateChild("PART_ResizeThumbTR") as Thumb;
			// These local names pair with the template parts as written; the visibility rules
			// below use the local names.
			var thumbBR = GetTemplateChild("PART_ResizeThumbBL") as Thumb;
			var thumbTL = GetTemplateChild("PART_ResizeThumbTL") as Thumb;
			var thumbBL = GetTemplateChild("PART_ResizeThumbBR") as Thumb;
			var thumbBottom = GetTemplateChild("PART_ResizeThumbBottom") as Thumb;
			var thumbLeft = GetTemplateChild("PART_ResizeThumbLeft") as Thumb;
			var thumbTop = GetTemplateChild("PART_ResizeThumbTop") as Thumb;
			var thumbRight = GetTemplateChild("PART_ResizeThumbRight") as Thumb;

			// Everything is collapsed first so a re-applied template never keeps thumbs from an
			// earlier mode.
			SetVisibility(thumbTR, Visibility.Collapsed);
			SetVisibility(thumbBR, Visibility.Collapsed);
			SetVisibility(thumbTL, Visibility.Collapsed);
			SetVisibility(thumbBL, Visibility.Collapsed);
			SetVisibility(thumbBottom, Visibility.Collapsed);
			SetVisibility(thumbLeft, Visibility.Collapsed);
			SetVisibility(thumbTop, Visibility.Collapsed);
			SetVisibility(thumbRight, Visibility.Collapsed);

			// The person turned off all resizing
			if (ResizeMode == ResizeMode.NoResize || ResizeMode == ResizeMode.CanMinimize)
			{
				return; // we are done, nothing is shown
			}

			// Handle the resize type.
			if (ResizeType.HasFlag(WindowResizeType.Horizontal))
			{
				SetVisibility(thumbTR, Visibility.Visible);
				SetVisibility(thumbTL, Visibility.Visible);
			}

			if (ResizeType.HasFlag(WindowResizeType.Vertical))
			{
				SetVisibility(thumbBR, Visibility.Visible);
				SetVisibility(thumbBL, Visibility.Visible);
			}

			if (ResizeType == WindowResizeType.All)
			{
				SetVisibility(thumbBottom, Visibility.Visible);
				SetVisibility(thumbLeft, Visibility.Visible);
				SetVisibility(thumbTop, Visibility.Visible);
				SetVisibility(thumbRight, Visibility.Visible);
			}
		}

		private static void SetVisibility(UIElement ui, Visibility visibility)
		{
			if (ui != null)
			{
				ui.Visibility = visibility;
			}
		}
	}
}
