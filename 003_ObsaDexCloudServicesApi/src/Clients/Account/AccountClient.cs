/*
 * Fetches the default profile for an ObsaDex id and turns its data entries into an ObsaDexUser.
 * The profile API is built on first use from the token provider, the account URL and the
 * HttpClient set at that moment, unless one was assigned before. Authorization and missing-profile
 * failures are rewrapped as ProfileApiException, and missing required keys become
 * AccountClientAccessException.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.Apis.Profile;
using ObsaDex.CloudServices.Api.Models;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Clients.Account
{
	/// <summary>
	/// Loads a user's account profile through a lazily created profile API and maps it to a
	/// ObsaDexUser.
	/// </summary>
	public class AccountClient : IAccountClient
	{
		private readonly IOauth2AccessTokenProvider _tokenProvider;
		private readonly string _accountUrl;
		private IProfileApi _profileApi;
		public IProfileApi ProfileApi
		{
			get
			{
				if (_profileApi == null)
				{
					_profileApi = new ProfileApi(_tokenProvider, _accountUrl, _httpClient);
				}
				return _profileApi;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(nameof(ProfileApi));
				}
				// Assignment works only once and only before the getter has created an instance,
				// so an API already in use cannot be swapped out.
				if (_profileApi != null)
				{
					throw new InvalidOperationException("Api already created.");
				}
				_profileApi = value;
			}
		}

		private HttpClient _httpClient;
		public HttpClient HttpClient
		{
			get
			{
				return _httpClient;
			}
			set
			{
				// Changing this after ProfileApi was first read does not affect the API already
				// created, which keeps the client it was given.
				_httpClient = value ?? throw new ArgumentNullException(nameof(HttpClient));
			}
		}

		public AccountClient(IOauth2AccessTokenProvider tokenProvider, string accountUrl, HttpClient httpClient)
		{
			_httpClient = httpClient;
			_tokenProvider = tokenProvider;
			_accountUrl = accountUrl;
		}

		public async Task<ObsaDexUser> GetUserForObsaDexIdAsync(string obsaDexId)
		{
			UserProfile profile;
			try
			{
				profile = await ProfileApi.GetProfileAsync(obsaDexId, UserProfile.DefaultProfileName).ConfigureAwait(false);
			}
			catch (Exception ex) when (ex is UnauthorizedException || ex is ProfileNotFoundException)
			{
				throw new ProfileApiException($"Unauthorized to view profile for user {obsaDexId}", ex);
			}
			catch (Exception ex) when (ex.InnerException is UnauthorizedException || ex.InnerException is ProfileNotFoundException)
			{
				// Covers those failures when they arrive wrapped one level deep. The inner
				// exception is kept as the cause, and any other exception propagates unchanged.
				throw new ProfileApiException($"Unauthorized to view profile for user {obsaDexId}", ex.InnerException);
			}
			return GetObsaDexUserWithIdFromProfile(obsaDexId, profile);
		}

		private static ObsaDexUser GetObsaDexUserWithIdFromProfile(string obsaDexId, UserProfile profile)
		{
			try
			{
				// IsActivated is required. A missing key ends in AccountClientAccessException,
				// while a value that does not parse as a boolean raises ProfileApiException.
				var success = bool.TryParse(profile.Data[UserProfile.DefaultKeys.IsActivated].AsType<string>(), out var isActivated);
				if (!success)
				{
					throw new ProfileApiException($"User was not created completely for {obsaDexId}");
				}

				// DisplayName falls back to an empty string when absent, but Email is required and
				// its absence is reported through the KeyNotFoundException handler below.
				return new ObsaDexUser
				{
					ObsaDexId = obsaDexId,
					DisplayName = profile.Data.ContainsKey(UserProfile.DefaultKeys.DisplayName) ? profile.Data[UserProfile.DefaultKeys.DisplayName].AsType<string>() : string.Empty,
					EmailAddress = profile.Data[UserProfile.DefaultKeys.Email].AsType<string>(),
					IsActivated = isActivated
				};
			}
			catch (System.Collections.Generic.KeyNotFoundException ex)
			{
				throw new AccountClientAccessException($"Cannot load user data for {obsaDexId}", ex);
			}
		}
	}

	public class AccountClientAccessException : Exception
	{
		public AccountClientAccessException()
		{ }

		public AccountClientAccessException(string message) : base(message)
		{ }

		public AccountClientAccessException(string message, Exception inner) : base(message, inner)
		{ }
	}
}
