// Stand-in for the maker's OAuth access-token provider library: only the members this project calls.
using System;
using Newtonsoft.Json;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider
{
	/// <summary>
	/// A full token as the token endpoint answers it, plus the account details the caller keeps with it.
	/// </summary>
	public class ObsaDexAccessToken : ObsaDexPublicClientSafeAccessToken
	{
		[JsonIgnore]
		public DateTime CreationTime { get; set; }

		/// <summary>
		/// Lifetime in seconds, counted from CreationTime.
		/// </summary>
		[JsonProperty("expires_in")]
		public int ExpiresIn { get; set; }

		[JsonProperty("refresh_token")]
		public string RefreshToken { get; set; }

		[JsonProperty("scope")]
		public string Scope { get; set; }

		[JsonIgnore]
		public string DisplayName { get; set; }

		[JsonIgnore]
		public string EmailAddress { get; set; }

		[JsonIgnore]
		public string IsActivated { get; set; }

		[JsonIgnore]
		public string ObsadexId { get; set; }

		public bool IsExpired()
		{
			return DateTime.Now >= CreationTime.AddSeconds(ExpiresIn);
		}
	}
}
