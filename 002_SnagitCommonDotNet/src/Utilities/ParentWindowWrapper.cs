/*
 * Keeps a root window handle and relays that window's events: callers report changes through the
 * Notify methods, which update the observable IsActive and IsMaximized properties before raising
 * the matching event. SetRootHandle also reads the DPI, and until it is called the handle is zero.
 * Handle picks a parent window by walking up from the active window past windows marked to be
 * ignored.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using ObsaDex.DPI;
using ObsaDex.Win32;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Utilities
{
	internal sealed class ParentWindowWrapper : ViewModelBase, IParentWindowWrapper, IParentWindowWrapperInterop
	{
		public event EventHandler<WindowActivatedEventArgs> WindowActivated;
		public event EventHandler<WindowPositionChangedEventArgs> WindowPositionChanged;
		public event EventHandler WindowHidden;
		public event EventHandler<WindowClosingEventArgs> WindowClosing;
		public event EventHandler WindowBeforeClosing;
		public event EventHandler MouseLeftButtonDown;

		private IntPtr RootHandle { get; set; }

		private bool _isMaximized;
		private bool _isActive;
		private int _windowDpi;

		public void SetRootHandle(IntPtr handle)
		{
			RootHandle = handle;
			UpdateDpi();
		}

		public void NotifyWindowActivated(bool activated)
		{
			// The state changes first, so handlers already see the new IsActive value.
			IsActive = activated;
			WindowActivated?.Invoke(this, new WindowActivatedEventArgs(activated));
		}

		public void NotifyPositionChanged(bool isMaximized)
		{
			IsMaximized = isMaximized;
			WindowPositionChanged?.Invoke(this, new WindowPositionChangedEventArgs(isMaximized));
		}

		public void NotifyWindowHidden()
		{
			WindowHidden?.Invoke(this, EventArgs.Empty);
		}

		public void NotifyBeforeWindowClosing()
		{
			WindowBeforeClosing?.Invoke(this, EventArgs.Empty);
		}

		public void NotifyWindowClosing(bool runningInBackground)
		{
			WindowClosing?.Invoke(this, new WindowClosingEventArgs(runningInBackground));
		}

		public void NotifyMouseLButtonDown()
		{
			MouseLeftButtonDown?.Invoke(this, EventArgs.Empty);
		}

		public void UpdateDpi()
		{
			// Uses RootHandle, not the window that Handle returns.
			WindowDpi = DPIPerMonitor.GetDpiForWindow(RootHandle);
		}

		public bool IsWindowForegroundedAndVisible()
		{
			return RootHandle == User32.GetForegroundWindow() && User32.IsWindowVisible(RootHandle);
		}

		public bool IsMaximized
		{
			get => _isMaximized;
			private set => SetProperty(ref _isMaximized, value, nameof(IsMaximized));
		}

		public bool IsActive
		{
			get => _isActive;
			private set => SetProperty(ref _isActive, value, nameof(IsActive));
		}

		/// <summary>
		/// Tests the window chosen by Handle, not RootHandle.
		/// </summary>
		public bool IsVisible => User32.IsWindowVisible(Handle);

		public IntPtr Handle
		{
			get
			{
				var result = IntPtr.Zero;
				UtilityMethods.CallOnUIThread(() =>
				{
					result = User32.GetActiveWindow();

					//walk up the ownership chain until we get to a window that should be considered
					while (result != IntPtr.Zero)
					{
						// A window that is not a WPF Window ends the walk and is used as the
						// parent.
						var source = HwndSource.FromHwnd(result)?.RootVisual as Window;
						if (source == null || !ShouldIgnoreWindowForParenting(source))
						{
							break;
						}

						// Moves up one level, and a zero handle ends the loop.
						result = User32.GetParent(result);
					}
				}, true);
				// Falls back to RootHandle when there is no active window or every window up the
				// chain is ignored.
				return result != IntPtr.Zero ? result : RootHandle;
			}
		}

		public int WindowDpi
		{
			get => _windowDpi;
			private set => SetProperty(ref _windowDpi, value, nameof(WindowDpi));
		}

		/// <summary>
		/// This overload also finds the attribute when it is declared on a base class of the
		/// window.
		/// </summary>
		private static bool ShouldIgnoreWindowForParenting(Window w)
		{
			return Attribute.GetCustomAttribute(w.GetType(), typeof(IgnoreWindowForParentingAttribute)) != null;
		}
	}
}
