/*
 * Shows a web-based popup tooltip for one UI element. After the pointer has rested on the element
 * for a second, it loads the view model's source URI into a WebView2 wrapper. Pointer events on
 * the target and on the web content drive three dispatcher timers. A debounce timer opens the
 * popup, a short grace timer closes it once the pointer has left both, and a fast poll reads the
 * content's position until the value stops changing and passes it to the view model. Each
 * qualifying hover builds a new web view, and TryCloseWebView tears it down by unhooking its
 * events and disposing it.
 */
using System;
using System.Globalization;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Web;
using WPFCommonViewModel.Command;
using RegistryConfig = SnagitCommonDotNet.Registry.RegistryConfig;

namespace SnagitCommonDotNet.EnhancedTooltip;

/// <summary>
///     Interaction logic for EnhancedTooltip.xaml
/// </summary>
public partial class EnhancedTooltip
{
    /// <summary>
    /// Built anew on each qualifying hover and set back to null by TryCloseWebView, so null means
    /// no web content is live.
    /// </summary>
    private SnagitWebView _snagitWebView;
    private DispatcherTimer _debounceTimer;
    /// <summary>
    /// Grace period after the pointer leaves; moving from the target onto the popup content before
    /// it ticks keeps the popup open.
    /// </summary>
    private DispatcherTimer _tooltipDisplayTimer;
    /// <summary>
    /// Runs after each completed navigation and stops itself once two reads in a row return the
    /// same value.
    /// </summary>
    private DispatcherTimer _killPollContentTimer;
    /// <summary>
    /// Last value read by the poll, compared with the next read to decide when polling stops.
    /// </summary>
    private double _oldContentHeight;
    private RelayCommand _tryCloseEnhancedToolTipCommand;

    /// <summary>
    /// The target's pointer events stay hooked until EnhancedTooltip_Closed unhooks them.
    /// </summary>
    public EnhancedTooltip(System.Windows.UIElement placementTarget)
    {
        InitializeComponent();
        // The timers must exist before the target's events are hooked, because every handler uses
        // them.
        CreateTimers();
        this.PlacementTarget = placementTarget;
        this.PlacementTarget.MouseEnter += PlacementTarget_MouseEnter;
        this.PlacementTarget.MouseLeave += PlacementTarget_MouseLeave;
        this.PlacementTarget.PreviewMouseDown += PlacementTarget_PreviewMouseDown;
    }

    private void CoreWebView2_InitializationCompleted(object sender, EventArgs e)
    {
        try
        {
            // Reading CoreWebView2 on a disposed control throws ObjectDisposedException; that case
            // is treated like a missing core, and nothing is hooked.
            if (_snagitWebView?.WebView?.CoreWebView2 == null)
            {
                return;
            }
        }
        catch (ObjectDisposedException)
        {
            return;
        }

        Dispatcher dispatcher = Dispatcher;

        if (dispatcher == null)
        {
            return;
        }

        // Invoke makes the subscription run on the control's dispatcher thread.
        dispatcher.Invoke(
            () => _snagitWebView.WebView.CoreWebView2.DOMContentLoaded += CoreWebView2GetLoadedContentPosition);
    }

    private void CoreWebView2GetLoadedContentPosition(object sender, EventArgs e)
    {
        if ((this.DataContext as EnhancedTooltipVm)?.ShowMediaContent ?? false)
        {
            return;
        }

        _snagitWebView.WebView.ExecuteScriptAsync(
            "document.getElementById('webViewImageOuter').getBoundingClientRect().top");
    }

    /// <summary>
    /// ExecuteScriptAsync returns the script result as JSON, so a number parses with the invariant
    /// culture. A missing element gives text that fails to parse, and that tick is ignored.
    /// </summary>
    private async void _killPollContentTimer_Tick(object sender, EventArgs e)
    {
        string heightString;
        try
        {
            heightString =
                await _snagitWebView.WebView.ExecuteScriptAsync(
                    "document.getElementById('webViewImageOuter').getBoundingClientRect().top");
        }
        catch (Exception)
        {
            // The view may have been closed and disposed while the script was running.
            return;
        }
        if (double.TryParse(heightString, NumberStyles.Float, CultureInfo.InvariantCulture, out double height))
        {
            (this.DataContext as EnhancedTooltipVm)?.SetTooltipProperties(height);

            // Example: reads of 120, 140 and 140 each go to the view model, and the timer stops on
            // the third tick.
            if (height == _oldContentHeight) //if what we pulled last time is the same as what we pulled now, just stop pulling.
            {
                _killPollContentTimer.Stop();
            }

            _oldContentHeight = height;
        }
    }

