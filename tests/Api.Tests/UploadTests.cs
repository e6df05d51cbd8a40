using System.Linq;
using ObsaDex.CloudServices.Api.Apis.Upload;
using ObsaDex.CloudServices.Api.Clients.Upload;
using ObsaDex.CloudServices.Api.Common;
using Xunit;

namespace Api.Tests
{
    public class UploadTests
    {
        [Fact]
        public void ExpectedChunkCalculatorSplitsIntoFullChunksAndARest()
        {
            var chunks = new ExpectedChunkCalculator(4).Calculate(10);

            Assert.Equal(new long[] { 0, 1, 2 }, chunks.Select(c => c.Index));
            Assert.Equal(new[] { 4, 4, 2 }, chunks.Select(c => c.SizeInBytes));
            Assert.Empty(new ExpectedChunkCalculator(4).Calculate(0));
        }

        [Fact]
        public void UploadManagerGroupsChunksIntoRequestsInSequenceOrder()
        {
            var chunks = Enumerable.Range(1, 5).Select(i => new FetchingRequestChunk("file", i - 1, new byte[i])).ToList();

            var single = new UploadManager(1).Chunkify(chunks).ToList();
            var grouped = new UploadManager(2).Chunkify(chunks).ToList();

            Assert.Equal(new long[] { 1, 2, 3, 4, 5 }, single.Select(u => u.ChunkSize));
            Assert.All(single, u => Assert.IsType<ChunkUploader>(u));
            Assert.Equal(new long[] { 3, 7, 5 }, grouped.Select(u => u.ChunkSize));
            Assert.All(grouped, u => Assert.IsType<ChunkSetUploader>(u));
        }
    }
}
