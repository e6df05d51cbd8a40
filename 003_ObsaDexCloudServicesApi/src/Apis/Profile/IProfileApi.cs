using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.Apis.Profile
{
	/// <summary>
	/// Creates, reads, updates and deletes the named profile records of users.
	/// </summary>
	public interface IProfileApi
	{
		/// <summary>
		/// Every call on this interface goes through the client set here.
		/// </summary>
		HttpClient HttpClient { get; set; }

		Task CreateProfileAsync(UserProfile userProfile);

		Task<UserProfile> GetProfileAsync(string obsaDexId, string profileName);

		Task<UserProfile> GetProfileByEmailAsync(string emailAddress, string profileName);

		/// <summary>
		/// profileNames and keys are optional filters and default to null.
		/// </summary>
		Task<Dictionary<string, UserProfile>> GetProfilesAsync(string obsaDexId, IEnumerable<string> profileNames = null, IEnumerable<string> keys = null);

		/// <summary>
		/// Each entry maps to a list, so several profiles can come back under one entry.
		/// </summary>
		Task<Dictionary<string, List<UserProfile>>> GetProfilesByObsaDexIdForMultipleUsersAsync(
			IEnumerable<string> obsaDexIds,
			IEnumerable<string> profileNames = null,
			IEnumerable<string> keys = null);

		Task<Dictionary<string, List<UserProfile>>> GetProfilesByEmailAddressForMultipleUsersAsync(
			IEnumerable<string> emailAddresses,
			IEnumerable<string> profileNames = null,
			IEnumerable<string> keys = null);

		Task UpsertProfileAsync(UserProfile userProfile);

		/// <summary>
		/// Both overloads report the outcome as a bool rather than throwing.
		/// </summary>
		Task<bool> DeleteProfileAsync(UserProfile userProfile);

		Task<bool> DeleteProfileAsync(string obsaDexId, string profileName);
	}
}
