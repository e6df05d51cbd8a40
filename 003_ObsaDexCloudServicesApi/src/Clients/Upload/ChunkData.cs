namespace ObsaDex.CloudServices.Api.Clients.Upload
{
	/// <summary>
	/// One chunk of an upload: its position, size, bytes and the upload it belongs to.
	/// </summary>
	public abstract class ChunkData
	{
		public abstract long GetIndex();

		public abstract int GetSizeInBytes();

		public abstract byte[] GetBytes();

		public abstract string GetUploadId();
	}
}
