/*
 * Uploads a group of chunks in a single storage call. Each chunk becomes metadata (index and size)
 * paired with an in-memory stream of its bytes, and storage failures are rethrown as upload
 * failures. ChunkSize totals the group's bytes.
 */
namespace ObsaDex.CloudServices.Api.Clients.Upload
{
    using global::ObsaDex.CloudServices.Api.Apis.Upload;
    using global::ObsaDex.CloudServices.Api.Models;
    using global::ObsaDex.CloudServices.Api.SystemWrapper;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    internal class ChunkSetUploader : IChunkUploader
    {
        private readonly IEnumerable<ChunkData> chunkSetData;

        public ChunkSetUploader(IEnumerable<ChunkData> dataset) => chunkSetData = dataset;

        public async Task UploadAsync(IObsaDexStorageApi storageApi)
        {
            Dictionary<ChunkMetadata, IReadOnlyStreamWrap> dictionary = chunkSetData.ToDictionary(
                data => new ChunkMetadata
                {
                    Index = data.GetIndex(),
                    SizeInBytes = data.GetSizeInBytes()
                },
                chunkData => (IReadOnlyStreamWrap)new MemoryStreamWrap(chunkData.GetBytes()));
            try
            {
                // First throws on an empty set, and only the first chunk's upload id is sent for
                // every chunk in the set.
                await storageApi.UploadFileChunkMultipleAsync(chunkSetData.First().GetUploadId(), dictionary).ConfigureAwait(false);
            }
            catch (StorageApiException exception)
            {
                // The storage exception is kept as the inner exception, so callers handle one
                // failure type and can still see the cause.
                throw new UploadFailedException(exception.Message, exception);
            }
        }

        public long ChunkSize
        {
            get
            {
                // The sum of each chunk's size; for example, chunks of 4 and 2 bytes give 6.
                return chunkSetData.Sum(data => data.GetSizeInBytes());
            }
        }
    }
}
