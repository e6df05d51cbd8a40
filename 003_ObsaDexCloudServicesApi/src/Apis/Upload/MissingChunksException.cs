/*
 * Carries the chunks a chunked upload still lacks. MissingChunksResponse is the data-contract
 * shape that reads them from a "missingChunks" field, and MissingChunksException can hold that
 * list for callers to resend. Constructors that take no list leave MissingChunks null.
 */
using System;
using System.Collections.Generic;
using ObsaDex.CloudServices.Api.Models;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class MissingChunksException : Exception
	{
		public List<ChunkMetadata> MissingChunks { get; private set; }

		public MissingChunksException() { }

		public MissingChunksException(string message) : base(message) { }

		public MissingChunksException(string message, Exception exception) : base(message, exception) { }

		/// <summary>
		/// Here the base message is left as the default, and only the list is stored.
		/// </summary>
		public MissingChunksException(List<ChunkMetadata> missingChunks) => MissingChunks = missingChunks;

		public MissingChunksException(string message, List<ChunkMetadata> missingChunks) : base(message) =>
			MissingChunks = missingChunks;

		public MissingChunksException(string message, Exception exception, List<ChunkMetadata> missingChunks)
			: base(message, exception) => MissingChunks = missingChunks;
	}

	/// <summary>
	/// The DataMember name binds the property to the lower-camel-case "missingChunks" key.
	/// </summary>
	[System.Runtime.Serialization.DataContract]
	public class MissingChunksResponse
	{
		[System.Runtime.Serialization.DataMember(Name = "missingChunks")]
		public List<ChunkMetadata> MissingChunks { get; set; }
	}
}
