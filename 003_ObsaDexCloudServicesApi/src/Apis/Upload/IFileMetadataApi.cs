using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	/// <summary>
	/// Reads and writes the metadata stored with uploaded files.
	/// </summary>
	public interface IFileMetadataApi
	{
		HttpClient HttpClient { get; set; }

		Task<MetadataResponse> GetAsync(string id);

		Task<List<MetadataResponse>> GetAsync(IEnumerable<string> ids);

		Task SetAsync(string id, MetadataEntry metadata);

		Task SetAsync(string id, IEnumerable<MetadataEntry> metadata);

		Task UpdateFromXmpAsync(string id, string xmpId);
	}
}
