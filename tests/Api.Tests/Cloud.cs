using System;
using System.Net.Http;
using System.Threading.Tasks;
using CloudServices.StandIn;
using ObsaDex.CloudServices.Api;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace Api.Tests
{
	/// <summary>
	/// The cloud-services stand-in on a free loopback port, one per test, with the client-credentials
	/// tokens 003's clients take. A token's subject, and so the owner of what it creates, is its client id.
	/// </summary>
	public sealed class Cloud : IDisposable
	{
		private readonly StandInServer _server = StandInServer.Start();

		public HttpClient Http { get; } = new HttpClient();

		public string Url => _server.BaseUrl;

		public IOauth2AccessTokenProvider Tokens(string clientId = "client-a") =>
			new ClientCredentialAccessTokenProvider(new AccessTokenRequestConfig(clientId, "secret", Url, null, null), Http);

		/// <summary>
		/// Posts to one of the stand-in's own write endpoints, which give survey and assessment reads their data.
		/// </summary>
		public Task Seed(string path, object body, IOauth2AccessTokenProvider tokens) =>
			Http.ExecuteRequestAsync(new Uri(new Uri(Url), path), HttpMethod.Post, body, tokens);

		public void Dispose()
		{
			Http.Dispose();
			_server.Dispose();
		}
	}
}
