/*
 * Fetches one user's answers to one survey from a remote service. The method first rejects blank
 * arguments, then builds a GET URI under the surveys/ base and sends it through the shared
 * HttpClient with the OAuth token provider. Failed HTTP calls are translated: 404 becomes an empty
 * result, and other statuses become typed exceptions.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.SystemExtensions;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.Survey
{
    public class SurveyApi : ISurveyApi
    {
        readonly IOauth2AccessTokenProvider _provider;
        readonly Uri _uri;
        readonly HttpClient _client;

        public SurveyApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config, HttpClient httpClient)
        {
            _provider = accessTokenProvider;
            // The trailing slash in "surveys/" makes later relative URIs append to it rather than
            // replace it; a BaseUrl without a trailing slash loses its last path segment here.
            _uri = new Uri(new Uri(config.BaseUrl), "surveys/");
            _client = httpClient;
        }

        public async Task<UserSurveyResponses> GetSurveyResponsesAsync(string product, string obsaDexId, string surveyId)
        {
            if (String.IsNullOrWhiteSpace(product))
            {
                throw new ArgumentException("Product must not be empty", nameof(product));
            }

            if (String.IsNullOrWhiteSpace(obsaDexId))
            {
                throw new ArgumentException("ObsaDex ID must not be empty", nameof(obsaDexId));
            }

            if (String.IsNullOrWhiteSpace(surveyId))
            {
                throw new ArgumentException("Survey ID must not be empty", nameof(surveyId));
            }

            // For example, surveyId "s1" and obsaDexId "u7" resolve to surveys/s1/users/u7, with
            // product added by AddQueryString.
            var uri = new Uri(_uri, surveyId + @"/users/" + obsaDexId)
                .AddQueryString("product", product);

            try
            {
                // The using block disposes the response once Body has been read; exceptions other
                // than HttpOperationException propagate unchanged.
                using (var response = await _client.ExecuteRequestAsync<UserSurveyResponses>(uri, HttpMethod.Get, null, _provider).ConfigureAwait(false))
                {
                    return response.Body;
                }
            }
            catch (HttpOperationException e)
            {
                switch (e.Response.StatusCode)
                {
                    case HttpStatusCode.NotFound:
                        // Not found is OK.  Let's just treat this as no survey responses for the
                        // given user and survey id.
                        return new UserSurveyResponses()
                        {
                            SurveyId = surveyId,
                            SurveyResponses = new List<UserSurveyResponse>()
                        };
                    // The response content becomes the message, and the original exception is kept
                    // as the inner one.
                    case HttpStatusCode.Unauthorized:
                        throw new UnauthorizedException(e.Response.Content, e);
                    default:
                        // Every other status code ends here, so callers see one exception type for
                        // all remaining failures.
                        throw new SurveyApiException(e.Response.Content, e);
                }
            }
        }
    }
}
