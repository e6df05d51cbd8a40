using System;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Media.Animation;

namespace SnagitCommonDotNet.Behaviors
{
	/// <summary>
	/// Behavior used by the DrawerStyle Expander default style for animating the opening and closing.
	/// </summary>
	internal class DrawerStyleExpanderBehavior : Behavior<FrameworkElement>
	{
		#region Variables

		/// <summary>
		/// Default of 200 ms applies to both the slide animation and the height animation.
		/// </summary>
		public static readonly DependencyProperty AnimationDurationProperty = DependencyProperty.Register(
			"AnimationDuration",
			typeof(TimeSpan),
			typeof(DrawerStyleExpanderBehavior),
			new PropertyMetadata(TimeSpan.FromMilliseconds(200))
		);

		public static readonly DependencyProperty ContainingStackPanelProperty = DependencyProperty.Register(
			"ContainingStackPanel",
			typeof(FrameworkElement),
			typeof(DrawerStyleExpanderBehavior),
			new PropertyMetadata(null));

		public static readonly DependencyProperty EasingFunctionProperty = DependencyProperty.Register(
			"EasingFunction",
			typeof(IEasingFunction),
			typeof(DrawerStyleExpanderBehavior),
			new PropertyMetadata(null));

		public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
			"IsExpanded",
			typeof(bool),
			typeof(DrawerStyleExpanderBehavior),
			new PropertyMetadata(false, OnIsExpandedChanged));

		private Size _lastAssociatedObjectSize = new Size(0, 0);
		private System.Windows.Media.Transform _originalTransform;

		#endregion Variables

		#region Properties

		/// <summary>
		/// Specify how long the animation will run
		/// </summary>
		public TimeSpan AnimationDuration
		{
			get
			{
				return (TimeSpan)GetValue(AnimationDurationProperty);
			}
			set
			{
				SetValue(AnimationDurationProperty, value);
			}
		}

		/// <summary>
		/// Some containers have a total height that must be set, this way instead of using <see cref="FrameworkElement.UpdateLayout"/> (which is slow)
		/// the <b>Expander.DrawerStyle</b> can animate the height of the container
		/// </summary>
		public FrameworkElement ContainingStackPanel
		{
			get
			{
				return (FrameworkElement)GetValue(ContainingStackPanelProperty);
			}
			set
			{
				SetValue(ContainingStackPanelProperty, value);
			}
		}

		/// <summary>
		/// Specify the animation values change over time.
		/// </summary>
		public IEasingFunction EasingFunction
		{
			get
			{
				return (IEasingFunction)GetValue(EasingFunctionProperty);
			}
			set
			{
				SetValue(EasingFunctionProperty, value);
			}
		}

		/// <summary>
		/// True if it's open, false if it's closed
		/// </summary>
		public bool IsExpanded
		{
			get
			{
				return (bool)GetValue(IsExpandedProperty);
			}
			set
			{
				SetValue(IsExpandedProperty, value);
			}
		}

		#endregion Properties

		private static void OnIsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as DrawerStyleExpanderBehavior)?.OnIsExpandedChanged();
		}

		#region Event Handlers

		/// <summary>
		/// Triggered when the expander is expanded or collapsed
		/// </summary>
		private void OnIsExpandedChanged()
		{
			// Only a TranslateTransform can be animated; one is installed on the first size
			// change, so toggling before that does nothing.
			if (!(AssociatedObject?.RenderTransform is System.Windows.Media.TranslateTransform transform))
			{
				return;
			}

			Duration duration = new Duration(AnimationDuration);
			// Closed slides the body up by its own height, for example -120 for a 120-pixel body;
			// open returns it to 0.
			DoubleAnimation moveAnimation = new DoubleAnimation(IsExpanded ? 0 : AssociatedObject.ActualHeight * -1, duration)
			{ EasingFunction = EasingFunction };
			transform.BeginAnimation(System.Windows.Media.TranslateTransform.YProperty, moveAnimation);

			if (ContainingStackPanel != null)
			{
				// The container height runs from 0 to the body height, or the reverse, in step
				// with the slide, so the container needs no layout pass.
				DoubleAnimation heightAnimation = new DoubleAnimation(IsExpanded ? 0 : AssociatedObject.ActualHeight, IsExpanded ? AssociatedObject.ActualHeight : 0, duration)
				{ EasingFunction = EasingFunction };
				ContainingStackPanel.BeginAnimation(FrameworkElement.HeightProperty, heightAnimation);
			}
		}

		#endregion Event Handlers

		#region Overrides

		/// <summary>
		/// Is triggered when a behavior is attached to the element.
		/// We cache the transform we will modify that the user may have set themselves so we can restore it
		/// in <see cref="OnDetaching"/>, and start listening to the expander body size changed event.
		/// </summary>
		protected override void OnAttached()
		{
			// Restored on detach, because size changes replace RenderTransform.
			_originalTransform = AssociatedObject.RenderTransform;
			AssociatedObject.SizeChanged += OnAssociatedObjectSizeChanged;
			base.OnAttached();
		}

		/// <summary>
		/// Is triggered when a behavior is detached from the element.
		/// This will restore the RenderTransform and detach from listening to size changes.
		/// </summary>
		protected override void OnDetaching()
		{
			AssociatedObject.RenderTransform = _originalTransform;
			AssociatedObject.SizeChanged -= OnAssociatedObjectSizeChanged;
			base.OnDetaching();
		}

		#endregion Overrides

		#region Functions

		/// <summary>
		/// Triggered when the expander's body size changes.
		/// This is used to apply the render transform which animates and we apply it when the size changes to bind it to the expanders
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="e">The arguments of the event</param>
		private void OnAssociatedObjectSizeChanged(object sender, EventArgs e)
		{
			// Only a real change in desired size rebuilds the transform, which stops repeated size
			// events from resetting a running animation.
			if (AssociatedObject.DesiredSize != _lastAssociatedObjectSize)
			{
				_lastAssociatedObjectSize = AssociatedObject.DesiredSize;
				// Places the body at once in its current state without animating.
				AssociatedObject.RenderTransform = new System.Windows.Media.TranslateTransform(0, IsExpanded ? 0 : AssociatedObject.DesiredSize.Height * -1);
				// A zero-length animation snaps the container height; an animation is used because
				// it overrides any height that an earlier animation still holds.
				ContainingStackPanel?.BeginAnimation(FrameworkElement.HeightProperty, new DoubleAnimation(0, IsExpanded ? AssociatedObject.DesiredSize.Height : 0, TimeSpan.Zero));
			}
		}

		#endregion Functions
	}
}
