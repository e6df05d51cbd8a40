using System.Net.Http;
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	/// <summary>
	/// A thumbnail image of a stored file and the address it can be fetched from.
	/// </summary>
	public interface IThumbnail
	{
		string FileId { get; set; }

		string Folder { get; set; }

		string FileName { get; set; }

		string Url { get; }

		double TimeOffsetInSeconds { get; set; }

		int Height { get; set; }

		int Width { get; set; }

		int MinDimension { get; set; }

		Task<bool> IsReadyAsync(HttpClient httpClient);
	}
}
