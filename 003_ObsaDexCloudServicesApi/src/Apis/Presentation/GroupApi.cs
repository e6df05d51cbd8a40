/*
 * Wraps the group endpoints of the remote REST service: listing and adding a group's members, and
 * adding or removing media identified by a hash. Each call builds its URL under the shared groups
 * base and sends it through the HttpClient request extension with the injected OAuth token
 * provider. Failures go to ExceptionMapper, which turns the HTTP status into a typed exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.Presentation {
	public class GroupApi : IGroupApi {
		private readonly Uri GroupBaseUrl;
		private readonly IOauth2AccessTokenProvider AccessTokenProvider;
		private readonly HttpClient HttpClient;

		public GroupApi(
			IOauth2AccessTokenProvider accessTokenProvider,
			ApiConfig config,
			HttpClient httpClient
		) {
			AccessTokenProvider = accessTokenProvider;
			HttpClient = httpClient;
			GroupBaseUrl = new Uri(new Uri(config.BaseUrl), "/api/v0/groups/");
		}

		/// <summary>
		/// Maps a failed response's status code to a typed exception. Every branch uses the same
		/// message, the status plus the response content, and keeps the original exception as the
		/// inner one. Codes not listed, such as 500, become PresentApiException.
		/// </summary>
		private static Exception ExceptionMapper(HttpOperationException exception) {
			switch((int)exception.Response.StatusCode) {
				case 409:
					return new UserAlreadyInGroupException(
						string.Format("Request failed with status code {0}: {1}",
							exception.Response.StatusCode,
							exception.Response.Content),
						exception);

				case 401:
				case 403:
					return new UnauthorizedUserException(
						string.Format("Request failed with status code {0}: {1}",
							exception.Response.StatusCode,
							exception.Response.Content),
						exception);

				// Both 400 and 404 are reported as a missing entity.
				case 400:
				case 404:
					return new EntityNotFoundException(
						string.Format("Request failed with status code {0}: {1}",
							exception.Response.StatusCode,
							exception.Response.Content),
						exception);

				// 422 becomes a plain ArgumentException, which is outside the PresentApiException
				// family.
				case 422:
					return new ArgumentException(
						string.Format("Request failed with status code {0}: {1}",
							exception.Response.StatusCode,
							exception.Response.Content),
						exception);

				default:
					return new PresentApiException(
						string.Format("Request failed with status code {0}: {1}",
							exception.Response.StatusCode,
							exception.Response.Content),
						exception);
			}
		}

		public async Task<List<GroupMember>> GetGroupMembersAsync(string groupId) {
			using(var response = await HttpClient.ExecuteRequestAsync<List<GroupMember>>(
				new Uri(GroupBaseUrl, $"{groupId}/users"),
				HttpMethod.Get,
				accessTokenProvider: AccessTokenProvider,
				errorHandler: ExceptionMapper)
				.ConfigureAwait(false)) {
				// The body is read inside the using block, before the response is disposed.
				return response.Body;
			}
		}

		public async Task AddMediaToGroupAsync(string hash, string groupId) {
			await HttpClient.ExecuteRequestAsync<string>(
				new Uri(GroupBaseUrl, $"{groupId}/media"),
				HttpMethod.Post,
				new {
					id = hash,
				},
				accessTokenProvider: AccessTokenProvider,
				errorHandler: ExceptionMapper)
				.ConfigureAwait(false);
		}

		/// <summary>
		/// The hash is sent in a request body on DELETE, on the same media path that the add call
		/// posts to.
		/// </summary>
		public async Task RemoveMediaFromGroupAsync(string hash, string groupId) {
			await HttpClient.ExecuteRequestAsync<string>(
				new Uri(GroupBaseUrl, $"{groupId}/media"),
				HttpMethod.Delete,
				new {
					id = hash,
				},
				accessTokenProvider: AccessTokenProvider,
				errorHandler: ExceptionMapper)
				.ConfigureAwait(false);
		}

		public async Task AddMemberToGroupAsync(string memberEmail, string role, string groupId) {
			await HttpClient.ExecuteRequestAsync<string>(
				new Uri(GroupBaseUrl, $"{groupId}/users"),
				HttpMethod.Post,
				new {
					email = memberEmail,
					role = role,
				},
				accessTokenProvider: AccessTokenProvider,
				errorHandler: ExceptionMapper)
				.ConfigureAwait(false);
		}
	}
}
