namespace ObsaDex.CloudServices.Api.Models
{
	/// <summary>
	/// Additional details about a thumbnail generated for a Camtasia for Web video.
	/// </summary>
	public class ThumbnailRequestInfo
	{
		/// <summary>
		/// Gets or sets the name of the file.
		/// </summary>
		/// <value>
		/// The name of the file.
		/// </value>
		public string FileName { get; set; }

		/// <summary>
		/// Gets or sets the folder.
		/// </summary>
		/// <value>
		/// The folder.
		/// </value>
		public string Folder { get; set; }

		/// <summary>
		/// Gets or sets the time offset in seconds.
		/// </summary>
		/// <value>
		/// The time offset in seconds.
		/// </value>
		public double TimeOffsetInSeconds { get; set; }

		/// <summary>
		/// Gets or sets the min dimension.
		/// </summary>
		/// <value>
		/// The min dimension.
		/// </value>
		public int? MinDimension { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="ThumbnailRequestInfo"/> class.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		public ThumbnailRequestInfo(string fileName)
		{
			// Only the file name is set. Folder stays null, TimeOffsetInSeconds stays 0 and
			// MinDimension stays null until they are assigned.
			FileName = fileName;
		}
	}
}
