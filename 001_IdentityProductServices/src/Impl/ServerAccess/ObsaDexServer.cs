/*
 * Exchanges OAuth2 authorization codes for tokens, refreshes stored profile tokens, and calls the
 * account server's profile and survey APIs. Each profile-based method first calls
 * GetValidAccessTokenAsync, which refreshes an expired token and writes the new values back into
 * the profile's Token. It then builds an API client from an HttpClient supplied by the factory, a
 * token provider, and the server URI read from MyAccount settings. Static helpers map the server
 * responses into the Token, User and Survey model types. Availability checks are passed straight
 * to Connection.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using System.Net.Http;
using System.Threading.Tasks;
using System.Globalization;
using Identity.Product.Services.Impl.ServerAccess.Profile;
using Identity.Product.Services.Impl.ServerUri;

using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.Utils;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace Identity.Product.Services.Impl.ServerAccess
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This class coordinates several other services (availability, http access, oauth access), which brings coupling.")]
    internal sealed class ObsaDexServer : IServerAccess, IConnection
    {
        /// <summary>
        /// Passed to every token provider and client config built here, so every request uses the
        /// same client credentials.
        /// </summary>
        private readonly OAuth2Credentials _credentials;
        private readonly IJwtToModelTokenConverter _jwtConverter;
        private readonly IHttpClientFactory _httpClientFactory;

        public ObsaDexServer(OAuth2Credentials credentials, IJwtToModelTokenConverter jwtConverter, IHttpClientFactory httpClientFactory)
        {
            _credentials = credentials;
            _jwtConverter = jwtConverter;
            _httpClientFactory = httpClientFactory;
        }

        public bool Available()
        {
            return Connection.Available();
        }

        /// <summary>
        /// Exchanges an authorization code from the redirect for a Token, sending the PKCE code
        /// verifier so the server can match it to the earlier challenge.
        /// </summary>
        public async Task<Token> GetTokenAsync( string authcode, Uri redirectUri, string codeVerifier )
        {
            return await TrialAuthGetTokenAsync( authcode, redirectUri, codeVerifier );
        }
        private async Task<Token> TrialAuthGetTokenAsync(string authcode, Uri redirectUri, string codeVerifier)
        {
            var config = OAuthObjectFactory.OAuthClientConfig(_credentials);

            var httpClient = _httpClientFactory.GetHttpClient();
            // The provider performs the code exchange when its headers are requested on the next
            // line.
            var trialAuth = new SimplePkceAccessTokenProvider(authcode, config, redirectUri, httpClient, codeVerifier);
            var accessTokenHeader = await trialAuth.GetAuthorizationHeadersAsync();
            // The access token in the response is turned into the model Token by the injected
            // converter, not by GetToken below.
            var token =  _jwtConverter.Convert(accessTokenHeader.AccessToken);
            return token;
        }
        
        /// <summary>
        /// Refreshes the profile's token if it has expired, then maps the resulting access token
        /// into a Token.
        /// </summary>
        public async Task<Token> GetTokenAsync(UserProfile profile)
        {
            var accessToken = await GetValidAccessTokenAsync(profile);
            return await GetTokenTask(accessToken);
        }

        public async Task<User> GetUserAsync(UserProfile profile)
        {
            var accessToken = await GetValidAccessTokenAsync(profile);
            var httpClient = _httpClientFactory.GetHttpClient();
            var profileApi = new ObsaDex.CloudServices.Api.Apis.Profile.ProfileApi(OAuthObjectFactory.AccessTokenProvider(accessToken, _credentials, httpClient), MyAccount.Instance.GetServerUriFromSettings().AbsoluteUri, httpClient);

            // If the profile has a null or empty name, the library's default profile name is
            // requested instead.
            var apiProfile = await profileApi.GetProfileAsync(profile.Token.ObsaDexId, string.IsNullOrEmpty(profile.User.ProfileName) ? ObsaDex.CloudServices.Api.Apis.Profile.UserProfile.DefaultProfileName : profile.User.ProfileName);
            return GetUser(apiProfile);
        }

        /// <summary>
        /// Rebuilds the access token from the profile and returns it unchanged while it is still
        /// valid. Once it has expired, it fetches a new one and overwrites the profile's Token in
        /// place. Callers therefore see the profile changed as a side effect.
        /// </summary>
        private async Task<ObsaDexAccessToken> GetValidAccessTokenAsync(UserProfile profile)
        {
            var authentiacationTokenFromUserProfileJsonFile = OAuthObjectFactory.ObsaDexAccessToken(profile);

            if (authentiacationTokenFromUserProfileJsonFile.IsExpired())
            {
                // get a new one then
                var httpClient = _httpClientFactory.GetHttpClient();

                var accessTokenHeader = await OAuthObjectFactory.AccessTokenProvider(authentiacationTokenFromUserProfileJsonFile, _credentials, httpClient).GetAuthorizationHeadersAsync();
                var accessToken = accessTokenHeader.AccessToken;

                //update profile's token
                var userToken = profile.Token;                
                // Copy fills the existing Token object rather than replacing it, so every holder
                // of profile.Token sees the refreshed values.
                userToken.Copy(await GetTokenTask(accessToken));
                return accessToken;

            } //else - good to go already!
            return authentiacationTokenFromUserProfileJsonFile;

        }

        /// <summary>
        /// Synchronous form of the refresh. It blocks on Result until the new token arrives, and it
        /// leaves the profile alone when the token has not expired.
        /// </summary>
        public void GetAccessToken(UserProfile profile)
        {
            var accessToken = OAuthObjectFactory.ObsaDexAccessToken(profile);
            var httpClient = _httpClientFactory.GetHttpClient();

            if (accessToken.IsExpired())
            {
                var provider = OAuthObjectFactory.AccessTokenProvider(accessToken, _credentials, httpClient);
                profile.Token.Copy(GetToken(provider.GetAuthorizationHeadersAsync().Result.AccessToken));
            }
        }

        /// <summary>
        /// The mapping does no asynchronous work, so the task is returned already completed.
        /// </summary>
        private static Task<Token> GetTokenTask(ObsaDexAccessToken accessToken)
        {
            var tcs = new TaskCompletionSource<Token>();
            tcs.SetResult( GetToken(accessToken));
            return tcs.Task;
        }
        private static Token GetToken(ObsaDexAccessToken accessToken)
        {
            // A null token maps to an empty Token instead of throwing.
            if (accessToken == null)
            {
                return new Token();
            }
            // IsActivated arrives as a string. bool.TryParse ignores case, so "True" gives true,
            // while "yes" or null fails and leaves the value false.
            bool.TryParse(accessToken.IsActivated, out var isActivated);

            var token = new Token
            {
                AccessToken = accessToken.AccessToken,
                RefreshToken = accessToken.RefreshToken,
                CreationTime = accessToken.CreationTime,
                ExpiresIn = accessToken.ExpiresIn,
                Scope = accessToken.Scope,
                TokenType = accessToken.TokenType,
                ObsaDexId = accessToken.ObsadexId,

                IsActivated = isActivated
            };
            return token;
        }
        private static User GetUser(ObsaDex.CloudServices.Api.Apis.Profile.UserProfile apiProfile)
        {
            // Each field uses the key's raw value when the profile data contains it and an empty
            // string when it does not.
            var displayName = apiProfile.Data.ContainsKey(ObsaDex.CloudServices.Api.Apis.Profile.UserProfile.DefaultKeys.DisplayName) ? 
                apiProfile.Data[ObsaDex.CloudServices.Api.Apis.Profile.UserProfile.DefaultKeys.DisplayName].RawValue : string.Empty;
            var emailAddress = apiProfile.Data.ContainsKey(ObsaDex.CloudServices.Api.Apis.Profile.UserProfile.DefaultKeys.Email) ? 
                apiProfile.Data[ObsaDex.CloudServices.Api.Apis.Profile.UserProfile.DefaultKeys.Email].RawValue : string.Empty;
            var firstName = apiProfile.Data.ContainsKey(ObsaDex.CloudServices.Api.Apis.Profile.UserProfile.DefaultKeys.FirstName) ? 
                apiProfile.Data[ObsaDex.CloudServices.Api.Apis.Profile.UserProfile.DefaultKeys.FirstName].RawValue : string.Empty;
            var lastName = apiProfile.Data.ContainsKey(ObsaDex.CloudServices.Api.Apis.Profile.UserProfile.DefaultKeys.LastName) ? 
                apiProfile.Data[ObsaDex.CloudServices.Api.Apis.Profile.UserProfile.DefaultKeys.LastName].RawValue : string.Empty;
            // The picture URL key comes from NeverTranslate, not from the library's default keys.
            var key = NeverTranslate.ProfilePictureUrl;
            var profilePictureUrl = apiProfile.Data.ContainsKey(key) ? 
                apiProfile.Data[key].RawValue : string.Empty;
            var user = new User
            {
                DisplayName = displayName,
                EmailAddress = emailAddress,
                FirstName = firstName,
                LastName = lastName,
                ProfileName = apiProfile.ProfileName,
                ProfilePictureUrl = profilePictureUrl
            };
            return user;
        }

        public async Task<Survey> GetSurveyAsync(ProductData product, UserProfile profile)
        {
            // A null list, an empty list, or a single blank entry such as " " means no survey is
            // wanted, so a default Survey is returned without any server call.
            if (product.SurveysWanted == null || product.SurveysWanted.Count == 0 || (product.SurveysWanted.Count == 1 && string.IsNullOrWhiteSpace(product.SurveysWanted[0])))
            {
                // if no survey wanted return a default survey object
                return new Survey();
            }

            var accessToken = await GetValidAccessTokenAsync(profile);
            var httpClient = _httpClientFactory.GetHttpClient();
            // This ProfileApi takes a configuration object and gets its server address through
            // BaseUrl. It is a different type from the fully qualified one used in GetUserAsync.
            var profileApi = new ProfileApi(new ProfileApiConfiguration(OAuthObjectFactory.AccessTokenProvider(accessToken, _credentials, httpClient)), httpClient) { BaseUrl = MyAccount.Instance.GetServerUriFromSettings().AbsoluteUri };

            // if the user should see multiple surveys, more coding would be required then.  But as of 2/2020 we really only ever want to show one survey after a trial has expired
            var controllerResponse = await profileApi.SurveyAsync(product.SurveysWanted[0], profile.Token.ObsaDexId, product.Name);
            return ConvertToSurvey(controllerResponse);
        }

        private static Survey ConvertToSurvey( SurveyControllerResponseModel controllerResponse)
        {
            
            // The server's SurveyId becomes the survey name, and each question and answer pair is
            // copied across in the order received.
            var survey = new Survey {Name = controllerResponse.SurveyId};
            foreach (var t in controllerResponse.SurveyResponses)
            {
                survey.SurveyResponses.Add(new SurveyResponse { AnswerText = t.AnswerText, QuestionText = t.QuestionText });
            }
            return survey;
        }

        /// <summary>
        /// Returns false without contacting the server when there are no responses or the survey is
        /// not the trial teardown survey. Returns true once the post completes.
        /// </summary>
        public async Task<bool> SendSurveyAsync(ProductData product, UserProfile profile, bool optUserIntoEmailMarketing)
        {
            if (profile?.Survey?.SurveyResponses == null || profile.Survey?.SurveyResponses?.Count == 0)
            {
                return false;
            }

            if (profile.Survey.Name != NeverTranslate.TrialTeardownSurvey)
            {
                return false;
            }

            var accessToken = await GetValidAccessTokenAsync(profile);

            var httpClient = _httpClientFactory.GetHttpClient();
            var profileApi = new ProfileApi(new ProfileApiConfiguration(OAuthObjectFactory.AccessTokenProvider(accessToken, _credentials, httpClient)), httpClient);
            profileApi.BaseUrl = MyAccount.Instance.GetServerUriFromSettings().AbsoluteUri;

            // Only the first response is sent. Language is the two-letter code of the current UI
            // culture, for example "en" under en-US.
            var surveyResponse = new TrialSurveyRequestModel
            {
                QuestionText = profile.Survey.SurveyResponses[0].QuestionText,
                AnswerText = profile.Survey.SurveyResponses[0].AnswerText,
                ClientId = product.Credentials.ClientIdentifier,
                Language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName,
                Product = product.Name,
                Platform = Platform.Windows.ToString(),
                OptUserIntoEmailMarketing = optUserIntoEmailMarketing
            };
            // ConfigureAwait(false) lets the continuation run off the captured context, since only
            // the return follows it.
            await profileApi.Survey2Async(surveyResponse).ConfigureAwait(false);
            return true;
        }

        /// <summary>
        /// Only the name of this value is used, through ToString, which gives "Windows" for the
        /// request's Platform field.
        /// </summary>
        private enum Platform
        {
            Windows = 0,
        }
    }
}
