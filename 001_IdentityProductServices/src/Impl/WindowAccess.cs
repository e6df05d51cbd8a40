/*
 * Gets one window of a fixed WindowType from a factory when it is first needed, keeps it parented
 * to a handle supplied by the caller, and closes it on request. When auto-management is on, a
 * Closed handler clears the cached window, so the next access asks the factory for a new one.
 * Shutdown sets the result, closes the window and drops the reference.
 */
using System;
using System.Diagnostics;
using Identity.Product.Services.Interfaces;
using Identity.Product.UI.Interfaces;

namespace Identity.Product.Services.Impl
{
	internal class WindowAccess<T> where T: IWindow
	{
		private IWindow _window;
		private readonly IWindowFactory _windowFactory;
		private readonly WindowType _windowType;
		private readonly Func<IntPtr> _parentWindowProvider;

		private readonly bool _autoManageWindowLifetime;

		public WindowAccess(IWindowFactory wndFactory, WindowType windowType, Func<IntPtr> parentWindowProvider, bool autoManageWindowLifetime = true)
		{
			_windowFactory = wndFactory;
			_windowType = windowType;
			_parentWindowProvider = parentWindowProvider;
			_autoManageWindowLifetime = autoManageWindowLifetime;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public T Window
		{
			get
			{
				if (_window == null)
				{
					_window = _windowFactory.GetWindow(_windowType);
					if (_autoManageWindowLifetime)
					{
						_window.Closed += delegate
						{
							// Make sure references and resources are released.
							_window.ViewModel = null;
							_window = null;
						};
					}
				}

				if (_parentWindowProvider != null)
				{
					var parentWindow = _parentWindowProvider();
					// A zero handle is ignored, and the parent is set only when it changes, so
					// repeated reads do not reassign it.
					if (!parentWindow.Equals(IntPtr.Zero) && !parentWindow.Equals(_window.ParentHwnd))
					{
						_window.ParentHwnd = parentWindow; 
					}
				}

				// This cast fails at runtime if the factory returns a window that is not a T.
				return (T)_window;
			}
		}

		public bool HasWindow
		{
			get { return _window != null; }
		}

		public void Shutdown(Outcome outcome = Outcome.Cancel)
		{
			if (HasWindow)
			{
				_window.ModalResult = outcome;
				_window.Shutdown();
				_window.ViewModel = null; // Ensure references are released.
				_window = null;
			}
		}
	}
}
