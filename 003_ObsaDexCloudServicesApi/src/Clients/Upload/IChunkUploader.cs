using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Upload;

namespace ObsaDex.CloudServices.Api.Clients.Upload
{
	/// <summary>
	/// Sends one upload request holding one or more chunks.
	/// </summary>
	public interface IChunkUploader
	{
		Task UploadAsync(IObsaDexStorageApi storageApi);

		/// <summary>
		/// Total size in bytes of the chunks this request sends.
		/// </summary>
		long ChunkSize { get; }
	}
}
