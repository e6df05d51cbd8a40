using ObsaDex.CloudServices.Api.Clients.Upload;

namespace ObsaDex.CloudServices.Api.Common
{
	/// <summary>
	/// One chunk of a file upload whose bytes have already been read from the source stream.
	/// </summary>
	internal class FetchingRequestChunk : ChunkData
	{
		private readonly string fileId;
		private readonly long chunkIndex;
		private readonly byte[] bytes;

		public FetchingRequestChunk(string fileId, long chunkIndex, byte[] bytes)
		{
			this.fileId = fileId;
			this.chunkIndex = chunkIndex;
			this.bytes = bytes;
		}

		public override string GetUploadId() => fileId;

		public override long GetIndex() => chunkIndex;

		public override int GetSizeInBytes() => bytes.Length;

		public override byte[] GetBytes() => bytes;
	}
}
