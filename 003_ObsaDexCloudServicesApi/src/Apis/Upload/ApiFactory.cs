/*
 * Hands out the storage API used for uploads. A shared static instance set through
 * SetObsaDexStorageApi takes the place of construction for all later callers. Both public getters
 * delegate to one private method, so the threading choice does not change the result.
 */
using System.Net.Http;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public static class ApiFactory
	{
		private static IObsaDexStorageApi _storageApi;

		public static void SetObsaDexStorageApi(IObsaDexStorageApi api)
		{
			_storageApi = api;
		}

		public static IObsaDexStorageApi GetObsaDexStorageApiWithThreading(IOauth2AccessTokenProvider oAuth2ClientInformation, string baseUrl, HttpClient httpClient)
		{
			return GetObsaDexStorageApiWithouthThreading(oAuth2ClientInformation, baseUrl, httpClient);
		}

		public static IObsaDexStorageApi GetObsaDexStorageApiWithoutThreading(IOauth2AccessTokenProvider oAuth2ClientInformation, string baseUrl, HttpClient httpClient)
		{
			return GetObsaDexStorageApiWithouthThreading(oAuth2ClientInformation, baseUrl, httpClient);
		}

		private static IObsaDexStorageApi GetObsaDexStorageApiWithouthThreading(IOauth2AccessTokenProvider oAuth2ClientInformation, string baseUrl, HttpClient httpClient)
		{
			// An injected API is returned as is and the arguments are ignored; otherwise each call
			// builds a new instance.
			if (_storageApi != null)
			{
				return _storageApi;
			}

			return new ObsaDexStorageApi(oAuth2ClientInformation, baseUrl, httpClient);
		}
	}
}
