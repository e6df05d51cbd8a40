namespace Identity.Product.Services.Impl.KeyConveyor
{
	using global::ObsaDex.CloudServices.Api.Apis;
	using global::ObsaDex.CloudServices.Api.Apis.Activation;
	using Identity.Product.Services.Impl;
	using Identity.Product.Services.Interfaces;
	using Identity.Product.Services.Model;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Net.Http;
	using System.Threading.Tasks;
	using ObsaDex.Logging;
	using ObsaDex.CloudServices.OAuthAccessTokenProvider;
	using Identity.Product.UI.Utils;

	/// <summary>
	/// Fetches and attaches license keys through the activation key API. Init must be called before
	/// any other member, because every call reads the product, profile and HTTP client factory
	/// stored there.
	/// </summary>
	internal class ActivationKeyConveyor : IKeyConveyor
	{
		#region private fields
		private Dictionary<string, int> productNameId;
		private Dictionary<LicenseType, License.KeyTypeEnum> licenseTypes;
		
		private ProductData product;
		private UserProfile userProfile;
		private IHttpClientFactory httpClientFactory;
		#endregion private fields


		/// <summary>
		/// Passes to the instance the parameters needed to perform its functions.
		/// </summary>
		/// <param name="product"><see cref="ProductData" />structure containing a subset of information about the product,
		///  including activation-specific product key filtering information</param>
		/// <param name="profile"><see cref="UserProfile"/>struct containing information about the current user,
		/// including the device ID</param>
		public void Init(ProductData product, UserProfile profile, IHttpClientFactory httpClientFactory)
		{
			this.product = product;
			this.userProfile = profile;
			this.httpClientFactory = httpClientFactory;
		}

		/// <summary>
		/// Gets any keys the user has associated with his or her account, filtered to only include keys
		/// that match the requirements in the ProductData passed to Init().
		/// </summary>
		/// <returns>A list of <see cref="License" />.</returns>
		public async Task<List<License>> RetrieveKeysAsync()
		{
			Log.Info("Entering.");
			var ret = new List<License>();

			// A user who is not signed in gets an empty list and no network call is made.
			if (!userProfile.IsSignedIn)
			{
				Log.Info($"returning empty list because userProfile.IsSignedIn is {userProfile.IsSignedIn}.");
				return ret;
			}

			// Stays null if the call throws. Errors are only logged, never rethrown, so a failed
			// request also yields an empty list.
			UserKeys userKeys = null;

			try
			{
                var token = OAuthObjectFactory.ObsaDexAccessToken(userProfile);
                var httpClient = httpClientFactory.GetHttpClient();
                var tokenProvider = OAuthObjectFactory.AccessTokenProvider(token, product.Credentials, httpClient);
				var apiConfig = new ApiConfig(ServerUri.Activation.Instance.GetServerUriFromSettings().AbsoluteUri);
				var activationKeyApi = new ActivationKeyApi(tokenProvider, apiConfig, httpClient);
				userKeys = await activationKeyApi.GetKeysAsync(this.userProfile.Token.ObsaDexId);
			}
			catch (AggregateException ae) { HandleException(ae); }
			catch (Exception e) { HandleException(e); }

			if (userKeys == null)
				return ret;

			Log.Info($"userKeys.Count={userKeys.Count}.");
			// Each key is converted before filtering. A key passes only when its ProductId equals
			// the ProductId of the name of the ProductData passed to Init().
			ret.AddRange(userKeys.Select(ProductKeyToLicense).Where(PassesFilter));

			return ret;
		}

		/// <summary>
		/// Attempts to associate a key the user has manually typed into the applicaiton with
		/// the user's account so it will be found the next time RetrieveKeysAsync() is called.
		/// </summary>
		/// <returns>A task representation of the event.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public async Task SendKeyAsync()
		{
			Log.Info($"Sending Key={HelpersImpl.MaskedKey(this.userProfile.License.Key)} of type={this.userProfile.License.KeyType}.");
			
			// Multi-user keys are never sent. The profile must also be registered and a connection
			// available; otherwise the method returns without doing anything.
			if ((this.userProfile.License.KeyType != License.KeyTypeEnum.MultiUser) &&
				this.userProfile.IsRegistered &&
				Connection.Available())
			{
				try
				{
                    var token = OAuthObjectFactory.ObsaDexAccessToken(userProfile);
                    var httpClient = httpClientFactory.GetHttpClient();
                    var tokenProvider = OAuthObjectFactory.AccessTokenProvider(token, product.Credentials, httpClient);
                    var apiConfig = new ApiConfig(ServerUri.Activation.Instance.GetServerUriFromSettings().AbsoluteUri);
					var activationKeyApi = new ActivationKeyApi(tokenProvider, apiConfig, httpClient);
					await activationKeyApi.AddKeyAsync(userProfile.Token.ObsaDexId, userProfile.License.Key);
					// Set only after AddKeyAsync completes without throwing, so a failed send
					// leaves the flag as it was.
					this.userProfile.License.KeyRegistered = true;
				}
				catch (AggregateException ae) { HandleException(ae); }
				catch (Exception e) { HandleException(e); }
			}
		}

		private bool PassesFilter(License license)
		{
			Log.Info($"product.Name={product.Name} product.Version={product.Version}.");
			Log.Info($"license={license.ProductId} {license.ProductVersion}.");
			return GetProductId(product.Name) == license.ProductId;
		}

		/// <summary>
		/// Built on first use and then cached in the field.
		/// </summary>
		private Dictionary<string, int> ProductNameDictionary => this.productNameId ?? (this.productNameId =
			new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
			{
				{ "Camtasia", 1 },
				{ "Snagit", 8 },
				{ "Fuse", 9 },
				{ "Snagit Editor", 11 }
			});

		private int GetProductId(string name)
		{
			Log.Info($"name={name}.");

			// Names not in the table give 0.
			if (!ProductNameDictionary.ContainsKey(name.ToLowerInvariant()))
				return 0;

			return ProductNameDictionary[name.ToLowerInvariant()];
		}

		private Dictionary<LicenseType, License.KeyTypeEnum> KeyTypesDictionary => this.licenseTypes ?? (this.licenseTypes =
			new Dictionary<LicenseType, License.KeyTypeEnum>
			{
				{ LicenseType.SingleUser, License.KeyTypeEnum.SingleUser },
				{ LicenseType.MultiUser, License.KeyTypeEnum.MultiUser }
			});

		private License.KeyTypeEnum GetLicenseType(LicenseType type)
		{
			Log.Info($"type={type}.");

			// Any license type other than SingleUser or MultiUser maps to Evaluation.
			if (!KeyTypesDictionary.ContainsKey(type))
				return License.KeyTypeEnum.Evaluation;

			return KeyTypesDictionary[type];
		}

		private static void HandleException(AggregateException aggregateException)
		{
			// Logs the aggregate itself, then every inner exception. Flatten unwraps nested
			// aggregates, so each leaf exception is logged once more.
			HandleException((Exception)aggregateException);

			var exceptions = aggregateException?.Flatten()?.InnerExceptions;

			if (exceptions == null) return;

			foreach (var exception in exceptions)
			{
				HandleException(exception);
			}
		}

		private static void HandleException(Exception exception)
		{
			// A null exception is ignored rather than logged.
			if (exception == null)
				return;

			Log.Exception(exception, "Activation");
		}

		private License ProductKeyToLicense(ProductKey loginProductKey)
		{
			return new License() {
				Key = loginProductKey.Key,
				KeyType = GetLicenseType(loginProductKey.KeyItem.LicenseType),
				KeySource = License.KeySourceEnum.ObsaDex,
				ProductId = GetProductId(loginProductKey.KeyItem.Product),
				ProductVersion = loginProductKey.KeyItem.Version,
				IsCounterfeitKey = loginProductKey.KeyItem.IsCounterfeitKey
			};
		}
	}
}
