/*
 * Turns a sequence of chunks into uploaders. When the per-request count is 1, each chunk gets its
 * own ChunkUploader; otherwise consecutive chunks are grouped into ChunkSetUploaders of up to that
 * many chunks each. The result is lazy, so grouping runs only when it is enumerated.
 */
namespace ObsaDex.CloudServices.Api.Clients.Upload
{
    using ObsaDex.CloudServices.Api.Apis.Upload;
    using ObsaDex.CloudServices.Api.Models;
    using System.Collections.Generic;
    using System.Linq;
    using ObsaDex.CloudServices.Api.SystemWrapper;

    internal class UploadManager : IChunkingStrategy
    {
        private readonly uint chunksPerRequest;

        public UploadManager(uint chunkChunksPerRequest) => chunksPerRequest = chunkChunksPerRequest;

        public IEnumerable<IChunkUploader> Chunkify(
            IEnumerable<ChunkData> chunks)
        {
            if (chunksPerRequest == 1u)
            {
                return chunks
                    .Select(
                        chunk =>
                        new ChunkUploader(chunk));
            }

            // The chunk's position in the input, not its own index, decides its group. For
            // example, with 3 per request, positions 0–2 form group 0 and positions 3–5 form group
            // 1.
            return chunks
                .Select((data, index) => new IndexedChunk<int, ChunkData>(index, data))
                .GroupBy(MaxChunkCountGrouping)
                .Select(grouping => new ChunkSetUploader(grouping.Select(intermediary => intermediary.Chunk)));
        }

        private long MaxChunkCountGrouping(IndexedChunk<int, ChunkData> indexedChunk)
        {
            // Integer division; a per-request count of 0 throws DivideByZeroException when the
            // groups are enumerated.
            return indexedChunk.ChunkIndex / chunksPerRequest;
        }
    }
}
