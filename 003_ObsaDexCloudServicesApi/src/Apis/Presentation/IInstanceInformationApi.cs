using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
	/// <summary>
	/// Reads the description of the presentation service instance.
	/// </summary>
	public interface IInstanceInformationApi
	{
		Task<InstanceInformation> GetInstanceInformationAsync();
	}
}
