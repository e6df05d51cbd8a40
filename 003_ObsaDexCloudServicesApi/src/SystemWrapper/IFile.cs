using System.IO;
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.SystemWrapper
{
	/// <summary>
	/// File access the storage client reads uploads through.
	/// </summary>
	public interface IFile
	{
		Task<bool> ExistsAsync(string path);

		Task<Stream> OpenReadAsync(string path);
	}
}