    /// <summary>
    /// Falls back to a fixed 350 for the tooltip properties and arranges cleanup for when the popup
    /// closes.
    /// </summary>
    private void SnagitWebView_OnOnWebView2InitializationError(object sender, EventArgs e)
    {
        (this.DataContext as EnhancedTooltipVm)?.SetTooltipProperties(350);
        Closed += EnhancedTooltip_Closed;
    }

    /// <summary>
    /// Detaches from the target so no further hover reaches this control, removes it from its
    /// panel, restores the default tooltips and drops the view model.
    /// </summary>
    private void EnhancedTooltip_Closed(object sender, EventArgs e)
    {
        Closed -= EnhancedTooltip_Closed;
        this.PlacementTarget.MouseEnter -= PlacementTarget_MouseEnter;
        this.PlacementTarget.MouseLeave -= PlacementTarget_MouseLeave;
        this.PlacementTarget.PreviewMouseDown -= PlacementTarget_PreviewMouseDown;
        (this.VisualParent as System.Windows.Controls.Panel)?.Children.Remove(this);
        (this.DataContext as EnhancedTooltipVm)?.ToggleDefaultTooltips(true);
        this.DataContext = null;
    }

    private void PlacementTarget_PreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
        TryCloseWebView();
    }

    /// <summary>
    /// The finally block also runs on the early return and on ObjectDisposedException. The web view
    /// is therefore always disposed and nulled, the debounce and poll timers are stopped and the
    /// popup is closed; only the unhooking is skipped when the core is missing.
    /// </summary>
    private void TryCloseWebView()
    {
        try
        {
            if (_snagitWebView?.WebView?.CoreWebView2 == null)
            {
                return;
            }

            _snagitWebView.MouseEnterWebContent -= EhancedTooltip_MouseEnter;
            _snagitWebView.MouseLeaveWebContent -= EhancedTooltip_MouseLeave;
            _snagitWebView.OnWebView2InitializationError -= SnagitWebView_OnOnWebView2InitializationError;
            _snagitWebView.WebView.CoreWebView2InitializationCompleted -=
                CoreWebView2_InitializationCompleted;
            _snagitWebView.WebView.CoreWebView2.DOMContentLoaded -= CoreWebView2GetLoadedContentPosition;
            _snagitWebView.OnEnsureCoreWebView2Failed -= _snagitWebView_OnEnsureCoreWebView2Failed;
            _snagitWebView.WebView.NavigationCompleted -=
                _snagitWebView_NavigationCompleted;
        }
        catch (ObjectDisposedException)
        {
            return;
        }
        finally
        {
            _snagitWebView?.Dispose();
            _snagitWebView = null;
            _debounceTimer.Stop();
            _killPollContentTimer.Stop();
            this.IsOpen = false;
        }
    }

    private void _snagitWebView_OnEnsureCoreWebView2Failed(object sender, EventArgs e)
    {
        TryCloseWebView();
    }

    private void _snagitWebView_NavigationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs e)
    {
        _killPollContentTimer.Start();
    }

    /// <summary>
    /// Cancels a pending open and starts the grace timer instead of closing at once, giving the
    /// pointer time to reach the popup content.
    /// </summary>
    private void PlacementTarget_MouseLeave(object sender, MouseEventArgs e)
    {
        _debounceTimer.Stop();
        if (!_tooltipDisplayTimer.IsEnabled)
        {
            _tooltipDisplayTimer.Start();
        }
    }

    /// <summary>
    /// The pointer reaching the web content cancels any pending close.
    /// </summary>
    private void EhancedTooltip_MouseEnter(object sender, MouseEventArgs e)
    {
        _tooltipDisplayTimer.Stop();
        this.IsOpen = true;
    }

    private void EhancedTooltip_MouseLeave(object sender, MouseEventArgs e)
    {
        // Starts the grace timer only when the popup is open and no close is already pending.
        if (!_tooltipDisplayTimer.IsEnabled && this.IsOpen)
        {
            _tooltipDisplayTimer.Start();
        }
    }

    private void CreateTimers()
    {
        _debounceTimer = new DispatcherTimer();
        _debounceTimer.Interval = TimeSpan.FromMilliseconds(1000);
        _debounceTimer.Tick += DebounceTimer_Tick;

        _tooltipDisplayTimer = new DispatcherTimer();
        _tooltipDisplayTimer.Interval = TimeSpan.FromMilliseconds(50);
        _tooltipDisplayTimer.Tick += TooltipDisplayTimer_Tick;

        _killPollContentTimer = new DispatcherTimer();
        _killPollContentTimer.Interval = TimeSpan.FromMilliseconds(5);
        _killPollContentTimer.Tick += _killPollContentTimer_Tick;
    }

    private void DebounceTimer_Tick(object sender, EventArgs e)
    {
        this.IsOpen = true;
        _debounceTimer.Stop();
    }

    private void TooltipDisplayTimer_Tick(object sender, EventArgs e)
    {
        TryCloseWebView();
        _tooltipDisplayTimer.Stop();
    }

    /// <summary>
    /// Created once on first read; it is also bound to the redirect behavior's LearnMoreCommand.
    /// </summary>
    public ICommand TryCloseEnhancedToolTipCommand =>
        _tryCloseEnhancedToolTipCommand ??= new RelayCommand(() => TryCloseWebView());

    private void PlacementTarget_MouseEnter(object sender, MouseEventArgs e)
    {
        _tooltipDisplayTimer.Stop();
        // Ignored while an open is already pending or the popup is showing, so repeated enter
        // events don't rebuild the web view.
        if (!_debounceTimer.IsEnabled && this.IsOpen == false)
        {
            // A web view left over from an earlier hover is disposed before a new one is built.
            if (_snagitWebView != null)
            {
                TryCloseWebView();
            }

            _debounceTimer.Start();
            bool enableEnhancedTooltips =
                SnagitCommonDotNet.Registry.RegistryConfig.GetValue(BoolItem.EnableEnhancedTooltips);
            // When enhanced tooltips are disabled in the registry, the default tooltips are
            // restored and the pending open is cancelled, so the popup never opens.
            if (enableEnhancedTooltips)
            {
                (this.DataContext as EnhancedTooltipVm)?.ToggleDefaultTooltips(false);
            }
            else
            {
                (this.DataContext as EnhancedTooltipVm)?.ToggleDefaultTooltips(true);
                _debounceTimer?.Stop();
                return;
            }

            (this.DataContext as EnhancedTooltipVm)?.SetTooltipProperties(0);

            var sourceBinding = new Binding
            {
                Source = (this.DataContext as EnhancedTooltipVm)?.ToolTipSourceUri, Mode = BindingMode.OneWay
            };

            _snagitWebView =
                new SnagitWebView()
                {
                    DefaultBackgroundColor = System.Drawing.Color.Transparent, ShowOpenInBrowser = false
                };

            var tryCloseCommandBinding = new Binding
            {
                Source = TryCloseEnhancedToolTipCommand
            };

            // Activating the learn-more link runs the close command.
            var webRedirection = new SnagitWebViewBrowserRedirectBehavior();
            BindingOperations.SetBinding(webRedirection,
                SnagitWebViewBrowserRedirectBehavior.LearnMoreCommandProperty, tryCloseCommandBinding);
            webRedirection.Attach(_snagitWebView);

            // All handlers are attached before the source binding and the container assignment, so
            // events raised once the view starts loading are not missed.
            _snagitWebView.WebView.CoreWebView2InitializationCompleted +=
                CoreWebView2_InitializationCompleted;
            _snagitWebView.MouseEnterWebContent += EhancedTooltip_MouseEnter;
            _snagitWebView.MouseLeaveWebContent += EhancedTooltip_MouseLeave;
            _snagitWebView.OnWebView2InitializationError += SnagitWebView_OnOnWebView2InitializationError;
            _snagitWebView.OnEnsureCoreWebView2Failed += _snagitWebView_OnEnsureCoreWebView2Failed;
            _snagitWebView.WebView.NavigationCompleted += _snagitWebView_NavigationCompleted;
            _snagitWebView.SetBinding(SnagitWebView.SourceProperty, sourceBinding);
            this.WebViewContainer.Child = _snagitWebView;
        }
    }
}
