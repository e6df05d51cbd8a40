/*
 * Exercises StorageClient and the metadata and thumbnail clients against a fresh Cloud. The
 * Storage and Upload helpers are shared with ErrorMappingTests. An upload is split into chunks,
 * sent, and completed, and completion compares the chunks received with the ones expected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Upload;
using ObsaDex.CloudServices.Api.Clients.Upload;
using ObsaDex.CloudServices.Api.Models;
using ObsaDex.CloudServices.Api.SystemWrapper;
using Xunit;

namespace Api.Tests
{
	public class StorageJobTests
	{
		/// <summary>
		/// The factory's result is cast to StorageClient to reach ChunksPerRequest and StorageApi.
		/// </summary>
		internal static StorageClient Storage(Cloud cloud, string clientId = "client-a") =>
			(StorageClient)new StorageClientFactory(cloud.Url, cloud.Http).Create(cloud.Tokens(clientId));

		/// <summary>
		/// Stores a completed three-byte "a.txt" owned by clientId and returns its metadata.
		/// </summary>
		internal static Task<FileMetadata> Upload(Cloud cloud, string clientId = "client-a") =>
			Storage(cloud, clientId).UploadAndCompleteAsync(new MemoryStream(new byte[] { 1, 2, 3 }), "a.txt");

		[Theory]
		[InlineData(1u)]
		[InlineData(2u)]
		public async Task UploadSendsTenMiBAsThreeChunksAndCompletesIt(uint chunksPerRequest)
		{
			using var cloud = new Cloud();
			var storage = Storage(cloud);
			storage.ChunksPerRequest = chunksPerRequest;
			// 10 << 20 is 10,485,760 bytes. Split into 4 MiB chunks, that makes chunks 0 and 1 of
			// 4 MiB and chunk 2 with the 2 MiB rest, the same for one or two chunks per request.
			var bytes = new byte[10 << 20];
			new Random(1).NextBytes(bytes);

			var file = await storage.UploadAndCompleteAsync(new MemoryStream(bytes), "ten.bin");

			Assert.True(file.IsComplete);
			Assert.Equal(new[] { (0L, 4 << 20), (1L, 4 << 20), (2L, 2 << 20) }, file.UploadedChunks.Select(c => (c.Index, c.SizeInBytes)));
			Assert.Equal(bytes, await cloud.Http.GetByteArrayAsync(file.ContentUri));
		}

		[Fact]
		public async Task CompletingWithoutAChunkNamesThatChunk()
		{
			using var cloud = new Cloud();
			var storage = Storage(cloud);
			var id = (await storage.NewUploadAsync("b.bin")).FileId;
			// Only chunk 0 is sent. The expected list also names chunk 1 of two bytes, so the
			// MissingChunksException must name exactly that chunk.
			await storage.StorageApi.UploadFileChunkAsync(id, 0, new MemoryStreamWrap(new byte[4]), 4);

			var expected = new List<ChunkMetadata> { new ChunkMetadata { Index = 0, SizeInBytes = 4 }, new ChunkMetadata { Index = 1, SizeInBytes = 2 } };
			var error = await Assert.ThrowsAsync<MissingChunksException>(() => storage.CompleteAsync("b.bin", id, expected));

			Assert.Equal((1L, 2), (error.MissingChunks.Single().Index, error.MissingChunks.Single().SizeInBytes));
		}

		[Fact]
		public async Task StoredFileIsCopiedHandedOverAndDeleted()
		{
			using var cloud = new Cloud();
			var storage = Storage(cloud);
			var original = await Upload(cloud);

			var copy = await storage.GetFileMetadataAsync(await storage.CopyFileAsync(original.FileId));
			// The original file is moved to client-b and read back with client-b's tokens. The
			// copy stays with client-a.
			var moved = await storage.ChangeFileOwnerAsync(original.FileId, "client-b");
			await storage.DeleteFileAsync(copy.FileId);

			Assert.Equal(("a.txt", true, "client-a"), (copy.FileName, copy.IsComplete, copy.OwnerObsaDexId));
			Assert.Equal("client-b", (await Storage(cloud, "client-b").GetFileMetadataAsync(moved.FileId)).OwnerObsaDexId);
			// Reading the deleted copy raises InvalidCloudFileException.
			await Assert.ThrowsAsync<InvalidCloudFileException>(() => storage.GetFileMetadataAsync(copy.FileId));
		}

		[Fact]
		public async Task MetadataIsSetAndReadSinglyAndInABatch()
		{
			using var cloud = new Cloud();
			var id = (await Upload(cloud)).FileId;
			var metadata = new FileMetadataApi(cloud.Tokens(), new Uri(cloud.Url), cloud.Http);

			await metadata.SetAsync(id, new MetadataEntry { Name = "title", Value = "A" });
			var one = await metadata.GetAsync(id);
			// The batch read includes an id with no file. Only the known file is expected back.
			var batch = await metadata.GetAsync(new[] { id, "unknown" });

			Assert.Equal("A", one.Metadata.Single(e => e.Name == "title").Value);
			Assert.True(one.IsReady);
			Assert.Equal(id, batch.Single().Id);
		}

		[Fact]
		public async Task ThumbnailIsReadyOnceMadeBesideTheContent()
		{
			using var cloud = new Cloud();
			var id = (await Upload(cloud)).FileId;
			var thumbnails = new ThumbnailApi(new Uri(cloud.Url), new Uri(cloud.Url), cloud.Tokens(), cloud.Http);
			// The thumbnail handle is taken before any thumbnail exists and is not ready. After
			// CreateThumbnailsAsync, the same handle reports ready.
			var unmade = await thumbnails.GetThumbnailAsync(id, null, "t.png");
			var readyBefore = await unmade.IsReadyAsync(cloud.Http);

			var made = (await thumbnails.CreateThumbnailsAsync(id, new[] { new ThumbnailRequestInfo("t.png"), new ThumbnailRequestInfo("t.png") { Folder = "small" } })).ToList();

			Assert.False(readyBefore);
			// A Folder puts the thumbnail under its own path segment: content/{id}/small/t.png
			// instead of content/{id}/t.png.
			Assert.Equal(new[] { $"{cloud.Url}content/{id}/t.png", $"{cloud.Url}content/{id}/small/t.png" }, made.Select(t => t.Url));
			Assert.True(await unmade.IsReadyAsync(cloud.Http));
			Assert.True(await made[1].IsReadyAsync(cloud.Http));
		}
	}
}
