using System.Collections.Generic;

namespace ObsaDex.CloudServices.Api.Models
{
	/// <summary>
	/// Describes a thumbnail that has been or is to be generated.
	/// </summary>
	public class ThumbnailRequest
	{
		/// <summary>
		/// Gets or sets the file ID of the generated thumbnail image.
		/// </summary>
		/// <remarks>This property only has meaning when serializing an ThumbnailRequest instance.</remarks>
		/// <value>
		/// The file ID.
		/// </value>
		public string FileId { get; set; }

		/// <summary>
		/// Gets or sets the file ID of the source video file to be
		/// used to generate a thumbnail image.
		/// </summary>
		/// <remarks>This property only has meaning when deserializing an ThumbnailRequest instance.</remarks>
		/// <value>
		/// The source file ID.
		/// </value>
		public string SourceFileId { get; set; }

		/// <summary>
		/// Gets or sets the thumbnails.
		/// </summary>
		/// <value>
		/// The thumbnails.
		/// </value>
		public List<ThumbnailRequestInfo> Thumbnails { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="ThumbnailRequest"/> class.
		/// </summary>
		/// <param name="fileId">The file ID of the newly created thumbnail image.</param>
		/// <param name="thumbnails">The thumbnail request infos.</param>
		public ThumbnailRequest(string fileId, List<ThumbnailRequestInfo> thumbnails)
			: this(fileId, null, thumbnails)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ThumbnailRequest"/> class.
		/// </summary>
		/// <param name="fileId">The file ID of the newly created thumbnail image.</param>
		/// <param name="sourceFileId">The source file ID of the video file from which to create the thumbnail.</param>
		/// <param name="thumbnails">The thumbnail request infos.</param>
		public ThumbnailRequest(string fileId, string sourceFileId, List<ThumbnailRequestInfo> thumbnails)
		{
			// The two-argument constructor passes null here for the source id.
			FileId = fileId;
			// The source id may be null. Per the remarks it only matters when deserializing.
			SourceFileId = sourceFileId;
			// The list is kept by reference, so later changes made by the caller show up in this
			// request.
			Thumbnails = thumbnails;
		}
	}
}
