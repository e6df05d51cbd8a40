using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Upload;
using ObsaDex.CloudServices.Api.Models;
using ObsaDex.CloudServices.Api.SystemWrapper;

namespace ObsaDex.CloudServices.Api.Clients.Upload
{
	/// <summary>
	/// Uploads files to cloud storage in chunks and works with the stored files.
	/// </summary>
	public interface IStorageClient
	{
		/// <summary>
		/// The storage API every call goes through.
		/// </summary>
		IObsaDexStorageApi StorageApi { get; set; }

		/// <summary>
		/// Shared storage the new uploads are created in, if any.
		/// </summary>
		string SharedStorageId { get; set; }

		/// <summary>
		/// Uploads the file at filePath, read through file, and completes it.
		/// </summary>
		Task<FileMetadata> UploadAndCompleteAsync(string filePath, IFile file);

		Task<FileMetadata> UploadAndCompleteAsync(string filePath, CancellationToken token, IFile file);

		/// <summary>
		/// Uploads the whole stream as a new file named fileName and completes it.
		/// </summary>
		Task<FileMetadata> UploadAndCompleteAsync(Stream stream, string fileName);

		Task<FileMetadata> UploadAndCompleteAsync(Stream stream, string fileName, CancellationToken token);

		/// <summary>
		/// Uploads the whole stream into the already created file storageFileId and completes it.
		/// </summary>
		Task<FileMetadata> UploadAndCompleteAsync(Stream stream, string fileName, CancellationToken token, string storageFileId);

		/// <summary>
		/// Uploads a file as a supporting file of the type given to parentFileId, and completes it.
		/// </summary>
		Task<FileMetadata> UploadAndCompleteSupportingFileAsync(string filePath, string parentFileId, string supportingFileType, IFile file);

		Task<FileMetadata> UploadAndCompleteSupportingFileAsync(string filePath, string parentFileId, string supportingFileType, CancellationToken token, IFile file);

		Task<FileMetadata> UploadAndCompleteSupportingFileAsync(Stream stream, string fileName, string parentFileId, string supportingFileType);

		Task<FileMetadata> UploadAndCompleteSupportingFileAsync(Stream stream, string fileName, string parentFileId, string supportingFileType, CancellationToken token);

		/// <summary>
		/// Uploads every chunk of the stream without completing the file; returns the chunks sent.
		/// </summary>
		Task<List<ChunkMetadata>> UploadFileChunksAsync(Stream stream, string fileName, CancellationToken token, string storageFileId);

		Task<FileMetadata> ChangeFileOwnerAsync(string fileId, string newObsaDexId);

		Task<FileMetadata> GetFileMetadataAsync(string fileId);

		/// <summary>
		/// Gets the metadata with content links valid until expiryTime.
		/// </summary>
		Task<FileMetadata> GetFileMetadataAsync(string fileId, DateTime expiryTime);

		/// <summary>
		/// Creates a stored file from the content at fileUrl; returns the new file id.
		/// </summary>
		Task<string> CreateFileFromUrlAsync(string fileUrl);

		Task<string> CreateFileFromUrlAysnc(string fileUrl, string contentType);

		Task<string> CreateFileFromUrlAsync(string fileUrl, string fileName, string contentType);

		/// <summary>
		/// Copies a stored file; returns the id of the copy.
		/// </summary>
		Task<string> CopyFileAsync(string existingFileId);

		Task DeleteFileAsync(string fileId);
	}
}
