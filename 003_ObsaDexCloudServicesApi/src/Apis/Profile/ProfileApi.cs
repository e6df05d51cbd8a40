/*
 * Client for a remote profile service that turns profile create, read, patch, delete and bulk-read
 * calls into HTTP requests under a versioned base URL. Every request goes through the
 * ExecuteRequestAsync extension with the same token provider and the same error mapper, so HTTP
 * failures surface as profile-specific exceptions. Single-profile reads copy a flat JSON object
 * into UserProfile.Data. Bulk reads pass through ParseUserProfiles, which regroups key-oriented
 * JSON into per-account lists of profiles. The id "profile" is special: its real id is read from
 * the response.
 */
using Microsoft.Rest;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.SystemExtensions;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.Profile
{
	public class ProfileApi : IProfileApi
	{
		#region Constructors

		/// <summary>
		/// The HttpClient goes through the property setter, so a null client throws
		/// ArgumentNullException. accountSiteUrl must be an absolute URI string, or the Uri
		/// constructor throws UriFormatException.
		/// </summary>
		public ProfileApi(IOauth2AccessTokenProvider accessTokenProvider, string accountSiteUrl, HttpClient httpClient)
		{
			this.HttpClient = httpClient;
			this._accessTokenProvider = accessTokenProvider;
			// With a relative path lacking a leading slash, the last segment of accountSiteUrl is
			// replaced unless that URL ends with '/'. The version path ends with '/', so record paths
			// appended later go after "v3".
			this._profileApiUrl = new Uri(new Uri(accountSiteUrl), ProfileApiVersionPath);
		}

		#endregion

		#region Fields and Properties

		public static readonly string ProfileApiVersionPath = "api.example/profileapi/v3/";
		public static readonly string DefaultProfileName = "%default%";

		private readonly IOauth2AccessTokenProvider _accessTokenProvider;
		private readonly Uri _profileApiUrl;
		private HttpClient _httpClient;
		public HttpClient HttpClient
		{
			get => this._httpClient;
			// The setter is public, so the client can be swapped after construction; every later
			// request uses whatever client is current.
			set => this._httpClient = value ?? throw new ArgumentNullException(nameof(HttpClient));
		}

		#endregion

		#region Public methods

		public async Task CreateProfileAsync(UserProfile userProfile)
		{
			// Unlike the read methods, the id and profile name are not checked here, so a null
			// userProfile throws NullReferenceException. For example, id "abc" and name "prefs"
			// give ".../profileapi/v3/abc/prefs".
			var uri = new Uri(this._profileApiUrl, $"{userProfile.ObsaDexId}/{userProfile.ProfileName}");
			// The profile data is serialized by UserProfile and read back into a plain dictionary,
			// which ExecuteRequestAsync then sends as the request body.
			var data = JsonConvert.DeserializeObject<Dictionary<string, object>>(userProfile.DataAsJson());
			await this.HttpClient.ExecuteRequestAsync(
					uri: uri,
					httpMethod: HttpMethod.Post,
					body: data,
					accessTokenProvider: this._accessTokenProvider,
					errorHandler: ProfileApi.ExceptionFromHttpOperationException)
				.ConfigureAwait(false);
		}

		public async Task<UserProfile> GetProfileAsync(string obsaDexId, string profileName)
		{
			if (string.IsNullOrWhiteSpace(obsaDexId))
			{
				throw new ArgumentException("Must be non-empty and non-null.", nameof(obsaDexId));
			}

			if (string.IsNullOrWhiteSpace(profileName))
			{
				throw new ArgumentException("Must be non-empty and non-null.", nameof(profileName));
			}

			var uri = new Uri(this._profileApiUrl, $"{obsaDexId}/{profileName}");
			using (var response = await this.HttpClient.ExecuteRequestAsync(
					uri: uri,
					httpMethod: HttpMethod.Get,
					accessTokenProvider: this._accessTokenProvider,
					errorHandler: ProfileApi.ExceptionFromHttpOperationException)
				.ConfigureAwait(false))
			{
				// The body must be a single JSON object; an array or malformed text makes Parse
				// throw.
				var jObject = JObject.Parse(response.Body);

				var profileId = obsaDexId;
				// The comparison ignores case, so "Profile" also matches. If the response has no
				// "uniqueID", the profile keeps "profile" as its id.
				if (profileId.ToLowerInvariant() == "profile" && jObject.TryGetValue("uniqueID", out var uniqueId))
				{
					profileId = uniqueId.ToString();
				}

				var profile = new UserProfile(profileId, profileName);

				// Every top-level property becomes a data entry, including "uniqueID" when
				// present. Arrays are stored as compact JSON text and other values as strings.
				foreach (var jProperty in jObject)
				{
					var key = jProperty.Key;
					var value = ProfileApi.ConvertToProfileItem(jProperty.Value);

					profile.Data.Add(key, value);
				}

				return profile;
			}
		}

		public async Task<UserProfile> GetProfileByEmailAsync(string emailAddress, string profileName)
		{
			if (string.IsNullOrWhiteSpace(emailAddress))
			{
				throw new ArgumentException($"{nameof(emailAddress)} must be non-empty or non-null.", nameof(emailAddress));
			}

			if (string.IsNullOrWhiteSpace(profileName))
			{
				throw new ArgumentException($"{nameof(profileName)} must be non-empty or non-null.", nameof(profileName));
			}

			// The lookup reuses the bulk email endpoint with one-element lists, so the result has
			// the same account-to-profiles shape.
			var profiles = await this.GetProfilesByEmailAddressForMultipleUsersAsync(
					new List<string> { emailAddress },
					new List<string> { profileName })
				.ConfigureAwait(false);

			// SingleOrDefault yields null when no account or profile came back, which becomes
			// ProfileNotFoundException. It throws InvalidOperationException if more than one
			// account or profile is returned.
			var profile = profiles.Values.SingleOrDefault()?.SingleOrDefault();

			return profile
				?? throw new ProfileNotFoundException($"No profile of type {profileName} was found for an account with email address {emailAddress}");
		}

		public async Task<Dictionary<string, UserProfile>> GetProfilesAsync(string obsaDexId, IEnumerable<string> profileNames = null, IEnumerable<string> keys = null)
		{
			if (string.IsNullOrWhiteSpace(obsaDexId))
			{
				throw new ArgumentException("Must be non-empty and non-null.", nameof(obsaDexId));
			}

			// The id has no trailing slash, so filters go in the query string, not in the path.
			// For example, names ["a","b"] become profiles=a,b.
			var uri = new Uri(this._profileApiUrl, $"{obsaDexId}");

			if (profileNames != null && profileNames.Any())
			{
				uri = uri.AddQueryString("profiles", string.Join(",", profileNames));
			}

			if (keys != null && keys.Any())
			{
				uri = uri.AddQueryString("keys", string.Join(",", keys));
			}

			using (var response = await this.HttpClient.ExecuteRequestAsync(
					uri: uri,
					httpMethod: HttpMethod.Get,
					accessTokenProvider: this._accessTokenProvider,
					errorHandler: ProfileApi.ExceptionFromHttpOperationException)
				.ConfigureAwait(false))
			{
				var responseData = ProfileApi.ParseUserProfiles(response.Body);
				// For the current-user id "profile" (in any case) the real id is taken from the
				// response, and Single throws unless exactly one account came back.
				if (obsaDexId.ToLowerInvariant() == "profile")
				{
					obsaDexId = responseData.Keys.Single();
				}
				// This check also catches a response for other accounts only. For example, asking
				// for "abc" when only "xyz" came back throws here rather than with a
				// KeyNotFoundException.
				if (!responseData.ContainsKey(obsaDexId))
				{
					throw new ProfileNotFoundException($"Obsadex Id '{obsaDexId}' not found.");
				}

				// ParseUserProfiles merges entries that share a profile name, so ToDictionary does
				// not see duplicate keys.
				return responseData[obsaDexId].ToDictionary(p => p.ProfileName, p => p);
			}
		}

		/// <summary>
		/// Ids and filters travel in a POST body rather than in the URL. Filters that are null or
		/// empty are left out of the body entirely. Ids with no data in the response are simply
		/// absent from the result.
		/// </summary>
		public async Task<Dictionary<string, List<UserProfile>>> GetProfilesByObsaDexIdForMultipleUsersAsync(
			IEnumerable<string> obsaDexIds,
			IEnumerable<string> profileNames = null,
			IEnumerable<string> keys = null)
		{
			if (obsaDexIds == null || !obsaDexIds.Any())
			{
				throw new ArgumentException($"{nameof(obsaDexIds)} must be non-empty and non-null.", nameof(obsaDexIds));
			}

			var uri = new Uri(this._profileApiUrl, "profiles/multi-get");
			var bodyParams = new Dictionary<string, object> { { "obsaDexIds", string.Join(",", obsaDexIds) } };
			if (profileNames != null && profileNames.Any())
			{
				bodyParams["profileNames"] = string.Join(",", profileNames);
			}

			if (keys != null && keys.Any())
			{
				bodyParams["keys"] = string.Join(",", keys);
			}

			using (var response = await this.HttpClient.ExecuteRequestAsync(
					uri: uri,
					httpMethod: HttpMethod.Post,
					body: bodyParams,
					accessTokenProvider: this._accessTokenProvider,
					errorHandler: ProfileApi.ExceptionFromHttpOperationException)
				.ConfigureAwait(false))
			{
				return ProfileApi.ParseUserProfiles(response.Body);
			}
		}

		/// <summary>
		/// The result is keyed by the "obsaDexId" values in the response, not by the email
		/// addresses that were passed in.
		/// </summary>
		public async Task<Dictionary<string, List<UserProfile>>> GetProfilesByEmailAddressForMultipleUsersAsync(
			IEnumerable<string> emailAddresses,
			IEnumerable<string> profileNames = null,
			IEnumerable<string> keys = null)
		{
			if (emailAddresses == null || !emailAddresses.Any())
			{
				throw new ArgumentException($"{nameof(emailAddresses)} must be non-empty and non-null.", nameof(emailAddresses));
			}

			var uri = new Uri(this._profileApiUrl, "emailprofiles/multi-get");
			var bodyParams = new Dictionary<string, object> { { "emailAddresses", string.Join(",", emailAddresses) } };
			if (profileNames != null && profileNames.Any())
			{
				bodyParams["profileNames"] = string.Join(",", profileNames);
			}

			if (keys != null && keys.Any())
			{
				bodyParams["keys"] = string.Join(",", keys);
			}
			using (var response = await this.HttpClient.ExecuteRequestAsync(
					uri: uri,
					httpMethod: HttpMethod.Post,
					body: bodyParams,
					accessTokenProvider: this._accessTokenProvider,
					errorHandler: ProfileApi.ExceptionFromHttpOperationException)
				.ConfigureAwait(false))
			{
				return ProfileApi.ParseUserProfiles(response.Body);
			}
		}

		/// <summary>
		/// The URI and body are built exactly as in CreateProfileAsync, and only the verb differs.
		/// A 409 response still maps to ProfileAlreadyExistsException.
		/// </summary>
		public async Task UpsertProfileAsync(UserProfile userProfile)
		{
			var uri = new Uri(this._profileApiUrl, $"{userProfile.ObsaDexId}/{userProfile.ProfileName}");
			var data = JsonConvert.DeserializeObject<Dictionary<string, object>>(userProfile.DataAsJson());
			await this.HttpClient.ExecuteRequestAsync(
					uri: uri,
					httpMethod: new HttpMethod("PATCH"),
					body: data,
					accessTokenProvider: this._accessTokenProvider,
					errorHandler: ProfileApi.ExceptionFromHttpOperationException)
				.ConfigureAwait(false);
		}

		public async Task<bool> DeleteProfileAsync(UserProfile userProfile)
		{
			return await DeleteProfileAsync(userProfile.ObsaDexId, userProfile.ProfileName).ConfigureAwait(false);
		}

		/// <summary>
		/// Only a 404 response, mapped to ProfileNotFoundException, turns into false. Every other
		/// failure propagates to the caller.
		/// </summary>
		public async Task<bool> DeleteProfileAsync(string obsaDexId, string profileName)
		{
			var uri = new Uri(this._profileApiUrl, $"{obsaDexId}/{profileName}");
			try
			{
				await this.HttpClient.ExecuteRequestAsync(
						uri: uri,
						httpMethod: HttpMethod.Delete,
						accessTokenProvider: this._accessTokenProvider,
						errorHandler: ProfileApi.ExceptionFromHttpOperationException)
					.ConfigureAwait(false);

				return true;
			}
			catch (ProfileNotFoundException)
			{
				return false;
			}
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// Accepts either a JSON array of accounts or a single account object. The result maps each
		/// account id to its profiles, with each profile holding one data entry per key.
		/// </summary>
		private static Dictionary<string, List<UserProfile>> ParseUserProfiles(string response)
		{
			JArray bulkProfiles;
			try
			{
				bulkProfiles = JArray.Parse(response);
			}
			catch (JsonReaderException)
			{
				// Wrapping a lone object lets one loop handle both shapes. Text that is neither
				// shape makes this second Parse throw.
				bulkProfiles = new JArray { JObject.Parse(response) };
			}

			var profiles = new Dictionary<string, List<UserProfile>>();

			// Each array element is one account: its "obsaDexId" names the account and every
			// other property is a data key whose value is an array of per-profile entries. A
			// non-object element makes this cast throw InvalidCastException.
			foreach (JObject jProperty in bulkProfiles)
			{
				var obsaDexId = jProperty["obsaDexId"].Value<string>();
				// A obsaDexId repeated in the array replaces the earlier list, so only its last
				// element is kept.
				profiles[obsaDexId] = new List<UserProfile>();

				foreach (var attr in jProperty)
				{
					var key = attr.Key;
					if (key == "obsaDexId")
					{
						continue;
					}

					// Each entry must be an object with "profileName" and "data". For example, key
					// "color" with [{profileName:"p1",data:"red"}] and key "size" with
					// [{profileName:"p1",data:"L"}] yield one profile "p1" holding both keys.
					foreach (JObject profileType in attr.Value)
					{
						var profileName = profileType["profileName"].Value<string>();
						var profileData = ProfileApi.ConvertToProfileItem(profileType["data"]);

						// This is a linear search of the account's list. SingleOrDefault cannot
						// throw here, because a new profile is added only when no profile with
						// that name exists.
						var profile = profiles[obsaDexId].SingleOrDefault(p => p.ProfileName == profileName);

						if (profile == null)
						{
							profile = new UserProfile(obsaDexId, profileName);
							profiles[obsaDexId].Add(profile);
						}

						profile.Data.Add(key, profileData);
					}
				}
			}

			return profiles;
		}

		/// <summary>
		/// A null token, as from a missing "data" property, throws NullReferenceException at the
		/// Type check.
		/// </summary>
		private static ProfileItem ConvertToProfileItem(JToken jToken)
		{
			string value;
			ProfileItemType type;
			if (jToken.Type == JTokenType.Array)
			{
				type = ProfileItemType.Array;
				// Arrays keep their JSON form. For example, [1, 2] is stored as the text "[1,2]"
				// with type Array.
				value = jToken.ToString(Formatting.None);
			}
			else
			{
				type = ProfileItemType.String;
				value = jToken.Value<string>();
			}

			return new ProfileItem(value, type);
		}

		/// <summary>
		/// Maps response status codes to exception types, and each wraps the response text along
		/// with the original exception. Any status other than 401, 404 or 409 becomes a general
		/// ProfileApiException.
		/// </summary>
		private static Exception ExceptionFromHttpOperationException(HttpOperationException e)
		{
			switch (e.Response.StatusCode)
			{
				case HttpStatusCode.Unauthorized:
					return new UnauthorizedException(e.Response.Content, e);

				case HttpStatusCode.NotFound:
					return new ProfileNotFoundException(e.Response.Content, e);

				case HttpStatusCode.Conflict:
					return new ProfileAlreadyExistsException(e.Response.Content, e);

				default:
					return new ProfileApiException(e.Response.Content, e);
			}
		}

		#endregion
	}
}
