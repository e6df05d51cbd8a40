using System.Collections.Generic;

namespace ObsaDex.CloudServices.Api.Clients.Upload
{
	/// <summary>
	/// Splits a sequence of chunks into upload requests.
	/// </summary>
	public interface IChunkingStrategy
	{
		IEnumerable<IChunkUploader> Chunkify(IEnumerable<ChunkData> chunks);
	}
}
