using System.Collections.Generic;

namespace ObsaDex.CloudServices.Api.Models
{
	/// <summary>
	/// A simple object containing basic metadata about <see cref="ObsaDex.CloudServices.Api.Models.AssetService.Asset" /> content.
	/// </summary>
	public class MediaInfo
	{
		/// <summary>
		/// Gets or sets the thumbnails that have been generated for this video.
		/// </summary>
		/// <value>
		/// The thumbnails.
		/// </value>
		public List<ThumbnailInfo> Thumbnails { get; set; }

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>
		/// The title.
		/// </value>
		public string Title { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the latitude.
		/// </summary>
		/// <value>
		/// The latitude.
		/// </value>
		public float? Latitude { get; set; }

		/// <summary>
		/// Gets or sets the longitude.
		/// </summary>
		/// <value>
		/// The longitude.
		/// </value>
		public float? Longitude { get; set; }


		/// <summary>
		/// Gets or sets a value indicating whether this instance is review.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is review; otherwise, <c>false</c>.
		/// </value>
		public bool IsReview { get; set; }

		/// <summary>
		/// Gets or sets the date recorded.
		/// </summary>
		/// <value>
		/// The date recorded.
		/// </value>
		public string DateRecorded { get; set; }

		/// <summary>
		/// Gets or sets the tags.
		/// </summary>
		/// <value>
		/// The tags.
		/// </value>
		public string[] Tags { get; set; }
		
		/// <summary>
		/// Gets or sets the video identifier.
		/// </summary>
		/// <value>
		/// The video identifier.
		/// </value>
		public string VideoId { get; set; }

		/// <summary>
		/// Gets or sets the xmp identifier.
		/// </summary>
		/// <value>
		/// The xmp identifier.
		/// </value>
		public string XmpId { get; set; }

		/// <summary>
		/// Gets or sets the poster identifier.
		/// </summary>
		/// <value>
		/// The poster identifier.
		/// </value>
		public string PosterId { get; set; }

		/// <summary>
		/// Gets or sets the sprite map identifier.
		/// </summary>
		/// <value>
		/// The sprite map identifier.
		/// </value>
		public string SpriteId { get; set; }
	}
}
