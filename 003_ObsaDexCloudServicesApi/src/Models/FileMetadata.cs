using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObsaDex.CloudServices.Api.Models
{
	/// <summary>
	/// Information about a file stored in Cloud Services.
	/// </summary>
	[DataContract]
	public class FileMetadata
	{
		/// <summary>
		/// Data contract for a stored file. Members missing from a reply keep their defaults: null
		/// references and false for IsComplete.
		/// </summary>
		private string m_FileName;
		private string m_FileId;
		/// <summary>
		/// This is false until the file is reported complete. It is also false when the key is
		/// absent.
		/// </summary>
		private bool m_IsComplete;
		private Uri m_ContentUri;
		
		private Uri m_SourceUri;
		/// <summary>
		/// The list is null when the reply has no uploadedChunks key. Check for null before
		/// enumerating.
		/// </summary>
		private List<ChunkMetadata> m_UploadedChunks;
		/// <summary>
		/// This is the owner's user id, serialized under the "ownerObsaDexId" key.
		/// </summary>
		private string m_OwnerObsaDexId;

		/// <summary>
		/// Gets or sets the name of the file.
		/// </summary>
		/// <value>
		/// The name of the file.
		/// </value>
		[DataMember(Name = "fileName")]
		public string FileName
		{
			get { return m_FileName; }
			set { m_FileName = value; }
		}

		/// <summary>
		/// Gets or sets the file id.
		/// </summary>
		/// <value>
		/// The file id.
		/// </value>
		[DataMember(Name = "fileId")]
		public string FileId
		{
			get { return m_FileId; }
			set { m_FileId = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this file is complete.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is complete; otherwise, <c>false</c>.
		/// </value>
		[DataMember(Name = "isComplete")]
		public bool IsComplete
		{
			get { return m_IsComplete; }
			set { m_IsComplete = value; }
		}

		/// <summary>
		/// Gets or sets the content URI.
		/// </summary>
		/// <value>
		/// The content URI.
		/// </value>
		[DataMember(Name = "contentUri")]
		public Uri ContentUri
		{
			get { return m_ContentUri; }
			set { m_ContentUri = value; }
		}

		/// <summary>
		/// Gets or sets the source URI.
		/// </summary>
		/// <value>
		/// The source URI.
		/// </value>
		[DataMember(Name = "sourceUri")]
		public Uri SourceUri
		{
			get { return m_SourceUri; }
			set { m_SourceUri = value; }
		}

		/// <summary>
		/// Gets or sets the uploaded chunks.
		/// </summary>
		/// <value>
		/// The uploaded chunks.
		/// </value>
		[DataMember(Name = "uploadedChunks")]
		public List<ChunkMetadata> UploadedChunks
		{
			get { return m_UploadedChunks; }
			set { m_UploadedChunks = value; }
		}

		/// <summary>
		/// Gets or sets the owner's user id.
		/// </summary>
		/// <value>
		/// The owner's user id.
		/// </value>
		[DataMember(Name = "ownerObsaDexId")]
		public string OwnerObsaDexId
		{
			get { return m_OwnerObsaDexId; }
			set { m_OwnerObsaDexId = value; }
		}
	}
}
