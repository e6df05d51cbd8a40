/*
 * Hosts a WebView2 browser in a WPF control that navigates to the Source Uri and swaps between
 * loading, web-content and no-connection views as navigation starts and ends. Setting Source or
 * DefaultBackgroundColor runs a one-time setup that builds a WebView2 environment with a per-user
 * data folder, maps the LocalFiles host to the assembly's folder and navigates. The _settingUp and
 * _navigated flags keep that setup from overlapping or repeating. Once the core is ready, context
 * menus, script dialogs and dev tools are turned off, and an injected script reports mouse enter
 * and leave as .NET events. New-window requests for http or https open externally, and unloading
 * disposes the control.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static ObsaDex.DependencyInjection.Dependency;
using System.Drawing;
using Microsoft.Web.WebView2.Core;

namespace SnagitCommonDotNet.Web
{
	public partial class SnagitWebView : UserControl, IDisposable
	{
		public SnagitWebView()
		{
			InitializeComponent();
			// Unloading calls Dispose, which detaches the three handlers attached below and
			// disposes the WebView.
			Unloaded += OnUnload;
			WebView.CoreWebView2InitializationCompleted += OnWebView2Ready;
			WebView.NavigationStarting += HandleWebViewNavigationStarting;
			WebView.NavigationCompleted += HandleWebViewNavigationCompleted;
		}

		private void OnWebView2Ready(object sender, CoreWebView2InitializationCompletedEventArgs e)
		{
			// The lambda is async, so Invoke returns at its first await and the rest runs later on
			// the dispatcher thread; the try still covers both halves.
			Dispatcher?.Invoke(async () =>
			{
				const string MouseEnter = nameof(MouseEvents.MouseEnter);
				const string MouseLeave = nameof(MouseEvents.MouseLeave);
				try
				{
					if (WebView?.CoreWebView2 != null && WebView?.CoreWebView2?.Settings != null)
					{
						WebView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
						WebView.CoreWebView2.Settings.AreDefaultScriptDialogsEnabled = false;
						WebView.CoreWebView2.Settings.AreDevToolsEnabled = false;
						WebView.WebMessageReceived += MouseMove_webMessageRecieved;

						// After DOMContentLoaded, the script posts the MouseEvents names as plain
						// strings when the pointer enters or leaves the body;
						// MouseMove_webMessageRecieved parses them back.
						const string checkMouseLeaveScript = "window.addEventListener(\"DOMContentLoaded\", function () { document.body.addEventListener(\"mouseenter\", function () { window.chrome.webview.postMessage(\"" + MouseEnter + "\"); }); document.body.addEventListener(\"mouseleave\", function () { window.chrome.webview.postMessage(\"" + MouseLeave + "\"); }); });";
						await WebView.EnsureCoreWebView2Async();
						// The returned task is not awaited; the script runs in each document
						// created after it is registered.
						_ = WebView.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync(checkMouseLeaveScript);

						WebView.CoreWebView2.NewWindowRequested += WebView2_OnNewWindowRequested;
					}
				}
				catch
				{
					// ignored
				}
			});
		}

		/// <summary>
		/// Returns early when there is no Source, a navigation was already issued or a setup is in
		/// progress. For example, setting Source to A navigates, and a later change to B is ignored
		/// because _navigated is true.
		/// </summary>
		private async void WebView_SourceChanged()
		{
			if (Source == null || _navigated || _settingUp)
			{
				return;
			}

			// The folder of the executing assembly becomes the content root for the LocalFiles
			// virtual host.
			var uri = Assembly.GetExecutingAssembly().Location;
			var dirSrc = Path.GetDirectoryName(uri);

			try
			{
				_settingUp = true;
				// The extra browser argument enables the msSmartScreenProtection feature; the null
				// language and target-version arguments leave both at their defaults.
				var options = new CoreWebView2EnvironmentOptions("--edge-webview-enable-features=msSmartScreenProtection", null, null, false);
				// A null browser folder selects the installed runtime, and user data goes under
				// WEBVIEW_DATA_DIR.
				var env = await CoreWebView2Environment.CreateAsync(null, WEBVIEW_DATA_DIR, options);
				if (env is null)
				{
					// Returning here leaves _navigated false, so the Retry button runs this setup
					// again; the finally block still clears _settingUp.
					return;
				}

				try
				{
					await WebView?.EnsureCoreWebView2Async(env);
				}
				catch (System.Exception)
				{
					// This path raises only OnEnsureCoreWebView2Failed; it does not switch to the
					// no-connection view.
					Dispatcher?.Invoke(DispatchOnEnsureCoreWebView2Failed);
					return;
				}

				// Requests to the LocalFiles host are served from the assembly folder, which is
				// how a Source beginning with LOCAL_FILES loads bundled pages.
				WebView?.CoreWebView2?.SetVirtualHostNameToFolderMapping("LocalFiles", dirSrc, CoreWebView2HostResourceAccessKind.Allow);
				WebView?.CoreWebView2?.Navigate(Source.AbsoluteUri);

				// The WPF WebView2 takes a System.Drawing.Color, hence the System.Drawing import.
				WebView.DefaultBackgroundColor = DefaultBackgroundColor;
				// Set only after Navigate is issued, so later source changes skip setup and Retry
				// reloads instead.
				_navigated = true;
			}
			catch (System.Exception)
			{
				// In the event this fails, we show the no connection control.
				Dispatcher?.Invoke(DispatchOnWebView2InitializationError);
			}
			finally
			{
				_settingUp = false;
			}
		}

		public event EventHandler<MouseEventArgs> MouseEnterWebContent;
		public event EventHandler<MouseEventArgs> MouseLeaveWebContent;

		private void MouseMove_webMessageRecieved(object sender, CoreWebView2WebMessageReceivedEventArgs args)
		{
			var s = string.Empty;

			try
			{
				// TryGetWebMessageAsString throws ArgumentException when the posted message is not
				// a string, such as a JSON object, and that message is dropped.
				s = args.TryGetWebMessageAsString();
			}
			catch (ArgumentException)
			{
				return;
			}

			// The return value is ignored; on a failed parse, result holds the enum default
			// MouseEnter, so any other string message also raises MouseEnterWebContent.
			Enum.TryParse<MouseEvents>(s, out var result);

			switch (result)
			{
				case MouseEvents.MouseEnter:
					// Both mouse events are raised with null event args.
					MouseEnterWebContent?.Invoke(this, null);
					break;

				case MouseEvents.MouseLeave:
					MouseLeaveWebContent?.Invoke(this, null);
					break;
			}
		}

		public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;
		private void HandleWebViewNavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
		{
			// The loading view stays visible until NavigationCompleted picks either the web view
			// or the no-connection view; the event is then forwarded with the original sender.
			LoadingView.Visibility = Visibility.Visible;
			WebView.Visibility = Visibility.Collapsed;
			NoConnectionView.Visibility = Visibility.Collapsed;

			NavigationStarting?.Invoke(sender, e);
		}

		private void HandleWebViewNavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
		{
			if (e.IsSuccess || e.WebErrorStatus == CoreWebView2WebErrorStatus.OperationCanceled)
			{
				// We show the specified internet page if we are successful or the navigation was canceled.
				LoadingView.Visibility = Visibility.Collapsed;
				WebView.Visibility = Visibility.Visible;
				NoConnectionView.Visibility = Visibility.Collapsed;

				try
				{
					// ArgumentException from focusing is swallowed so the page stays shown.
					Dispatcher.Invoke(WebView.Focus);
				}
				catch (ArgumentException) { }
			}
			else
			{
				HandleWebViewNoConnection();
			}
		}

		private void HandleWebViewNoConnection()
		{
			ShowOpenInBrowser = !Source.AbsoluteUri.StartsWith("http://LocalFiles", StringComparison.OrdinalIgnoreCase);

			LoadingView.Visibility = Visibility.Collapsed;
			WebView.Visibility = Visibility.Collapsed;
			NoConnectionView.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Computed once when the type is first used, from the user settings folder resolved
		/// through the dependency container plus a WebView subfolder.
		/// </summary>
		private static readonly string WEBVIEW_DATA_DIR = Path.Combine(DependencyContainer.Resolve<SnagitCommonDotNet.Utilities.ISnagitPaths>().UserSettingsDirectoryMajorSpecific, "WebView");

		private void RetryButton_OnClick(object sender, RoutedEventArgs e)
		{
			// Retry either reloads the current page or reruns setup when no navigation was ever
			// issued.
			if (_navigated)
			{
				WebView.Reload();
			}
			else
			{
				WebView_SourceChanged();
			}
		}

		private void OpenInBrowserButton_OnClick(object sender, RoutedEventArgs e)
		{
			try
			{
				if (!Source.AbsoluteUri.StartsWith("http://LocalFiles"))
				{
					// Any exception from starting the process is swallowed.
					Process.Start(Source.AbsoluteUri);
				}
			}
			catch { }
		}

		private void WebView2_OnNewWindowRequested(object sender, CoreWebView2NewWindowRequestedEventArgs e)
		{
			try
			{
				// Only absolute http or https addresses are opened externally; others are dropped,
				// because Handled is still set to true.
				if (Uri.TryCreate(e.Uri, UriKind.Absolute, out var requestedUri) &&
					(requestedUri.Scheme == Uri.UriSchemeHttp || requestedUri.Scheme == Uri.UriSchemeHttps))
				{
					Process.Start(e.Uri);
				}
				e.Handled = true;
			}
			catch
			{
				// When launching fails, Handled is false, so WebView2 falls back to its own
				// default handling of the request.
				e.Handled = false;
			}
		}

		/// <summary>
		/// Dependency property for making the "Open in Browser" button visible.
		/// </summary>
		public static readonly DependencyProperty ShowOpenInBrowserProperty = DependencyProperty.Register(nameof(ShowOpenInBrowser), typeof(bool), typeof(SnagitWebView), new UIPropertyMetadata(false));
		public bool ShowOpenInBrowser
		{
			get => (bool)GetValue(ShowOpenInBrowserProperty);
			set => SetValue(ShowOpenInBrowserProperty, value);
		}

		/// <summary>
		/// Dependency property for the <see cref="Uri"/> source that the web view will navigate to.
		/// </summary>
		public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
			nameof(Source),
			typeof(Uri),
			typeof(SnagitWebView),
			new PropertyMetadata(OnSourceChanged));
		public Uri Source
		{
			get => (Uri)GetValue(SourceProperty);
			set => SetValue(SourceProperty, value);
		}

		private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((SnagitWebView)d).WebView_SourceChanged();
		}

		/// <summary>
		/// Dependency property for the default background color of the <see cref="SnagitWebView.WebView"/>.
		/// </summary>
		public static readonly DependencyProperty DefaultBackgroundColorProperty = DependencyProperty.Register(
			nameof(DefaultBackgroundColor),
			typeof(Color),
			typeof(SnagitWebView),
			new PropertyMetadata(OnDefaultBackgroundColorChanged));
		public Color DefaultBackgroundColor
		{
			get => (Color)GetValue(DefaultBackgroundColorProperty);
			set => SetValue(DefaultBackgroundColorProperty, value);
		}

		/// <summary>
		/// Reuses the setup path, where the color is assigned to the WebView after Navigate; the
		/// same early-return guards apply.
		/// </summary>
		private static void OnDefaultBackgroundColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((SnagitWebView)d).WebView_SourceChanged();
		}

		/// <summary>
		/// Dependency property for the <see cref="LoadingView"/> template.
		/// </summary>
		public static readonly DependencyProperty LoadingTemplateProperty = DependencyProperty.Register(nameof(LoadingTemplate), typeof(ControlTemplate), typeof(SnagitWebView));
		public ControlTemplate LoadingTemplate
		{
			get => (ControlTemplate)GetValue(LoadingTemplateProperty);
			set => SetValue(LoadingTemplateProperty, value);
		}

		/// <summary>
		/// Dependency property for the <see cref="NoConnectionView"/> template.
		/// </summary>
		public static readonly DependencyProperty NoConnectionTemplateProperty = DependencyProperty.Register(nameof(NoConnectionTemplate), typeof(ControlTemplate), typeof(SnagitWebView));
		public ControlTemplate NoConnectionTemplate
		{
			get => (ControlTemplate)GetValue(NoConnectionTemplateProperty);
			set => SetValue(NoConnectionTemplateProperty, value);
		}

		private void OnUnload(object sender, RoutedEventArgs e)
		{
			Dispose();
		}

		private void DispatchOnEnsureCoreWebView2Failed()
		{
			OnEnsureCoreWebView2Failed?.Invoke(null, EventArgs.Empty);
		}

		private void DispatchOnWebView2InitializationError()
		{
			// Raised with a null sender before the no-connection view is shown.
			OnWebView2InitializationError?.Invoke(null, EventArgs.Empty);
			HandleWebViewNoConnection();
		}

		public event EventHandler<EventArgs> OnWebView2InitializationError;
		public event EventHandler<EventArgs> OnEnsureCoreWebView2Failed;
		public const string LOCAL_FILES = "http://LocalFiles";
		/// <summary>
		/// True once Navigate has been issued; it is never reset.
		/// </summary>
		private bool _navigated;
		/// <summary>
		/// True while WebView_SourceChanged is awaiting environment creation, so calls made during
		/// that window return at once.
		/// </summary>
		private bool _settingUp;

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the disposing path does work; it detaches the handlers attached in the constructor
		/// before disposing the WebView.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				WebView.CoreWebView2InitializationCompleted -= OnWebView2Ready;
				WebView.NavigationStarting -= HandleWebViewNavigationStarting;
				WebView.NavigationCompleted -= HandleWebViewNavigationCompleted;
				WebView?.Dispose();
			}
		}

		/// <summary>
		/// The member names double as the message strings posted by the injected script.
		/// </summary>
		private enum MouseEvents
		{
			MouseEnter,
			MouseLeave
		}
	}
}
