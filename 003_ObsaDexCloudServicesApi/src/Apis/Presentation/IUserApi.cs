using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
	/// <summary>
	/// Provisions users on the presentation service and reads the caller's profile.
	/// </summary>
	public interface IUserApi
	{
		Task<bool> EnsureUserIsProvisionedByObsaDexIdAsync(string obsaDexId);

		Task<ProvisionUserResponse> EnsureUserIsProvisionedAsync(string emailAddress, string displayName = null);

		Task<PresentProfile> GetProfileAsync();
	}
}
