/*
 * Supplies the size, offset and content settings that an EnhancedTooltip binds to for one target
 * control. The target's size is captured once at construction, and the offsets and pointer
 * distance are derived from it and from the orientation. SetTooltipProperties reads the display
 * state from the registry, sets the content height and whether video is shown, then raises change
 * notifications so the bindings read the new values.
 */
using System.Windows;
using SnagitCommonDotNet.Registry;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.EnhancedTooltip
{
    public class EnhancedTooltipVm : ViewModelBase
    {
        private readonly DependencyObject _placementTarget;
        private readonly ControlOrientation _controlOrientation;
        /// <summary>
        /// Taken from ActualWidth and ActualHeight at construction and never updated; a target not
        /// yet laid out gives zero for both.
        /// </summary>
        private readonly Size _referenceSize;
        private bool _isEnhancedToolTipsDisabled;
        private bool _isOpen;
        private bool _showMediaContent;
        private string _sourceUri;
        private WPFCommonControls.CustomShapes.Position _pointingPosition;

        /// <summary>
        /// Content height, 80 until SetTooltipProperties changes it, with a default of 160 in the
        /// video display state.
        /// </summary>
        private double FixedHeight = 80;

        public EnhancedTooltipVm(DependencyObject placementTarget, ControlOrientation controlOrientation, string sourceUri)
        {
            _placementTarget = placementTarget;
            _controlOrientation = controlOrientation;
            ToolTipSourceUri = sourceUri;

            if (placementTarget is FrameworkElement controlSource)
            {
                _referenceSize = new Size(controlSource.ActualWidth, controlSource.ActualHeight);
            }
            else
            {
                _referenceSize = new Size();
            }
        }

        /// <summary>
        /// Enables or disables the standard tooltips of the placement target
        /// </summary>
        /// <param name="enable">true enables all the standard tooltips in the placement target, false disables them</param>
        public void ToggleDefaultTooltips(bool enable)
        {
            // The field holds whether the standard tooltips are currently disabled; this call skips
            // the tree walk when nothing changed.
            if (enable == _isEnhancedToolTipsDisabled)
            {
                EnhancedTooltipLoader.ToggleToolTips(_placementTarget, enable);
                _isEnhancedToolTipsDisabled = !enable;
            }
        }

        public double Margin => 20;

        public int PointWidth => 45;

        /// <summary>
        /// With the constant margin of 20 on each side, the width is 350 + 40 = 390, and the height
        /// is FixedHeight + 40, so 120 for text only and 200 with video.
        /// </summary>
        public double EnhancedToolTipWidth => HtmlContentWidth + 2 * Margin;

        public double EnhancedToolTipHeight => HtmlContentHeight + 2 * Margin;

        public double HtmlContentWidth => 350;

        public double HtmlContentHeight => FixedHeight;

        public double VertOffset
        {
            get
            {
                // Vertical placement lifts the popup by the margin plus half the target's height,
                // for example -20 - 32/2 = -36 for a control 32 pixels high; horizontal placement
                // has no vertical shift.
                return _controlOrientation == ControlOrientation.Vertical ? -Margin - (_referenceSize.Height / 2) : 0;
            }
        }

        public double HorizOffset
        {
            get
            {
                // Horizontal placement centers the 390-wide tooltip on the target, for example
                // 40/2 - 390/2 = -175 for a control 40 pixels wide.
                return _controlOrientation == ControlOrientation.Vertical ? 0 : ((_referenceSize.Width / 2) - (this.EnhancedToolTipWidth / 2));
            }
        }

        public double PointDistance
        {
            get
            {
                // Vertical: half the target height less half the 45-wide point, so a control 32
                // high gives 16 - 22.5 = -6.5; horizontal: 175 - 22.5 = 152.5 whatever the target.
                return _controlOrientation == ControlOrientation.Vertical ? ((_referenceSize.Height / 2) - (PointWidth / 2d)) : (HtmlContentWidth / 2 - PointWidth / 2d);
            }
        }

        public bool IsOpen
        {
            get => _isOpen;
            set => SetProperty(ref _isOpen, value);
        }

        public void SetTooltipProperties(double forcedHeight = 0)
        {
            // A display state other than the two handled leaves media visibility and height as
            // they were, though the height notifications still fire; a positive forcedHeight
            // overrides either default.
            var displayState = (EnhancedToolTipsDisplayState)RegistryConfig.GetValue(IntItem.EnhancedTooltipsDisplayState);
            if (displayState == EnhancedToolTipsDisplayState.VideoAndText)
            {
                ShowMediaContent = true;
                FixedHeight = forcedHeight > 0 ? forcedHeight : 160;
            }
            else if (displayState == EnhancedToolTipsDisplayState.TextOnly)
            {
                ShowMediaContent = false;
                FixedHeight = forcedHeight > 0 ? forcedHeight : 80;
            }
            OnPropertyChanged(nameof(EnhancedToolTipHeight));
            OnPropertyChanged(nameof(HtmlContentHeight));
        }

        public bool ShowMediaContent
        {
            get => _showMediaContent;
            set => SetProperty(ref _showMediaContent, value);
        }

        public string ToolTipSourceUri
        {
            get => _sourceUri;
            set => SetProperty(ref _sourceUri, value);
        }

        public WPFCommonControls.CustomShapes.Position PointingPosition
        {
            get => _pointingPosition;
            set
            {
                // The offsets do not read the pointing position, but they are announced as changed
                // whenever it is set, so bound views evaluate them again.
                SetProperty(ref _pointingPosition, value);
                OnPropertyChanged(nameof(VertOffset));
                OnPropertyChanged(nameof(PointDistance));
            }
        }
    }
}
