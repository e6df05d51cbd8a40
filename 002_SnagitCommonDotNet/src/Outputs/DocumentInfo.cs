using System;
using System.Windows;

namespace SnagitCommonDotNet.Outputs
{
	/// <summary>
	/// Plain data holder describing a captured document; every property is settable and none is
	/// validated here.
	/// </summary>
	public class DocumentInfo
	{
		/// <summary>
		/// Duration of file in seconds, if available.
		/// </summary>
		public Int32 DurationInSeconds { get; set; }

		/// <summary>
		/// Does file dialog own file referenced or should something else clean it up?
		/// </summary>
		public bool ShouldCleanupFile { get; set; }

		/// <summary>
		/// Handle to thumbnail for file if one is available.
		/// </summary>
		public IntPtr ThumbnailHandle { get; set; }

		/// <summary>
		/// Gets or sets the display name.
		/// </summary>
		/// <value>The document name.</value>
		public string DocumentName { get; set; }

		public string FilePath { get; set; }

		public Size Dimensions { get; set; }
		/// <summary>
		/// Stored as a double; the unit is not fixed by this class, so producers and consumers must
		/// agree on it.
		/// </summary>
		public double FileSize { get; set; }

		/// <summary>
		/// These flags are independent; nothing here keeps them mutually exclusive.
		/// </summary>
		public bool IsAnimatedGif { get; set; }
		public bool IsImage { get; set; }
		public bool IsVideo { get; set; }
	}
}
