/*
 * Calls the remote users endpoint to provision users and to fetch the caller's profile. Every
 * request goes through the HttpClient extension ExecuteRequestAsync, along with the injected
 * access token provider and ApiExceptionMapper, which turns an HttpOperationException's status
 * code into a typed exception. Both provisioning entry points build a ProvisionUserRequest and
 * post it through ProvisionUserAsync to the users URI fixed at construction.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.Presentation {
    public class UserApi : IUserApi {
        private readonly IOauth2AccessTokenProvider _accessTokenProvider;
        private readonly HttpClient _httpClient;

        private readonly Uri _requestUri;

        public UserApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config, HttpClient httpClient) {
            _accessTokenProvider = accessTokenProvider;
            _httpClient = httpClient;
            // Relative resolution depends on a trailing slash in BaseUrl. A base path of /api/
            // yields /api/users, while /api without the slash replaces its last segment and yields
            // /users.
            _requestUri = new Uri(new Uri(config.BaseUrl), "users");
        }


        public async Task<bool> EnsureUserIsProvisionedByObsaDexIdAsync(string obsaDexId) {
            var request = new ProvisionUserRequest {
                ObsaDexId = obsaDexId,
            };

            // The response body is discarded, so reaching the return only means that the call
            // completed without throwing.
            await ProvisionUserAsync(request).ConfigureAwait(false);
            return true;
        }

        public async Task<ProvisionUserResponse> EnsureUserIsProvisionedAsync(string emailAddress, string displayName = null) {
            var request = new ProvisionUserRequest {
                EmailAddress = emailAddress,
                DisplayName = displayName
            };

            return await ProvisionUserAsync(request).ConfigureAwait(false);
        }

        public async Task<PresentProfile> GetProfileAsync() {
            ///users/me/profile
            using ( var response = await _httpClient.ExecuteRequestAsync<PresentProfile>(new Uri(_requestUri + "/me/profile"), HttpMethod.Get, accessTokenProvider: _accessTokenProvider, errorHandler: ApiExceptionMapper).ConfigureAwait(false) ) {
                return response.Body;
            }
        }

        private async Task<ProvisionUserResponse> ProvisionUserAsync(ProvisionUserRequest request) {
            // Posts the request as the body and returns the deserialized response body, disposing
            // the response wrapper afterwards.
            using ( var response = await _httpClient.ExecuteRequestAsync<ProvisionUserResponse>(_requestUri, HttpMethod.Post, request, _accessTokenProvider, errorHandler: ApiExceptionMapper).ConfigureAwait(false) ) {
                return response.Body;
            }
        }

        /// <summary>
        /// Keeps the original exception as the inner exception and puts the status and response
        /// content into the message. Status 401 becomes UnauthorizedUserException, 404 and 400 both
        /// become EntityNotFoundException, 422 becomes InvalidDataException, and any other status
        /// becomes PresentApiException.
        /// </summary>
        static Exception ApiExceptionMapper(HttpOperationException ex) {
            switch ( ex.Response.StatusCode ) {
                case System.Net.HttpStatusCode.Unauthorized:
                    return new UnauthorizedUserException($"Invalid access token passed in request to server.  Status {ex.Response.StatusCode}. {ex.Response.Content}", ex);
                case System.Net.HttpStatusCode.NotFound:
                case System.Net.HttpStatusCode.BadRequest:
                    return new EntityNotFoundException($"Request could not be completed.  Status {ex.Response.StatusCode}. {ex.Response.Content}", ex);
                case (System.Net.HttpStatusCode)422:
                    return new InvalidDataException($"Request could not be completed due to invalid data.  Status {ex.Response.StatusCode}. {ex.Response.Content}", ex);
                default:
                    return new PresentApiException($"Request could not be completed.  Status {ex.Response.StatusCode}. {ex.Response.Content}", ex);
            }
        }
    }
}
