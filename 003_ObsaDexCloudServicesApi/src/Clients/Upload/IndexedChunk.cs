namespace ObsaDex.CloudServices.Api.Clients.Upload
{
	/// <summary>
	/// Pairs a chunk with an index.
	/// </summary>
	internal class IndexedChunk<TIndex, TChunk>
	{
		public IndexedChunk(TIndex chunkIndex, TChunk chunk)
		{
			ChunkIndex = chunkIndex;
			Chunk = chunk;
		}

		public TIndex ChunkIndex { get; }

		public TChunk Chunk { get; }
	}
}
