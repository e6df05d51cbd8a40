/*
 * Calls a profile service's survey endpoints over a shared HttpClient, and each request carries
 * the access token provider from ProfileApiConfiguration. SurveyAsync reads one user's answers and
 * turns a 404 into an empty answer set. Survey2Async posts a trial survey answer and reads nothing
 * back. BaseUrl must be set before either call, because both build their absolute address from it
 * and new Uri throws on null.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api;
using ObsaDex.CloudServices.Api.SystemExtensions;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace Identity.Product.Services.Impl.ServerAccess.Profile
{
    /// <summary>
    /// Survey calls of the account service: GET surveys/{surveyId}/users/{obsaDexId}?product= reads
    /// a user's answers, POST surveys sends one trial survey answer. Paths join onto BaseUrl.
    /// </summary>
    internal class ProfileApi
    {
        private readonly ProfileApiConfiguration _configuration;
        /// <summary>
        /// This class is given the client and never disposes it; only each response wrapper is
        /// disposed.
        /// </summary>
        private readonly HttpClient _httpClient;

        public ProfileApi(ProfileApiConfiguration configuration, HttpClient httpClient)
        {
            _configuration = configuration;
            _httpClient = httpClient;
        }

        public string BaseUrl { get; set; }

        public async Task<SurveyControllerResponseModel> SurveyAsync(string surveyId, string obsaDexId, string productName)
        {
            var uri = new Uri(new Uri(BaseUrl), "surveys/" + surveyId + "/users/" + obsaDexId).AddQueryString("product", productName);
            // Only a 404 is absorbed here; other HttpOperationException statuses and any other
            // failure reach the caller.
            try
            {
                // Only Body leaves this method; the response wrapper is disposed when the block
                // ends.
                using (var response = await _httpClient.ExecuteRequestAsync<SurveyControllerResponseModel>(uri, HttpMethod.Get, null, _configuration.AccessTokenProvider).ConfigureAwait(false))
                {
                    return response.Body;
                }
            }
            catch (HttpOperationException e) when (e.Response.StatusCode == HttpStatusCode.NotFound)
            {
                // A missing record means no answers yet: the asked survey id with no responses.
                return new SurveyControllerResponseModel { SurveyId = surveyId, SurveyResponses = new List<SurveyResponseModel>() };
            }
        }

        /// <summary>
        /// Success means only that the call did not throw, because the response is disposed at once
        /// and never read.
        /// </summary>
        public async Task Survey2Async(TrialSurveyRequestModel body)
        {
            using (await _httpClient.ExecuteRequestAsync(new Uri(new Uri(BaseUrl), "surveys"), HttpMethod.Post, body, _configuration.AccessTokenProvider).ConfigureAwait(false))
            {
            }
        }
    }

    internal class ProfileApiConfiguration
    {
        public ProfileApiConfiguration(IOauth2AccessTokenProvider accessTokenProvider)
        {
            AccessTokenProvider = accessTokenProvider;
        }

        public IOauth2AccessTokenProvider AccessTokenProvider { get; }
    }

    internal class SurveyControllerResponseModel
    {
        public string SurveyId { get; set; }
        public List<SurveyResponseModel> SurveyResponses { get; set; }
    }

    internal class SurveyResponseModel
    {
        public string QuestionText { get; set; }
        public string AnswerText { get; set; }
    }

    internal class TrialSurveyRequestModel
    {
        public string QuestionText { get; set; }
        public string AnswerText { get; set; }
        public string ClientId { get; set; }
        public string Language { get; set; }
        public string Product { get; set; }
        public string Platform { get; set; }
        public bool OptUserIntoEmailMarketing { get; set; }
    }
}
