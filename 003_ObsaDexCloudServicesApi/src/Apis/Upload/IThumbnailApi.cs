using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Models;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	/// <summary>
	/// Requests thumbnails of uploaded files and finds where they are stored.
	/// </summary>
	public interface IThumbnailApi
	{
		HttpClient HttpClient { get; set; }

		Task<IThumbnail> CreateThumbnailAsync(string fileId, ThumbnailRequestInfo thumbnailRequestInfo);

		/// <summary>
		/// This overload makes several thumbnails of one file, one for each request info.
		/// </summary>
		Task<IEnumerable<IThumbnail>> CreateThumbnailsAsync(string fileId, IEnumerable<ThumbnailRequestInfo> thumbnailRequests);

		/// <summary>
		/// This overload takes the whole request as one object.
		/// </summary>
		Task<IEnumerable<IThumbnail>> CreateThumbnailsAsync(ThumbnailRequest thumbnailRequest);

		Task<IThumbnail> GetThumbnailAsync(string fileId, string folder, string fileName);
	}
}
