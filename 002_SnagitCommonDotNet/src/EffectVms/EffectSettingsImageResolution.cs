/*
 * Settings for the image resolution effect, whose Resolution starts at the desktop's horizontal
 * DPI. That DPI is read once for each new instance.
 */
using System;
using ObsaDex.Win32;

namespace SnagitCommonDotNet.EffectVms
{
	[Serializable]
	public class EffectSettingsImageResolution : EffectSettings
	{
		/// <summary>
		/// Gets the desktop device context, reads LOGPIXELSX and releases the context before
		/// returning the value.
		/// </summary>
		private static int GetDpiResolution()
		{
			IntPtr desktop = User32.GetDesktopWindow();

			IntPtr desktopDC = User32.GetDC(desktop);

			int logPixelsX = GDI32.GetDeviceCaps(desktopDC, GDI32.DeviceCap.LOGPIXELSX);

			User32.ReleaseDC(desktop, desktopDC);

			return logPixelsX;
		}

		private int resolution = GetDpiResolution();

		public int Resolution
		{
			get => this.resolution;
			set => this.SetProperty(ref this.resolution, value);
		}
	}
}
