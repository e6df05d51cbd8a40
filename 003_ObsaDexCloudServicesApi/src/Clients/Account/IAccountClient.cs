using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Profile;
using ObsaDex.CloudServices.Api.Models;

namespace ObsaDex.CloudServices.Api.Clients.Account
{
	/// <summary>
	/// Reads account users from their profile records.
	/// </summary>
	public interface IAccountClient
	{
		IProfileApi ProfileApi { get; set; }

		HttpClient HttpClient { get; set; }

		Task<ObsaDexUser> GetUserForObsaDexIdAsync(string obsaDexId);
	}
}
