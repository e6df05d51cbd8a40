using System.Collections.Generic;

namespace ObsaDex.CloudServices.Api.Models
{
	/// <summary>
	/// Contains unchanging metadata about a thumbnail for a Camtasia for Web video.
	/// </summary>
	public class ThumbnailInfo
	{
		/// <summary>
		/// Gets or sets the offset.
		/// </summary>
		/// <value>
		/// The offset.
		/// </value>
		public int offset { get; set; }
		/// <summary>
		/// Gets or sets the rectangle.
		/// </summary>
		/// <value>
		/// The rectangle.
		/// </value>
		public List<int> rect { get; set; }
	}
}
