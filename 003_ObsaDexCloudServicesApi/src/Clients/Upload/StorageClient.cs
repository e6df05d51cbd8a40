/*
 * Uploads files to cloud storage in fixed-size chunks and wraps the other storage API calls:
 * creating uploads from URLs, copying, deleting, changing owners and reading metadata. An upload
 * from a file path or stream gets a storage file id from NewUploadAsync, then sends the stream's
 * chunks, then calls CompleteAsync with the list of expected chunks, which returns the file's
 * metadata. Chunk sending seeks and reads the stream into byte arrays and batches them with
 * UploadManager. A semaphore caps how many batches are in flight at once. ChunkSize,
 * ChunksPerRequest, MaxConcurrentRequestsPerUpload, MultiplexingHint and SharedStorageId are read
 * at call time, so changes to them affect only uploads started afterwards. Progress and completion
 * are reported through the UploadProgressChanged and UploadCompleted events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Upload;
using ObsaDex.CloudServices.Api.Common;
using ObsaDex.CloudServices.Api.Models;
using ObsaDex.CloudServices.Api.MultiplexingHint;
using ObsaDex.CloudServices.Api.SystemWrapper;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Clients.Upload
{
    /// <summary>
    /// Client used for uploading files to cloud storage.
    /// </summary>
    public class StorageClient : IStorageClient
    {
        /// <summary>
        /// Stored once in the constructor; a null argument falls back to ApiUrls.StorageBaseUrl.
        /// </summary>
        readonly string storageApiBaseUrl;
        readonly IOauth2AccessTokenProvider accessTokenProvider;

        /// <summary>
        /// Size in bytes of each upload chunk.
        /// The maximum size of a chunk is <see cref="MaxChunkSize"/>.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"> If the new chunks sizes is larger than MaxChunkSize</exception>
        public int ChunkSize
        {
            get { return chunkSize; }
            set
            {
                // The check is strictly greater-than, so a value equal to MaxChunkSize is
                // accepted; this is what the constructor sets by default.
                if (value > MaxChunkSize)
                {
                    throw new ArgumentOutOfRangeException(nameof(ChunkSize), $"ChunkSize must be less than {MaxChunkSize}. ChunkSize must be no greater than what the storage API recognizes as a valid chunk size.");
                }

                chunkSize = value;
            }
        }

        /// <summary>
        /// 4 * 1024 * 1024 = 4,194,304 bytes.
        /// </summary>
        public static readonly int MaxChunkSize = 4*1024*1024; // 4 MB

        public static readonly int DefaultNumUploadThreads = 4;
        public static readonly int DefaultMaxUploadRetries = 3;

        public static readonly int MaxNumChunksPerRequest = 16;
        /// <summary>
        /// 4 * 16 = 64.
        /// </summary>
        public static readonly int DefaultMaxQueuedChunks = 4 * MaxNumChunksPerRequest;

        /// <summary>
        /// Maximum number of upload chunk requests to queue.
        /// </summary>
        public int MaxQueuedChunks { get; set; }

        /// <summary>
        /// Maximum number of simultaneous requests for an upload. It's meant to be 
        /// used to conserve bandwidth; not to be used as a substitute for batching
        /// chunk requests. If you want better performance for uploads, consider
        /// increasing ChunksPerRequest.
        /// </summary>
        public int MaxConcurrentRequestsPerUpload{ get; set; }

        private uint chunksPerRequest = 1;

        /// <summary>
        /// Must be set before requesting an upload. Specifies the number of chunks to request per request 
        /// To reduce network calls. Increasing ChunksPerRequest will reduce number of network requests.
        /// </summary>
        /// <value> Valid values are between 1 and 16, inclusive </value>
        public uint ChunksPerRequest
        {
            get { return chunksPerRequest; }
            set
            {
                // Together with the check below, this keeps the value in the range 1 to 16
                // inclusive; UploadChunksAsync passes it to UploadManager for every upload.
                if(value == 0)
                {
                    throw new ArgumentException("ChunksPerRequest cannot equal 0", nameof(ChunksPerRequest));
                }

                if(value > StorageClient.MaxNumChunksPerRequest)
                {
                    throw new ArgumentException(String.Format("ChunksPerRequest cannot be greater then {0}", StorageClient.MaxNumChunksPerRequest), nameof(ChunksPerRequest));
                }

                chunksPerRequest = value;
            }
        }

        /// <summary>
        /// Set this hint to provide details about the intended deployment target for files during multiplex content.
        /// </summary>
        public IMultiplexingHint MultiplexingHint { get; set; }

        /// <summary>
        ///  Initializes a new instance of the <see cref="StorageClient"/> class.
        /// </summary>
        /// <param name="httpClient">The HttpClient to use to make the web requests.</param>
        /// <param name="accessTokenProvider">Token provider for retrieving storage tokens.</param>
        /// <param name="storageApiBaseUrl"> The base url to use to make requests against the storage api. </param>
        public StorageClient(HttpClient httpClient, IOauth2AccessTokenProvider accessTokenProvider, string storageApiBaseUrl = null)
        {
            // Defaults are assigned before the null check below, so a null token provider still
            // throws InvalidOperationException rather than failing later.
            this.ChunkSize = MaxChunkSize;
            this.MaxQueuedChunks = DefaultMaxQueuedChunks;
            MaxConcurrentRequestsPerUpload = DefaultNumUploadThreads;

            if(accessTokenProvider == null)
            {
                throw new InvalidOperationException("accessTokenProvider is null");
            }
            this.storageApiBaseUrl = storageApiBaseUrl ?? ApiUrls.StorageBaseUrl;
            this.accessTokenProvider = accessTokenProvider;

            // StorageApi has a public setter, so it can be swapped after construction; every
            // remote call in this class goes through whatever instance it holds at that moment.
            this.StorageApi = new ObsaDexStorageApi(accessTokenProvider, this.storageApiBaseUrl, httpClient);
        }

        /// <inheritdoc/>
        public IObsaDexStorageApi StorageApi { get; set; }

        /// <inheritdoc/>
        public string SharedStorageId { get; set; }

        /// <inheritdoc/>
        public async Task<FileMetadata> UploadAndCompleteAsync(string filePath, IFile file)
        {
            return await UploadAndCompleteAsync(filePath, CancellationToken.None, file).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<FileMetadata> UploadAndCompleteSupportingFileAsync(string filePath, string parentFileId, string supportingFileType, IFile file)
        {
            return await UploadAndCompleteSupportingFileAsync(filePath, parentFileId, supportingFileType, CancellationToken.None, file).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<FileMetadata> UploadAndCompleteAsync(string filePath, CancellationToken token, IFile file)
        {
            // Existence is checked through the injected IFile abstraction, not the file system
            // directly, so both the check and the open go through the same implementation.
            if (!await file.ExistsAsync(filePath).ConfigureAwait(false))
            {
                throw new FileNotFoundException(string.Format("The file {0} could not be found.", filePath));
            }

            // The stream stays open until chunk upload and completion both finish, and it is
            // disposed even if either step throws.
            using (var stream = await file.OpenReadAsync(filePath).ConfigureAwait(false))
            {
                // Only the file-name part of the path is sent, for example "report.pdf" from
                // "data/out/report.pdf".
                return await this.UploadAndCompleteAsync(stream, Path.GetFileName(filePath), token).ConfigureAwait(false);
            }
        }

        /// <inheritdoc/>
        public async Task<FileMetadata> UploadAndCompleteSupportingFileAsync(string filePath, string parentFileId, string supportingFileType, CancellationToken token, IFile file)
        {
            if (!await file.ExistsAsync(filePath).ConfigureAwait(false))
            {
                throw new FileNotFoundException(string.Format("The file {0} could not be found.", filePath));
            }

            using (var stream = await file.OpenReadAsync(filePath).ConfigureAwait(false))
            {
                return await this.UploadAndCompleteSupportingFileAsync(stream, Path.GetFileName(filePath), parentFileId, supportingFileType, token).ConfigureAwait(false);
            }
        }

        /// <inheritdoc/>
        public async Task<FileMetadata> UploadAndCompleteAsync(Stream stream, string fileName)
        {
            return await this.UploadAndCompleteAsync(stream, fileName, CancellationToken.None).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<FileMetadata> UploadAndCompleteSupportingFileAsync(Stream stream, string fileName, string parentFileId, string supportingFileType)
        {
            return await this.UploadAndCompleteSupportingFileAsync(stream, fileName, parentFileId, supportingFileType, CancellationToken.None).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<FileMetadata> UploadAndCompleteAsync(Stream stream, string fileName, CancellationToken token)
        {
            // CreateUploadDetails rejects a null or whitespace fileName before any network call is
            // made.
            return await this.UploadAndCompleteAsync(stream, fileName, token, this.CreateUploadDetails(fileName)).ConfigureAwait(false);
        }
        /// <inheritdoc/>
        public async Task<FileMetadata> ChangeFileOwnerAsync(string fileId, string newObsaDexId)
        {
            // Whitespace-only ids are rejected as well as null and empty ones.
            if (string.IsNullOrWhiteSpace(fileId))
            {
                throw new ArgumentException($"{nameof(fileId)} can not be null or empty.", nameof(fileId));
            }

            if (string.IsNullOrWhiteSpace(newObsaDexId))
            {
                throw new ArgumentException($"{nameof(newObsaDexId)} can not be null or empty.", nameof(newObsaDexId));
            }

            return await this.StorageApi.ChangeFileOwnerAsync(fileId, newObsaDexId).ConfigureAwait(false);
        }
        /// <inheritdoc/>
        public async Task<FileMetadata> UploadAndCompleteSupportingFileAsync(Stream stream, string fileName, string parentFileId, string supportingFileType, CancellationToken token)
        {
            // Unlike CreateUploadDetails, this path does not check fileName for null or whitespace
            // before building the details.
            var uploadDetails = new NewUploadDetails(fileName, parentFileId, supportingFileType)
            {
                MultiplexingHint = this.MultiplexingHint,
                SharedStorageId = SharedStorageId,
            };

            return await this.UploadAndCompleteAsync(stream, fileName, token, uploadDetails).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        /// <exception cref="StorageServiceException"> Thrown if there are any errors uploading </exception>
        /// <exception cref="ArgumentException">If source stream or destination stream can't be accessed</exception>
        async Task<FileMetadata> UploadAndCompleteAsync(Stream stream, string fileName, CancellationToken token, NewUploadDetails uploadDetails)
        {
            // Each call creates a new storage file, so retrying this method after a failure starts
            // a fresh upload rather than resuming the earlier one.
            var result = await this.NewUploadAsync(uploadDetails).ConfigureAwait(false);
            string storageFileId = result.FileId;

            return await UploadAndCompleteAsync(stream, fileName, token, storageFileId).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<List<ChunkMetadata>> UploadFileChunksAsync(Stream stream, string fileName, CancellationToken token, string storageFileId)
        {
            // Seeking is required because CreateChunkRequest positions the stream at each chunk's
            // offset, not just reading forward.
            if (!stream.CanRead || !stream.CanSeek)
            {
                throw new ArgumentException("Stream must be readable and seekable");
            }
            // Length is read once and used both as the progress total and as the input to the
            // chunk calculation.
            long numBytes = stream.Length;
            // An initial 0-bytes event is raised before any chunk is sent.
            this.OnUploadProgressChanged(new UploadProgressEventArgs(fileName, numBytes, 0));

            var calc = new ExpectedChunkCalculator(this.ChunkSize);

            var expectedChunks = calc.Calculate(numBytes);

            await this.UploadChunksAsync(storageFileId, stream, expectedChunks, fileName, numBytes, token).ConfigureAwait(false);

            // The same list is returned so that CompleteAsync can tell the service which chunks to
            // expect.
            return expectedChunks;
        }

        /// <inheritdoc/>
        /// <exception cref="StorageServiceException"> Thrown if there are any errors uploading</exception>
        async Task UploadChunksAsync(string fileId, Stream stream, IEnumerable<ChunkMetadata> chunks, string filename, long totalBytes, CancellationToken token)
        {
            // A new UploadManager is built for each upload, so a change to ChunksPerRequest takes
            // effect on the next upload.
            var chunksRequestSender = new UploadManager(this.ChunksPerRequest);

            // Select is deferred, so the seeking and reading in CreateChunkRequest happens only
            // when Chunkify or the loop below enumerates the sequence. Reads share one stream
            // position and must stay sequential on one thread.
            var requestChunks = chunksRequestSender.Chunkify(chunks.Select(chunkMetaData => this.CreateChunkRequest(fileId, stream, chunkMetaData)));

            // The semaphore starts with MaxConcurrentRequestsPerUpload permits. Each batch takes
            // one permit before it starts and returns it when it finishes, so at most that many
            // batches are in flight.
            using (var completionQueue = new SemaphoreSlim(this.MaxConcurrentRequestsPerUpload))
            {
                var tasks = new List<Task>();
                long numByesTransferred = 0;

                foreach (var requestChunk in requestChunks)
                {
                    var downloadRequestChunk = requestChunk;
                    // Cancellation is checked only between batches; batches already started run to
                    // completion.
                    token.ThrowIfCancellationRequested();
                    // The loop waits here once all permits are taken. With 4 permits, the fifth
                    // batch does not start until one of the first four finishes.
                    await completionQueue.WaitAsync(token).ConfigureAwait(false);

                    Task task = Task.Run(async () =>
                    {
                        try
                        {
                            await downloadRequestChunk.UploadAsync(this.StorageApi).ConfigureAwait(false);
                        }
                        finally
                        {
                            // The permit is released in finally so that a failed batch does not
                            // reduce the number of available slots for the rest of the upload.
                            completionQueue.Release();
                        }
                    }, token);

                    tasks.Add(task);

                    // The counter grows when a batch is scheduled, not when it finishes, so
                    // reported progress can run ahead of the bytes actually acknowledged by the
                    // service.
                    numByesTransferred += downloadRequestChunk.ChunkSize;

                    this.OnUploadProgressChanged(new UploadProgressEventArgs(filename, totalBytes, numByesTransferred));
                }

                // Any exception from a batch comes out here, after every started batch has ended.
                // The semaphore is disposed only after this, once no batch still needs to release
                // it.
                await Task.WhenAll(tasks.ToArray()).ConfigureAwait(false);
            }
        }

        FetchingRequestChunk CreateChunkRequest(string fileId, Stream stream, ChunkMetadata chunkMetaData)
        {
            var chunkIndex = chunkMetaData.Index;
            // The offset assumes every chunk before this one is exactly ChunkSize bytes. For
            // example, index 2 with 4,194,304-byte chunks seeks to byte 8,388,608.
            stream.Seek(chunkIndex * this.ChunkSize, SeekOrigin.Begin);

            byte[] fileBytes = StreamToByteArray(stream, chunkMetaData.SizeInBytes);

            return new FetchingRequestChunk(fileId, chunkIndex, fileBytes);
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than requested, so this loops until the buffer is
        /// full. For example, a 100-byte chunk might arrive as 60 bytes and then 40.
        /// </summary>
        static byte[] StreamToByteArray(Stream stream, int chunkSize)
        {
            var result = new byte[chunkSize];
            int bytesRead = 0;

            while (bytesRead < chunkSize)
            {
                int streamBytesRead = stream.Read(result, bytesRead, chunkSize - bytesRead);
                // A zero-byte read means the stream ended before the chunk was filled, for example
                // when the stream is shorter than the chunk metadata expects.
                if (streamBytesRead == 0)
                {
                    throw new ArgumentException(String.Format("Attempted to read {0} bytes from file, but only read {1}", chunkSize, bytesRead));
                }
                bytesRead += streamBytesRead;
            }

            return result;
        }

        /// <summary>
        /// Finishes the upload by notifying the storage service that all chunks have been uploaded.
        /// Throws a StorageServiceException if any chunks are missing.
        /// </summary>
        /// <param name="storageFileId">The id of the file to complete.</param>
        /// <param name="expectedChunks">The chunks that should be uploaded</param>
        /// <returns>Returns extra information about the completed upload.</returns>
        public async Task<FileMetadata> CompleteAsync(string fileName, string storageFileId, List<ChunkMetadata> expectedChunks)
        {
            // ForceReUpload is passed on every completion, whatever state the file is in on the
            // service.
            await this.StorageApi.CompleteAsync(storageFileId, expectedChunks, ConflictHandlingMode.ForceReUpload).ConfigureAwait(false); // Always force the upload
            // The completion event fires before metadata is fetched, so handlers run even if the
            // metadata call that follows throws.
            this.OnUploadComplete(new UploadCompletedEventArgs(fileName));
            return await this.GetFileMetadataAsync(storageFileId).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<FileMetadata> UploadAndCompleteAsync(Stream stream, string fileName, CancellationToken token, string storageFileId)
        {
            // Uploading and completing are separate public steps; this overload runs them in order
            // against an existing storage file id.
            var expectedChunks = await this.UploadFileChunksAsync(stream, fileName, token, storageFileId).ConfigureAwait(false);
            return await this.CompleteAsync(fileName, storageFileId, expectedChunks).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<FileMetadata> GetFileMetadataAsync(string fileId)
        {
            // Only null is rejected here; empty or whitespace ids are passed on to the storage
            // API.
            if (fileId == null)
            {
                throw new ArgumentNullException(nameof(fileId), "fileId cannot be null");
            }

            return await this.StorageApi.GetFileMetadataAsync(fileId).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<FileMetadata> GetFileMetadataAsync(string fileId, DateTime expiryTime)
        {
            if (fileId == null)
            {
                throw new ArgumentNullException(nameof(fileId), "fileId cannot be null");
            }

            return await this.StorageApi.GetFileMetadataAsync(fileId, expiryTime).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<string> CreateFileFromUrlAsync(string fileUrl)
        {
            // Empty strings, not nulls, are sent for the file name and content type when the
            // caller gives none.
            return await this.CreateFileFromUrlAsync(fileUrl, String.Empty, String.Empty).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<string> CreateFileFromUrlAysnc(string fileUrl, string contentType)
        {
            return await this.CreateFileFromUrlAsync(fileUrl, String.Empty, contentType).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<string> CreateFileFromUrlAsync(string fileUrl, string fileName, string contentType)
        {
            Uri parsedUrl;
            // Only absolute URLs pass; a relative path such as "files/a.txt" throws before any
            // request is made.
            if (!Uri.TryCreate(fileUrl, UriKind.Absolute, out parsedUrl))
            {
                throw new ArgumentException("fileUrl must be a valid absolute url.", nameof(fileUrl));
            }

            // SharedStorageId is not included in these details, unlike the chunked upload paths.
            var newResult =
                 await
                 this.StorageApi.NewUploadFromUrlAsync(new NewUploadFromUrlDetails()
                 {
                     ContentType = contentType,
                     FileName = fileName,
                     FileUrl = fileUrl,
                     MultiplexingHint = this.MultiplexingHint,
                 }).ConfigureAwait(false);

            return newResult.FileId;
        }

        /// <inheritdoc/>
        public async Task<string> CopyFileAsync(string existingFileId)
        {
            // The existing id is not checked here and goes straight into the copy request; the new
            // file's id is returned.
            string fileId = (await this.StorageApi.CopyFileAsync(new CopyFileDetails() {ExistingFileId = existingFileId}).ConfigureAwait(false)).FileId;

            return fileId;
        }

        public async Task<NewResult> NewUploadAsync(string fileName)
        {
            // This overload validates the name and attaches the current hint and shared storage id
            // through CreateUploadDetails.
            return await NewUploadAsync(CreateUploadDetails(fileName)).ConfigureAwait(false);
        }

        /// <summary>
        /// The caller-built details are passed through unchanged, with no validation here.
        /// </summary>
        public async Task<NewResult> NewUploadAsync(NewUploadDetails uploadDetails)
        {
            return await this.StorageApi.NewUploadAsync(uploadDetails).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task DeleteFileAsync(string fileId)
        {
            if (string.IsNullOrWhiteSpace(fileId))
            {
                throw new ArgumentException("fileId can not be null or empty.", nameof(fileId));
            }

            await this.StorageApi.DeleteFileAsync(fileId).ConfigureAwait(false);
        }

        NewUploadDetails CreateUploadDetails(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new ArgumentException("fileName can not be null or empty");
            }

            // The hint and shared storage id are copied from the current property values when the
            // details are built.
            return new NewUploadDetails(fileName)
            {
                MultiplexingHint = this.MultiplexingHint,
                SharedStorageId = this.SharedStorageId,
            };
        }

        /// <summary>
        /// Handlers run synchronously on the thread running the upload loop, once for the initial 0
        /// bytes and once per scheduled batch; a slow handler delays scheduling.
        /// </summary>
        public event EventHandler<UploadProgressEventArgs> UploadProgressChanged;

        protected virtual void OnUploadProgressChanged(UploadProgressEventArgs e)
        {
            // Copying the delegate to a local first means a handler unsubscribed on another thread
            // between the null check and the call cannot cause a null invocation.
            EventHandler<UploadProgressEventArgs> handler = this.UploadProgressChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Raised once per successful CompleteAsync call, before the file metadata is fetched.
        /// </summary>
        public event EventHandler<UploadCompletedEventArgs> UploadCompleted;

        protected virtual void OnUploadComplete(UploadCompletedEventArgs e)
        {
            EventHandler < UploadCompletedEventArgs > handler = this.UploadCompleted;
            if(handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Backing field for ChunkSize; it is set through the validating setter in the constructor,
        /// never directly.
        /// </summary>
        private int chunkSize;
    }
}
