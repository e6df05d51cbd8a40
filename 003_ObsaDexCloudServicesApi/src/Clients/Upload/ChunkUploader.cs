/*
 * Uploads one chunk per storage call, sending its upload id, index, size and an in-memory stream
 * of its bytes. Storage failures surface as UploadFailedException.
 */
namespace ObsaDex.CloudServices.Api.Clients.Upload
{
    using global::ObsaDex.CloudServices.Api.Apis.Upload;
    using global::ObsaDex.CloudServices.Api.Models;
    using global::ObsaDex.CloudServices.Api.SystemWrapper;
    using System.Threading.Tasks;

    internal class ChunkUploader : IChunkUploader
    {
        private readonly ChunkData chunk;

        public ChunkUploader(ChunkData chunkData) => chunk = chunkData;

        public async Task UploadAsync(IObsaDexStorageApi storageApi)
        {
            try
            {
                // Building the stream happens inside the try, but only StorageApiException is
                // translated; any other exception propagates unchanged.
                var memoryStreamWrap = new MemoryStreamWrap(chunk.GetBytes());
                await storageApi.UploadFileChunkAsync(chunk.GetUploadId(), chunk.GetIndex(), memoryStreamWrap, chunk.GetSizeInBytes()).ConfigureAwait(false);
            }
            catch (StorageApiException exception)
            {
                throw new UploadFailedException(exception.Message, exception);
            }
        }

        public long ChunkSize
        {
            get
            {
                // The same value that is passed as the size argument of the upload call.
                return chunk.GetSizeInBytes();
            }
        }
    }
}
