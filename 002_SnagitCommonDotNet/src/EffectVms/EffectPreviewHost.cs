using SnagitCommonDotNet.Utilities;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using NativeMethods = SnagitCommonDotNet.Utilities.NativeMethods;

namespace SnagitCommonDotNet.EffectVms
{
	/// <summary>
	///     Wrapping control for the SnagIt interop
	/// </summary>
	public class EffectPreviewHost : HwndHost
	{
		/// <summary>
		/// The Height of the cell
		/// </summary>
		public const double PreviewHeight = 138.00;
		/// <summary>
		/// The Width of the cell
		/// </summary>
		public const double PreviewWidth = 230.00;

		private const uint WS_CHILD = 0x40000000;
		private const uint WS_VISIBLE = 0x10000000;
		private const uint WS_CLIPCHILDREN = 0x02000000;
		private const int WM_SIZE = 0x0005;

		public delegate void EffectPreviewHostLoadedHandler(object sender, EffectHostLoadedEventArgs e);
		/// <summary>
		/// The margin used around the preview
		/// </summary>
		public static Thickness PreviewMargin = new Thickness(0, 10, 0, PreviewHeight);

		/// <summary>
		/// The Hwnd of the preview window
		/// </summary>
		public static IntPtr PreviewHwnd { get; private set; }

		/// <summary>
		/// Raised when the host is loaded
		/// </summary>
		public static event EffectPreviewHostLoadedHandler EffectPreviewHostLoaded;

		/// <summary>
		/// Builds the hosted window
		/// </summary>
		/// <param name="hwndParent"></param>
		/// <returns></returns>
		protected override HandleRef BuildWindowCore(HandleRef hwndParent)
		{
			// The window is sized from points to pixels, so the preview matches the display
			// scaling.
			PreviewHwnd = NativeMethods.CreateWindowEx(
				0,
				"STATIC",
				"",
				WS_CHILD | WS_CLIPCHILDREN | WS_VISIBLE,
				0,
				0,
				(int) ObsaDex.Win32.ScaleUI.ConvertPointToPixelX(PreviewWidth),
				(int) ObsaDex.Win32.ScaleUI.ConvertPointToPixelY(PreviewHeight),
				hwndParent.Handle,
				(IntPtr)2,
				IntPtr.Zero,
				0);

			// Handlers get the preview window at creation; EffectToPreview is null when
			// DataContext is not EffectSettings.
			EffectPreviewHostLoaded?.Invoke(this, new EffectHostLoadedEventArgs(DataContext as EffectSettings));
			return new HandleRef(this, PreviewHwnd);
		}

		/// <summary>
		/// destroys the window
		/// </summary>
		/// <param name="hwnd"></param>
		protected override void DestroyWindowCore(HandleRef hwnd)
		{
			NativeMethods.DestroyWindow(hwnd.Handle);
		}

		/// <summary>
		/// Receives messages from the host
		/// </summary>
		/// <param name="hwnd"></param>
		/// <param name="msg"></param>
		/// <param name="wParam"></param>
		/// <param name="lParam"></param>
		/// <param name="handled"></param>
		/// <returns></returns>
		protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// Resize the window
			if (msg == WM_SIZE)
			{
				// WM_SIZE packs width in the low 16 bits and height in the high 16 bits of lParam.
				var sizeParam = unchecked((uint) ((ulong) lParam.ToInt64()));
				// Sign-extended through short, so each value is read as a signed 16-bit number.
				Width = unchecked((int) (short) sizeParam);
				Height = unchecked((int) (short) (sizeParam >> 16));
			}
			// Left unhandled so default processing still runs after the size is copied.
			handled = false;
			return IntPtr.Zero;
		}
	}
}
