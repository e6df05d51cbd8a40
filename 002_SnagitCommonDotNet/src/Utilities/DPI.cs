/*
 * Converts between device-independent units (1/96 inch) and physical pixels using a separate X and
 * Y scale taken from a DPI reading. The constructors set the scale from the current screen's or a
 * given window's DPI, and UpdateWithWindowDpi can refresh it later for a window. Every conversion
 * reads the same m_scale, multiplying to go to pixels and dividing to come back.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace SnagitCommonDotNet.Utilities
{
	public class DPI
	{
		private System.Windows.Point m_scale;

		public DPI()
		{
			int dpi = ObsaDex.DPI.DPIPerMonitor.GetDpiForScreen();
			SetScaleFromLogPixels( dpi, dpi );
		}

		public DPI( IntPtr hwnd )
		{
			UpdateWithWindowDpi( hwnd );
		}

		public void UpdateWithWindowDpi( IntPtr hwnd )
		{
			int dpi = ObsaDex.DPI.DPIPerMonitor.GetDpiForWindow( hwnd );
			SetScaleFromLogPixels( dpi, dpi );
		}

		public void SetScaleFromLogPixels( double logPixelsX, double logPixelsY )
		{
			// 96 DPI is the 100% baseline: at 144 DPI the scale is 1.5, so ToPixelX(100) returns
			// 150 and FromPixelX(150) returns 100.
			m_scale.X = (double)( logPixelsX / 96.0 );
			m_scale.Y = (double)( logPixelsY / 96.0 );
		}

		public double ToPixelX( double x )
		{
			return (double)( x * m_scale.X );
		}

		public double ToPixelY( double y )
		{
			return (double)( y * m_scale.Y );
		}
		
		public double FromPixelX( double x )
		{
			return (double)( x / m_scale.X );
		}

		public double FromPixelY( double y )
		{
			return (double)( y / m_scale.Y );
		}

		public System.Windows.Point ToPixels( System.Windows.Point point )
		{
			return new System.Windows.Point( point.X * m_scale.X,
			                                 point.Y * m_scale.Y );
		}

		public System.Windows.Size ToPixels( System.Windows.Size size )
		{
			return new System.Windows.Size( size.Width * m_scale.X,
			                                size.Height * m_scale.Y );
		}

		public System.Windows.Point FromPixels( System.Windows.Point point )
		{
			// Point is a struct, so only this local copy is changed; the caller's value is left as
			// it was.
			point.X = point.X / m_scale.X;
			point.Y = point.Y / m_scale.Y;
			return point;
		}

		public System.Windows.Rect ToPixels( System.Windows.Rect rect )
		{
			rect.X      = (double)( rect.X * m_scale.X );
			rect.Y      = (double)( rect.Y * m_scale.Y );
			rect.Width  = (double)( rect.Width * m_scale.X );
			rect.Height = (double)( rect.Height * m_scale.Y );

			return rect;
		}

		/// <summary>
		/// Each divided value is rounded to the nearest integer: at scale 1.5 a 100-pixel width
		/// becomes 67.
		/// </summary>
		public System.Drawing.Rectangle FromPixels( System.Drawing.Rectangle rect )
		{
			return new System.Drawing.Rectangle( (int)Math.Round( rect.X / m_scale.X ),
			                                     (int)Math.Round( rect.Y / m_scale.Y ),
			                                     (int)Math.Round( rect.Width / m_scale.X ),
			                                     (int)Math.Round( rect.Height / m_scale.Y ) );
		}

		public System.Windows.Rect FromPixels( System.Windows.Rect rect )
		{
			return new System.Windows.Rect( rect.X / m_scale.X,
			                                rect.Y / m_scale.Y,
			                                rect.Width / m_scale.X,
			                                rect.Height / m_scale.Y );
		}

		public Transform ToPixelTransform
		{
			get
			{
				return new ScaleTransform( m_scale.X, m_scale.Y );
			}
		}

		public Transform FromPixelTransform
		{
			get
			{
				// This is the reciprocal of ToPixelTransform, so applying both in turn gives back
				// the original geometry. Each read of either property builds a new transform.
				return new ScaleTransform( 1 / m_scale.X, 1 / m_scale.Y );
			}
		}
	}
}
