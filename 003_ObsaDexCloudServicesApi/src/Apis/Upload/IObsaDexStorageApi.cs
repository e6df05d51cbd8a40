using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Models;
using ObsaDex.CloudServices.Api.SystemWrapper;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	/// <summary>
	/// The storage service's files endpoint: create, upload chunks, complete, copy and delete files.
	/// </summary>
	public interface IObsaDexStorageApi
	{
		HttpClient HttpClient { get; set; }

		Task<NewResult> NewUploadAsync(NewUploadDetails newUploadDetails);

		Task<NewResult> NewUploadFromUrlAsync(NewUploadFromUrlDetails newUploadDetails);

		Task<FileMetadata> ChangeFileOwnerAsync(string fileId, string newObsaDexId);

		Task ProcessFileAsync(string id, string type, IDictionary<string, string> values);

		/// <summary>
		/// sizeInBytes is an int, so one chunk can be at most 2,147,483,647 bytes, while chunkIndex
		/// is a long.
		/// </summary>
		Task UploadFileChunkAsync(string id, long chunkIndex, IReadOnlyStreamWrap stream, int sizeInBytes);

		/// <summary>
		/// Each stream in the dictionary is keyed by the metadata of the chunk it carries.
		/// </summary>
		Task UploadFileChunkMultipleAsync(string id, IDictionary<ChunkMetadata, IReadOnlyStreamWrap> chunks);

		Task<FileMetadata> GetFileMetadataAsync(string fileId);

		/// <summary>
		/// This overload also takes an expiry time along with the file id.
		/// </summary>
		Task<FileMetadata> GetFileMetadataAsync(string fileId, DateTime expiryTime);

		/// <summary>
		/// expectedChunks is a List, so the chunks are passed in a fixed order.
		/// </summary>
		Task CompleteAsync(string id, List<ChunkMetadata> expectedChunks, ConflictHandlingMode conflictHandlingMode);

		Task<NewResult> CopyFileAsync(CopyFileDetails copyFileDetails);

		Task DeleteFileAsync(string fileId);
	}
}
