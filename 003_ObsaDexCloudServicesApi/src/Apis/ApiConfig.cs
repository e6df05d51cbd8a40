/*
 * Holds a base URL, set once in the constructor and read-only afterwards.
 */
namespace ObsaDex.CloudServices.Api.Apis
{
	public class ApiConfig
	{
		private readonly string baseUrl;
		public string BaseUrl
		{
			get
			{
				return baseUrl;
			}
		}

		public ApiConfig(string baseUrl)
		{
			this.baseUrl = baseUrl;
		}
	}
}
