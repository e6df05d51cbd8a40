namespace ObsaDex.CloudServices.Api.Models
{
	/// <summary>
	/// Represents a user in the Smart Player system.
	/// </summary>
	public class ObsaDexUser
	{
		/// <summary>
		/// Gets or sets the user id.
		/// </summary>
		/// <value>
		/// The user id.
		/// </value>
		public string ObsaDexId { get; set; }

		/// <summary>
		/// Gets or sets the email address.
		/// </summary>
		/// <value>
		/// The email address.
		/// </value>
		public string EmailAddress { get; set; }

		/// <summary>
		/// Gets or sets the display name.
		/// </summary>
		/// <value>
		/// The display name.
		/// </value>
		public string DisplayName { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this user is activated.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is activated; otherwise, <c>false</c>.
		/// </value>
		public bool IsActivated { get; set; }
	}
}
