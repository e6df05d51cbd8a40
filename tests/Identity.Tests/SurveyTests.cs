/*
 * Runs a survey lookup against a local cloud server started for the test. It gets a
 * client-credentials access token from that server, wraps the token in an access-token provider,
 * and points ProfileApi at the same base URL. It then asks for a survey for a user with no
 * answers, and the using blocks dispose of the server and the HttpClient at the end.
 */
using System.Net.Http;
using System.Threading.Tasks;
using CloudServices.StandIn;
using Identity.Product.Services.Impl;
using Identity.Product.Services.Impl.ServerAccess.Profile;
using Identity.Product.Services.Model;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;
using Xunit;

namespace Identity.Tests
{
    public class SurveyTests
    {
        [Fact]
        public async Task AUserWithNoAnswersGetsTheAskedSurveyWithNoResponses()
        {
            using (var cloud = StandInServer.Start())
            using (var http = new HttpClient())
            {
                // The token comes from the same server that later serves the profile API, so one
                // base URL serves both calls.
                var signedIn = await new ClientCredentialAccessTokenProvider(new AccessTokenRequestConfig("user-1", "secret", cloud.BaseUrl, null, null), http).GetAuthorizationHeadersAsync();
                var tokens = OAuthObjectFactory.AccessTokenProvider(signedIn.AccessToken, new OAuth2Credentials(), http);
                var profileApi = new ProfileApi(new ProfileApiConfiguration(tokens), http) { BaseUrl = cloud.BaseUrl };

                // The requested survey id comes back unchanged, together with an empty response
                // list.
                var survey = await profileApi.SurveyAsync("trial-teardown", "user-1", "product");

                Assert.Equal("trial-teardown", survey.SurveyId);
                Assert.Empty(survey.SurveyResponses);
            }
        }
    }
}
