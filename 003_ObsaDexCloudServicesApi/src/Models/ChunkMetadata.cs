using System;
using System.Runtime.Serialization;

namespace ObsaDex.CloudServices.Api.Models
{
	/// <summary>
	/// Represents information about a single chunk in a multi-chunk upload.
	/// </summary>
	[DataContract]
	public class ChunkMetadata
	{
		/// <summary>
		/// The index is a long, but each chunk's size is an int. So one chunk holds at most
		/// int.MaxValue bytes, while the count of chunks is not bound that way.
		/// </summary>
		private long m_Index;
		private int m_SizeInBytes;

		/// <summary>
		/// Gets or sets the index.
		/// </summary>
		/// <value>
		/// The index.
		/// </value>
		[DataMember(Name = "index")]
		public long Index
		{
			get { return m_Index; }
			set { m_Index = value; }
		}

		/// <summary>
		/// Gets or sets the size in bytes.
		/// </summary>
		/// <value>
		/// The size in bytes.
		/// </value>
		[DataMember(Name = "sizeInBytes")]
		public int SizeInBytes
		{
			get { return m_SizeInBytes; }
			set { m_SizeInBytes = value; }
		}
	}
}
