using System;
using System.Runtime.Serialization;

namespace ObsaDex.CloudServices.Api.Models.AssetService
{
	/// <summary>
	/// A simple wrapper for information about an Asset.
	/// </summary>
	[DataContract]
	public class Asset
	{
		/// <summary>
		/// Gets or sets the unique key.
		/// </summary>
		/// <value>
		/// The unique key.
		/// </value>
		[DataMember(Name = "AssetKey")]
		public string AssetKey { get; set; }

		/// <summary>
		/// Gets or sets the name of the collection.
		/// </summary>
		/// <value>
		/// The name of the collection.
		/// </value>
		[DataMember(Name = "CollectionName")]
		public string CollectionName { get; set; }

		/// <summary>
		/// Gets or sets the content.
		/// </summary>
		/// <value>
		/// The content.
		/// </value>
		[DataMember(Name = "Content")]
		public string Content { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is text content.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is text content; otherwise, <c>false</c>.
		/// </value>
		[DataMember(Name = "IsTextContent")]
		public bool IsTextContent { get; set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		[DataMember(Name = "Name")]
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the start date.
		/// </summary>
		/// <value>
		/// The start date.
		/// </value>
		[DataMember(Name = "Start")]
		public DateTime StartDate { get; set; }

		/// <summary>
		/// Gets or sets the end date.
		/// </summary>
		/// <value>
		/// The end date.
		/// </value>
		[DataMember(Name = "End")]
		public DateTime EndDate { get; set; }
	}
}
