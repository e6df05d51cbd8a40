/*
 * Drives a desktop product's account sign-in, key retrieval and trial windows against an identity
 * server. Sign-in opens the system browser with a PKCE authorization request;
 * CompleteAuthenticationAsync later exchanges the returned code for a token, fetches user data
 * and, for unregistered users, polls the server for product keys. Key results arrive on background
 * threads and are marshalled through InvokeOnMainThread to KeyFound or KeyNotFound, which unlock
 * the product or open the identity window. A KeyPollingMonitor limits fetches to one at a time,
 * and a TrialWelcomeTracker raises completion once every tracked async state has ended.
 */
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using Identity.Product.UI;
using Identity.Product.UI.Controls;
using Identity.Product.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using ObsaDex.Logging;
using CommonManagedRes;
using static NeverTranslateNS.NeverTranslateClass;

// used to avoid collision with ViewModelBase namespaces
using IP = Identity.Product;

namespace Identity.Product.Services.Impl
{
	/// <summary>
	/// Implements every UI-facing interface itself, so view models get this instance as content
	/// provider, unlocker, trial manager and user action; most of those members forward to the
	/// injected collaborators or to m_Provider.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	internal sealed class AccountControllerImpl : IP.UI.Interfaces.IAccountControllerImpl, IP.UI.Interfaces.IContentProvider, IP.UI.Interfaces.IProductAction, IP.UI.Interfaces.IUnlocker, IP.UI.Interfaces.ITrialManager, IP.UI.Interfaces.IUserAction
	{
		private readonly IServerAccess m_ServerAccess;
		private readonly WindowAccess<IP.UI.Interfaces.Window.IAccount> m_AccountWindowAccess;
		private readonly WindowAccess<IP.UI.Interfaces.Window.IIdentity> m_IdentityWindowAccess;
		private readonly WindowAccess<IP.UI.Interfaces.Window.IMessage> m_BrandedMessageWindowAccess;
		private readonly WindowAccess<IP.UI.Interfaces.Window.ISelection> m_ItemSelectionWindowAccess;
		private readonly IP.UI.Interfaces.IUserAction m_Action;
		private readonly IP.UI.Interfaces.ITrialManager m_TrialManager;
		private readonly IP.UI.Interfaces.IUnlocker m_Unlocker;
		/// <summary>
		/// The thread that constructs the controller counts as the UI thread; InvokeOnMainThread
		/// runs actions inline only when called on this thread.
		/// </summary>
		private readonly Thread m_SynchronizingThread = Thread.CurrentThread;
		private readonly IP.Services.Model.ProductData m_Product;
		private readonly IP.Services.Model.UserProfile m_ProfileData;
		private readonly IP.UI.Interfaces.IAccountListener m_Owner;
		private readonly IP.UI.Interfaces.IContentProvider m_Provider;
		private readonly KeyPollingMonitor m_KeyPollingMonitor;
		/// <summary>
		/// Static, so it is shared by all instances; it is non-null only while the task from
		/// StartKeyPollingThread is waiting, and NotificationThreadStarted reads that as its
		/// signal.
		/// </summary>
		private static AutoResetEvent m_EndKeyPollingEvent;
		private readonly IHttpClientFactory m_HttpClientFactory;
		/// <summary>
		/// Stored by SignInAsync because CompleteAuthenticationAsync must send the same redirect
		/// URI in the token exchange.
		/// </summary>
		private Uri m_SignInRedirectLink;
		private readonly IBrowser m_Browser;
		private readonly IKeyConveyor m_KeyConveyor;
		private readonly IPkceGenerator m_PkceGenerator;
		/// <summary>
		/// Created only by OnTrialWelcome; until then every AddState and EndState call through the
		/// null-conditional does nothing.
		/// </summary>
		private TrialWelcomeTracker m_TrialWelcomeTracker;
		private SignInControl m_SignInControl;
		/// <summary>
		/// Set true by RetrieveAccessTokenAsync so GetServerAccessThatYieldsToken can tell whether
		/// a token exchange began while it was calling SignInAsync.
		/// </summary>
		private bool m_HavingToRegisterToProceed;

		/// <summary>
		/// Shared setup for both public constructors; the action collaborators, m_Action,
		/// m_TrialManager, m_Unlocker and the PKCE generator, are assigned only by those
		/// constructors.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		AccountControllerImpl(IP.Services.Model.ProductData product, IP.Services.Model.UserProfile profile, IP.UI.Interfaces.IAccountListener listener, IP.UI.Interfaces.IContentProvider provider, SignInControl signInControl, IP.UI.Interfaces.IWindowFactory wndFactory, Func<IntPtr> parentWindowProvider, IServerAccess serverAccess, AccountController.ServerEnum server, IKeyConveyor keyConveyor, IBrowser browser)
		{
			m_Product = product;
			m_ProfileData = profile;
			m_Owner = listener;
			m_Provider = provider;
			// A null factory, server access or browser falls back to a default implementation, so
			// tests can inject only the pieces they replace.
			wndFactory = wndFactory ?? new IP.UI.WindowFactory();
			m_HttpClientFactory = new HttpClientFactory();
			m_AccountWindowAccess = new WindowAccess<IP.UI.Interfaces.Window.IAccount>(wndFactory, IP.UI.Interfaces.WindowType.Account, parentWindowProvider, true);
			m_IdentityWindowAccess = new WindowAccess<IP.UI.Interfaces.Window.IIdentity>(wndFactory, IP.UI.Interfaces.WindowType.Identity, parentWindowProvider, false);
			m_BrandedMessageWindowAccess = new WindowAccess<IP.UI.Interfaces.Window.IMessage>(wndFactory, IP.UI.Interfaces.WindowType.BrandedMessage, parentWindowProvider, true);
			m_ItemSelectionWindowAccess = new WindowAccess<IP.UI.Interfaces.Window.ISelection>(wndFactory, IP.UI.Interfaces.WindowType.ItemSelection, parentWindowProvider, false);
			// Settings.Server is static, so this sets the environment for the whole process, not
			// just this controller.
			Settings.Server = server;
			m_ServerAccess = serverAccess ?? new Impl.ServerAccess.ObsaDexServer(m_Product.Credentials, new JwtToModelTokenConverter(new JwtSecurityTokenWrapper()), m_HttpClientFactory);
			// The key conveyor exists only when the product allows key polling; otherwise it stays
			// null even if one was injected.
			m_KeyConveyor = m_Product.AllowKeyPolling ? keyConveyor ?? KeyConveyor.Factory.GetKeyConveyor(m_Product, m_ProfileData, m_HttpClientFactory) : null;
			m_KeyPollingMonitor = new KeyPollingMonitor();
			m_Browser = browser ?? new Browser();
			// Applies the product's language code through a ProductViewModel bound to this
			// controller; the view model itself isn't stored.
			if (!string.IsNullOrEmpty(m_Product.LanguageCode))
			{
				var pvm = new IP.UI.ViewModel.ProductViewModel(this);
				pvm.Language = m_Product.LanguageCode;
			}
			SetSignInControl(signInControl);
		}

		/// <summary>
		/// Constructor to inject the sign-in action.
		/// </summary>
		public AccountControllerImpl(IP.Services.Model.ProductData product, IP.Services.Model.UserProfile profile, IP.UI.Interfaces.IProductAction action, IP.UI.Interfaces.IAccountListener listener, IP.UI.Interfaces.IContentProvider provider, SignInControl signInControl, IP.UI.Interfaces.IWindowFactory wndFactory, Func<IntPtr> parentWindowProvider, IServerAccess serverAccess, AccountController.ServerEnum server, IKeyConveyor keyConveyor, IBrowser browser, IPkceGenerator pkceGenerator)
			: this(product, profile, listener, provider, signInControl, wndFactory, parentWindowProvider, serverAccess, server, keyConveyor, browser)
		{
			// A single IProductAction object fills all three action roles here; the throw also
			// rejects a null action before the other two fields are set.
			m_Unlocker = action ?? throw new ArgumentNullException(nameof(action));
			m_Action = action;
			m_TrialManager = action;
			m_PkceGenerator = pkceGenerator ?? throw new ArgumentNullException(nameof(pkceGenerator));
		}

		/// <summary>
		/// Constructor to inject the trial manager, user action, and unlocker, primarily for unit testing.
		/// </summary>
		public AccountControllerImpl(IP.Services.Model.ProductData product, IP.Services.Model.UserProfile profile, IP.UI.Interfaces.ITrialManager trialManager, IP.UI.Interfaces.IUserAction userAction, IP.UI.Interfaces.IUnlocker unlocker, IP.UI.Interfaces.IAccountListener listener, IP.UI.Interfaces.IContentProvider provider, SignInControl signInControl, IP.UI.Interfaces.IWindowFactory wndFactory, Func<IntPtr> parentWindowProvider, IServerAccess serverAccess, AccountController.ServerEnum server, IKeyConveyor keyConveyor, IBrowser browser, IPkceGenerator pkceGenerator)
			: this(product, profile, listener, provider, signInControl, wndFactory, parentWindowProvider, serverAccess, server, keyConveyor, browser)
		{
			m_TrialManager = trialManager ?? throw new ArgumentNullException(nameof(trialManager));
			m_Action = userAction ?? throw new ArgumentNullException(nameof(userAction));
			m_Unlocker = unlocker ?? throw new ArgumentNullException(nameof(unlocker));
			m_PkceGenerator = pkceGenerator ?? throw new ArgumentNullException(nameof(pkceGenerator));
		}

		#region IAccountControllerImpl API

		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public void SignInAsync()
		{
			// Already signed in means nothing to do; callers then rely on the existing token.
			if (m_ProfileData.IsSignedIn)
				return;

			m_SignInRedirectLink = GetRedirectLink();
			// With no redirect from the content provider, a loopback URI with port 0 is used.
			if (m_SignInRedirectLink is null)
			{
				m_SignInRedirectLink = new UriBuilder
				{
					Host = System.Net.IPAddress.Loopback.ToString(),
					Port = 0
				}.Uri;
			}

			// PKCE: only the challenge derived from the verifier goes into the browser URL;
			// CompleteAuthenticationAsync later reads the verifier back from the generator for the
			// token request.
			var codeVerifier = m_PkceGenerator.GetCodeVerifier();
			var codeChallenge = m_PkceGenerator.GetCodeChallenge(codeVerifier);

			var builder = new UriBuilder(GetSignInLink());
			// Scopes are joined with a space. Because the collection URL-encodes values, the space
			// appears as "+" in the query.
			var separator = NeverTranslate(" ");
			// Parsing the existing query first keeps any parameters already on the provider's
			// sign-in link; the assignments below overwrite same-named ones.
			NameValueCollection parameters = HttpUtility.ParseQueryString(builder.Query);
			parameters["client_id"] = m_Product.Credentials.ClientIdentifier;
			parameters["ui_locales"] = CultureInfo.CurrentUICulture.Name;
			parameters["redirect_uri"] = m_SignInRedirectLink.ToString();
			parameters["code_challenge"] = codeChallenge;
			parameters["scope"] = string.Join(separator, m_Product.Credentials.Scopes);
			builder.Query = parameters.ToString();

			// Returns as soon as the browser opens; the sign-in result arrives later through
			// CompleteAuthenticationAsync.
			m_Browser.OpenNewWindow(builder.Uri);

			// The tracker state opened here is closed at the end of CompleteAuthenticationAsync,
			// so trial welcome can't complete while the browser sign-in is outstanding.
			m_TrialWelcomeTracker?.AddState(NeverTranslate("CompleteAuthenticationAsync"));
		}

		/// <summary>
		/// Sign out from TSC.
		/// </summary>
		/// <param name="signOutOfBrowser"></param>
		/// <returns>True if sign out was successful.</returns>
		public bool SignOut(bool signOutOfBrowser)
		{
			return SignOutOfAccount(signOutOfBrowser);
		}

		/// <summary>
		/// Return whether the access token needs refresh.
		/// </summary>
		/// <returns>True if the access token can be refreshed.</returns>
		public bool SignInNeedsRefresh()
		{
			// Reports the profile's RefreshableToken flag; no server call is made.
			return m_ProfileData.RefreshableToken;
		}

		public bool IsSignedIn()
		{
			return m_ProfileData.IsSignedIn;
		}

		public bool HasAccount()
		{
			return m_ProfileData.HasAccount;
		}

		public bool IsOffline()
		{
			// Availability is queried on every call, so this can block on the server check.
			return !m_ServerAccess.Available();
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public string GetToken(AccountController.TokenEnum token)
		{
			try
			{
				// May start an interactive sign-in and block; null means offline or still not
				// signed in, and both yield an empty string.
				var serverAccess = GetServerAccessThatYieldsToken();
				if (serverAccess is null)
					return string.Empty;

				switch (token)
				{
					case AccountController.TokenEnum.Access:
						// Refreshes the token stored in m_ProfileData, then reads the access token
						// from it.
						serverAccess.GetAccessToken(m_ProfileData);
						return m_ProfileData.Token.AccessToken;

					case AccountController.TokenEnum.SignIn:
						return string.Empty;

					default:
						// This throw is caught by the handler below, so an unsupported token type
						// also goes through OnUnsuccessfulSignIn and returns an empty string.
						throw new NotImplementedException(string.Format(NeverTranslate("Token type '{0}' is not yet implemented in the Identity SDK."), token));
				}
			}
			catch (Exception e)
			{
				// The message overload of OnUnsuccessfulSignIn closes the identity window, reports
				// the error to the owner and revokes the token.
				OnUnsuccessfulSignIn(HandleException(e));
				return string.Empty;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public Token GetFullAccessToken()
		{
			try
			{
				var serverAccess = GetServerAccessThatYieldsToken();
				// When no server access is available, the profile's current token is returned
				// without a refresh.
				serverAccess?.GetAccessToken(m_ProfileData);
				return m_ProfileData.Token;
			}
			catch (Exception e)
			{
				OnUnsuccessfulSignIn(HandleException(e));
				return null;
			}
		}

		public void ShowWindow(AccountController.WindowEnum wnd)
		{
			// The lookup runs on the UI thread; a WindowEnum value without an entry in
			// MapActionToWindow makes the dictionary indexer throw.
			InvokeOnMainThread(() => MapActionToWindow[wnd]());
		}

		public void ShowTrialReminderWindowNoPolling()
		{
			// For the Trial Window, here we will show Trial News/Upgrade across all
			// products if user is not registered. This will override the flag CanFindLostKey.
			if (m_ProfileData.IsRegistered)
				return;

			ShowIdentityWindow(CreateIdentityViewModelInstance());
		}

		public void HideWindow(AccountController.WindowEnum wnd)
		{
			if (wnd == AccountController.WindowEnum.Account)
				m_AccountWindowAccess.Shutdown(IP.UI.Interfaces.Outcome.Cancel);
		}

		public string SelectFromItems(IList<string> items, string label)
		{
			// Any open identity window is closed first so the selection dialog isn't stacked on
			// top of it.
			m_IdentityWindowAccess.Shutdown(IP.UI.Interfaces.Outcome.Cancel);

			var vm = new IP.UI.ViewModel.ItemSelectionViewModel();
			vm.ProductVm.Copy(m_Product);
			vm.Title = label;
			foreach (var item in items)
			{
				vm.Items.Add(new IP.UI.ViewModel.Item
				{
					Name = item,
					Logo = null
				});
			}
			m_ItemSelectionWindowAccess.Window.ViewModel = vm;
			// ShowModal blocks; a false result (dialog cancelled) returns null instead of the
			// selection.
			var selectedItem = m_ItemSelectionWindowAccess.Window.ShowModal() ? m_ItemSelectionWindowAccess.Window.SelectedItem : null;
			m_ItemSelectionWindowAccess.Shutdown(IP.UI.Interfaces.Outcome.Cancel);
			return selectedItem;
		}

		public async Task KeyPollingAsync(Action keyDenialAction)
		{
			// Polling runs only for a signed-in, unregistered user of a product that allows
			// polling and hasn't disabled it.
			if (!m_ProfileData.IsSignedIn || m_ProfileData.IsRegistered || !m_Product.AllowKeyPolling || m_ProfileData.KeyPollingDisabled)
			{
				return;
			}

			if (m_ServerAccess.Available())
			{
				await RetrieveProductKeysAsync(keyDenialAction);
			}
		}

		public async Task GetSurveysWantedAsync()
		{
			if (IsSignedIn() && !IsOffline())
			{
				await RetrieveSurveyDataAsync();
			}
		}

		public async Task<bool> SendSurveyAsync(bool optUserIntoEmailMarketing)
		{
			// A survey with no name or no responses, including the empty Survey set when retrieval
			// failed, is never sent.
			if (m_ProfileData.Survey == null || String.IsNullOrWhiteSpace(m_ProfileData.Survey.Name) || m_ProfileData.Survey.SurveyResponses.Count == 0)
			{
				return false;
			}

			if (!IsSignedIn() || IsOffline())
			{
				return false;
			}

			Log.Verbose(NeverTranslate($"Sending survey {m_ProfileData.Survey.Name} to TSC") + Environment.NewLine);
			try
			{
				// Once past the guards the method returns true whatever the server outcome;
				// failures and exceptions are only logged.
				if (!await m_ServerAccess.SendSurveyAsync(m_Product, m_ProfileData, optUserIntoEmailMarketing).ConfigureAwait(false))
				{
					Log.Error(NeverTranslate("Error sending survey to TSC."), NeverTranslate("SendSurveyAsync"));
				}
			}
			catch (AggregateException ex)
			{
				HandleAggregateException(ex);
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}

			return true;
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public async Task RefreshSignInAsync()
		{
			// Both an access token and a refresh token are needed; if either is missing the user
			// is treated as signed out, keeping the token.
			if (string.IsNullOrEmpty(m_ProfileData.Token?.AccessToken) || string.IsNullOrEmpty(m_ProfileData.Token.RefreshToken))
			{
				OnUnsuccessfulSignIn();
				return;
			}

			m_SignInControl?.BeginUpdate();

			try
			{
				// Only server availability is checked, on a pool thread; the result is named
				// refreshed.
				bool refreshed = await CheckIfServeAccessIsAvailableAsync();
				if (!refreshed)
					InvokeOnMainThread(OnUnsuccessfulSignIn);
				else
				{
					// No need to await because it is fire and forget.
					var _ = RetrieveUserDataAsync();
				}
			}
			catch (AggregateException ex)
			{
				var message = HandleAggregateException(ex);
				OnUnsuccessfulSignIn(message);
			}
			catch (Exception ex)
			{
				var message = HandleException(ex);
				OnUnsuccessfulSignIn(message);
			}
		}
		#endregion IAccountControllerImpl API

		/// <summary>
		/// Static and replaced with a fresh event by GetServerAccessThatYieldsToken before each
		/// blocking sign-in; RetrieveAccessTokenAsync sets it when the token exchange ends, whether
		/// it succeeded or failed.
		/// </summary>
		private static AutoResetEvent m_SignInEvent = new AutoResetEvent(false);

		/// <summary>
		/// Built lazily on first use; it maps five window kinds, and the SoftwareKey entry uses the
		/// parameterless ShowIdentityWindow overload.
		/// </summary>
		private Dictionary<AccountController.WindowEnum, Action> MapActionToWindow =>
			m_MapActionToWindow ?? (m_MapActionToWindow =
				new Dictionary<AccountController.WindowEnum, Action>
				{
					{ AccountController.WindowEnum.Account, ShowAccountWindow },
					{ AccountController.WindowEnum.SoftwareKey, ShowIdentityWindow },
					{ AccountController.WindowEnum.Registration, ShowRegistrationWindow },
					{ AccountController.WindowEnum.TrialReminder, OnTrialReminder },
					{ AccountController.WindowEnum.TrialWelcome, OnTrialWelcome }
				});
		private Dictionary<AccountController.WindowEnum, Action> m_MapActionToWindow;

		private Task<bool> CheckIfServeAccessIsAvailableAsync()
		{
			return Task.Run(() => m_ServerAccess.Available());
		}

		private void ShowAccountWindow()
		{
			// Only one account window at a time; a second request while it is open is ignored.
			if (m_AccountWindowAccess.HasWindow)
				return;

			var pvm = new IP.UI.ViewModel.ProfileViewModel(this, this)
			{
				ProductName = m_Product.Name,
				SignInMandatory = false,
				Loading = false,
				Registered = m_ProfileData.IsRegistered,
				ShowLostKey = m_ProfileData.CanFindLostKey
			};
			pvm.Update(m_ProfileData.IsSignedIn, m_ProfileData.User.DisplayName, m_ProfileData.User.EmailAddress, m_ProfileData.User.ProfilePictureUrl);
			m_AccountWindowAccess.Window.ViewModel = pvm;
			// Modeless, so this returns immediately, unlike the modal identity window.
			m_AccountWindowAccess.Window.ShowModeless();
		}

		private void ShowIdentityWindow()
		{
			PollKeysThenShowIdentityWindow(null);
		}

		/// <summary>
		/// Opens the identity window in the Unlocking state, but first gives a key poll the chance
		/// to unlock the product without showing it.
		/// </summary>
		private void PollKeysThenShowIdentityWindow(IP.UI.ViewModel.IdentityViewModel identityVM)
		{
			if (!m_KeyPollingMonitor.Active && m_ProfileData.IsSignedIn)
			{
				m_ProfileData.KeyPollingDisabled = false;
				// Not awaited: the async body runs synchronously up to its first pending await, so
				// RetrieveProductKeysAsync may already have set Active when the check below runs.
				KeyPollingAsync(() =>
				{
					var vm = identityVM ?? CreateIdentityViewModelInstance();
					vm.CurrentViewState = IP.UI.ViewModel.IdentityViewModel.ViewState.Unlocking;
					ShowIdentityWindow(vm);
				});
				if (m_KeyPollingMonitor.Active)
				{
					// Indicates that polling is taking more time to complete, so don't open any window yet.
					return;
				}
			}

			// If polling is still active, the window opens only when the monitor reports a denial;
			// this action registered here provides that path.
			m_KeyPollingMonitor.RegisterDenialAction(() =>
			{
				var vm = identityVM ?? CreateIdentityViewModelInstance();
				vm.CurrentViewState = IP.UI.ViewModel.IdentityViewModel.ViewState.Unlocking;
				ShowIdentityWindow(vm);
			});

			// When no poll is in flight, the window is shown now instead of waiting for a denial.
			if (!m_KeyPollingMonitor.Active)
			{
				var vm = identityVM ?? CreateIdentityViewModelInstance();
				vm.CurrentViewState = IP.UI.ViewModel.IdentityViewModel.ViewState.Unlocking;
				ShowIdentityWindow(vm);
			}
		}

		private void ShowRegistrationWindow()
		{
			// If the identity window is already open, its view model is switched to Registration
			// instead of opening a second window.
			if (m_IdentityWindowAccess.HasWindow)
			{
				var currentVm = (IP.UI.ViewModel.IdentityViewModel)m_IdentityWindowAccess.Window.ViewModel;
				currentVm.KeyRegistered = m_ProfileData.License.KeyRegistered;
				currentVm.KeyTypeIsSingleUser = m_ProfileData.License.KeyType == IP.Services.Model.License.KeyTypeEnum.SingleUser;
				currentVm.CurrentViewState = IP.UI.ViewModel.IdentityViewModel.ViewState.Registration;
				return;
			}

			var vm = CreateIdentityViewModelInstance();
			vm.KeyRegistered = m_ProfileData.License.KeyRegistered;
			vm.KeyTypeIsSingleUser = m_ProfileData.License.KeyType == IP.Services.Model.License.KeyTypeEnum.SingleUser;
			vm.CurrentViewState = IP.UI.ViewModel.IdentityViewModel.ViewState.Registration;
			ShowIdentityWindow(vm);
		}

		private void ShowIdentityWindow(IP.UI.ViewModel.IdentityViewModel identityVM)
		{
			// ShowModal below blocks, so this early return keeps a second identity window from
			// opening while one is already up.
			if (m_IdentityWindowAccess.HasWindow)
				return;
			// re-initialize because we may be in a ViewState.RetrieveKey state.
			m_ProfileData.License.RetrieveKeyPending = false;
			identityVM.KeyTypeIsSingleUser = m_ProfileData.License.KeyType == IP.Services.Model.License.KeyTypeEnum.SingleUser;
			m_IdentityWindowAccess.Window.ViewModel = identityVM;
			RefreshIdentityWindow();
			var identityWindow = m_IdentityWindowAccess.Window;
			// Blocks until the user closes the window, then always shuts it down with Cancel.
			identityWindow.ShowModal();
			if (identityWindow.ModalResult == IP.UI.Interfaces.Outcome.Error)
			{
				m_Owner?.OnSignInRefused();
				Log.Warning(NeverTranslate("An error occurred while displaying sign in window."), NeverTranslate("Identity-Services"), NeverTranslate("ShowIdentityWindow"));
			}
			m_IdentityWindowAccess.Shutdown(IP.UI.Interfaces.Outcome.Cancel);
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private async Task RetrieveAccessTokenAsync(string authcode, Uri redirectUri, string codeVerifier)
		{
			// It would be very nice to just get away with no lambdas,
			// but we need a way of getting the access token in the background
			// and configure the UI with the results in an orderly thread-safe manner.
			Log.Verbose(NeverTranslate("Retrieving access token using auth code."));

			// Signals GetServerAccessThatYieldsToken that a token exchange has begun and that it
			// must wait on m_SignInEvent.
			m_HavingToRegisterToProceed = true;

			m_TrialWelcomeTracker?.AddState(NeverTranslate("RetrieveAccessTokenAsync-1"));

			try
			{
				// A signed-in profile is refreshed from its stored token; otherwise the
				// authorization code, redirect URI and PKCE verifier are exchanged for a new one.
				if (m_ProfileData.IsSignedIn)
				{
					var token = m_ProfileData.Token;
					var newToken = await m_ServerAccess.GetTokenAsync(m_ProfileData);
					// Copies into the existing Token object, so code already holding
					// m_ProfileData.Token sees the new values.
					token.Copy(newToken);
				}
				else
				{
					var token = m_ProfileData.Token;
					var newToken = await m_ServerAccess.GetTokenAsync(authcode, redirectUri, codeVerifier);
					token.Copy(newToken);
				}

				await OnAccessTokenRetrievedAsync();
			}
			catch (AggregateException ex)
			{
				InvokeOnMainThread(() => OnUnsuccessfulSignIn(HandleAggregateException(ex)));
			}
			catch (Exception ex)
			{
				InvokeOnMainThread(() => OnUnsuccessfulSignIn(HandleException(ex)));
			}

			// Runs after both the success and the failure path, so a thread blocked in
			// GetServerAccessThatYieldsToken is always released.
			m_SignInEvent.Set();
			m_TrialWelcomeTracker?.EndState(NeverTranslate("RetrieveAccessTokenAsync-1"));
		}

		private async Task OnAccessTokenRetrievedAsync()
		{
			Action keyDenialAction = null;
			m_ProfileData.HasAccount = true;
			// For example, unregistered with TrialDaysLeft 0: key denial opens the identity window
			// in Unlocking, and the notification task defers OnSignedIn until polling ends. With
			// TrialDaysLeft 5, neither happens.
			if (HasNotRegisteredOrStartedTrial())
			{
				keyDenialAction = LastTrialDayAccessedWithNoTrialInfoYet;
				StartKeyPollingThread();
			}

			await RetrieveUserDataAsync();

			// Registered users don't need keys; everyone else fetches keys after user data has
			// been loaded.
			if (!m_ProfileData.IsRegistered)
			{
				await RetrieveProductKeysAsync(keyDenialAction);
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private async Task RetrieveUserDataAsync()
		{
			Log.Verbose(NeverTranslate("Retrieving user data...") + Environment.NewLine);

			m_TrialWelcomeTracker?.AddState(NeverTranslate("RetrieveUserDataAsync-1"));

			try
			{
				// retrieve user data from server.
				IP.Services.Model.User user = await m_ServerAccess.GetUserAsync(m_ProfileData);

				// A missing or incomplete user goes through the message-less OnUnsuccessfulSignIn,
				// which cancels sign-in but, unlike the message overload, leaves the token intact.
				if (user == null || user.Incomplete())
				{
					this.InvokeOnMainThread(OnUnsuccessfulSignIn);
				}
				else
				{
					// Update the view model on the main thread.
					InvokeOnMainThread(() => OnUserDataRetrieved(user));
				}
			}
			catch (AggregateException e)
			{
				InvokeOnMainThread(() => OnUnsuccessfulSignIn(HandleAggregateException(e)));
			}
			catch (Exception e)
			{
				InvokeOnMainThread(() => OnUnsuccessfulSignIn(HandleException(e)));
			}

			m_TrialWelcomeTracker?.EndState(NeverTranslate("RetrieveUserDataAsync-1"));
		}

		private void OnUserDataRetrieved(IP.Services.Model.User user)
		{
			Log.Verbose(NeverTranslate("Got user data from server."), NeverTranslate("Identity-Services"), NeverTranslate("OnUserDataRetrieved"));

			m_ProfileData.User = user;
			OnSuccessfulSignIn();

		}

		private void OnSuccessfulSignIn()
		{
			Log.Verbose(NeverTranslate("Successfully signed in."), NeverTranslate("Identity-Services"), NeverTranslate("OnSuccessfulSignIn"));

			// Update currently logged in user, synch reg status.
			OnAccountChanged();

			// While the notification task waits on m_EndKeyPollingEvent, OnSignedIn is left to it,
			// so the owner hears of sign-in only after key polling decides.
			if (!NotificationThreadStarted())
			{
				m_Owner?.OnSignedIn();
			}

			if (m_IdentityWindowAccess.HasWindow)
			{
				var vm = (IP.UI.ViewModel.IdentityViewModel)m_IdentityWindowAccess.Window.ViewModel;
				vm.SignedIn = true;

				// The view model decides whether a successful sign-in closes the window; otherwise
				// it stays open with SignedIn set.
				if (vm.ShouldShutdownOnSuccessfulSignIn())
				{
					m_IdentityWindowAccess.Shutdown(IP.UI.Interfaces.Outcome.Cancel);
				}
			}
		}

		private void OnUnsuccessfulSignIn()
		{
			Log.Warning(NeverTranslate("Failed to get user information."), NeverTranslate("Identity-Services"), NeverTranslate("OnUnsuccessfulSignIn"));

			m_ProfileData.License.RetrieveKeyPending = false;
			m_Owner?.OnSignInCanceled();

			OnAccountChanged();
		}

		private void OnUnsuccessfulSignIn(string message)
		{
			Log.Warning(NeverTranslate("Failed to get data.  ") + message, NeverTranslate("Identity-Services"), NeverTranslate("OnUnsuccessfulSignIn"));

			// Don't show unknown server error after we tried to unlock with a key.
			m_ProfileData.License.RetrieveKeyPending = false;

			m_IdentityWindowAccess.Shutdown(IP.UI.Interfaces.Outcome.Abort);

			// Tell the user (for email sending purposes) that their sign in has been canceled due to unhandled error
			m_Owner?.OnSignInError(message);
			m_ProfileData.Token.Revoke();
			OnAccountChanged();
		}

		private bool OnKeyEntered(string key)
		{
			// The comparison is case-insensitive, so "Cancel" or "CANCEL" also returns false
			// without changing anything.
			if (key.ToLower(CultureInfo.InvariantCulture) == NeverTranslate("cancel"))
			{
				return false;
			}

			var vm = (IP.UI.ViewModel.IdentityViewModel)m_IdentityWindowAccess.Window.ViewModel;
			// OriginalKey takes the key now stored in the profile license, not the key argument.
			vm.OriginalKey = m_ProfileData.License.Key;
			vm.IsUnlocked = true;

			OnAccountChanged();
			// In the Registration view the window stays open so the user can carry on with
			// registration.
			if (vm.CurrentViewState != IP.UI.ViewModel.IdentityViewModel.ViewState.Registration)
				m_IdentityWindowAccess.Shutdown(IP.UI.Interfaces.Outcome.Cancel);

			return true;
		}

		private bool HasNotRegisteredOrStartedTrial()
		{
			// True only for an unregistered user with no trial days left; a negative TrialDaysLeft
			// counts as none.
			return !m_ProfileData.IsRegistered && !(m_ProfileData.TrialDaysLeft > 0);
		}

		private void OnTrialReminder()
		{
			if (m_ProfileData.IsRegistered)
				return;

			if (!m_KeyPollingMonitor.Active && m_ProfileData.IsSignedIn)
			{
				// Fire-and-forget poll so a found key can unlock the product while the reminder
				// window is shown.
				var _ = KeyPollingAsync(null);
			}

			ShowIdentityWindow(CreateIdentityViewModelInstance());
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void OnTrialWelcome()
		{
			// A fresh tracker each time; its Connection state is closed in the finally block, so
			// completion can't fire until the window has closed and every async state it started
			// has ended.
			m_TrialWelcomeTracker = new TrialWelcomeTracker();
			m_TrialWelcomeTracker.AddState(NeverTranslate("Connection"));
			m_TrialWelcomeTracker.OnStatesCompleted += M_TrialWelcomeTracker_OnStatesCompleted;

			try
			{
				var vm = CreateIdentityViewModelInstance();
				vm.ProfileVm.SignInMandatory = true;
				ShowIdentityWindow(vm);
			}
			catch (Exception e)
			{
				OnUnsuccessfulSignIn(HandleException(e));
				m_Owner?.OnSignInRefused();
			}
			finally
			{
				m_TrialWelcomeTracker.EndState(NeverTranslate("Connection"));
			}
		}

		private void M_TrialWelcomeTracker_OnStatesCompleted(object sender, EventArgs e)
		{
			// Passes completion to the injected trial manager; this class's own
			// OnTrialWelcomeComplete does nothing.
			m_TrialManager.OnTrialWelcomeComplete();
		}

		private IServerAccess GetServerAccessThatYieldsToken()
		{
			if (!m_ServerAccess.Available())
				return null;

			// Sign in to get a token.
			if (!m_ProfileData.IsSignedIn)
			{
				// A new unsignalled event for each blocking sign-in, so a Set left over from an
				// earlier exchange doesn't release this wait.
				m_SignInEvent = new AutoResetEvent(false);
				m_HavingToRegisterToProceed = false;
				SignInAsync();	// we will get a signal via m_SignInEvent once token is gotten.
				if (m_HavingToRegisterToProceed)
				{
					m_HavingToRegisterToProceed = false;
					// Blocks the calling thread until RetrieveAccessTokenAsync sets the event;
					// with no timeout it waits until the exchange finishes.
					if (!m_SignInEvent.WaitOne())
					{
						return null;
					}
				}

				// Make sure we actually signed in.
				if (!m_ProfileData.IsSignedIn)
				{
					return null;
				}
			}

			// If we are already signed in, we have a valid access token.
			if (!m_ProfileData.IsSignedIn)
				return null;

			return m_ServerAccess;
		}

		public void CacheUserProfile()
		{
			// Writes the profile and product to ProfileCache; RestoreUserProfileFromCache reads
			// them back.
			ProfileCache.Write(m_ProfileData, m_Product);
		}

		public void RestoreUserProfileFromCache()
		{
			ProfileCache.Restore(m_ProfileData, m_Product);
			// A restored token may carry scopes that no longer match the product's configuration,
			// so they are checked before the UI is refreshed.
			CheckForTokenScopes();
			OnAccountChanged();
		}

		private void CheckForTokenScopes()
		{
			if (!m_ProfileData.IsSignedIn)
				return;

			bool missingScope = false;
			bool prohibitedScope = false;
			// A token with no scope string is missing a scope whenever the product requests any.
			if (string.IsNullOrEmpty(m_ProfileData.Token.Scope))
			{
				missingScope = m_Product.Credentials.Scopes.Any();
			}
			else
			{
				// Scopes may be comma or space separated. For example, product scopes "read" and
				// "write" against token "read,admin": "write" is missing and "admin" is
				// prohibited, so both flags are set.
				var separator = new[] { ',', ' ' };
				var currentScopes = m_ProfileData.Token.Scope.Split(separator);
				missingScope = m_Product.Credentials.Scopes.Except(currentScopes).Any();
				prohibitedScope = currentScopes.Except(m_Product.Credentials.Scopes).Any();
			}

			if (missingScope || prohibitedScope)
			{
				m_Owner?.OnScopeMismatch(missingScope, prohibitedScope);
			}
		}

		#region Public API
		/// <summary>
		/// Exposes user profile data.
		/// </summary>
		public IP.Services.Model.UserProfile ProfileData => m_ProfileData;

		#endregion Public API

		/// <summary>
		/// Starts every identity window in the IdentityIdle state with the current sign-in, license
		/// and product values copied into its sub view models.
		/// </summary>
		private IP.UI.ViewModel.IdentityViewModel CreateIdentityViewModelInstance()
		{
			var vm = new IP.UI.ViewModel.IdentityViewModel(this, this, this)
			{
				SignedIn = m_ProfileData.IsSignedIn,
				Key = m_ProfileData.License.Key,
				OriginalKey = m_ProfileData.License.Key,
				KeyRegistered = m_ProfileData.License.KeyRegistered,
				KeyTypeIsSingleUser = m_ProfileData.License.KeyType == IP.Services.Model.License.KeyTypeEnum.SingleUser,
				AllowKeyPolling = m_Product.AllowKeyPolling,
				CurrentViewState = IP.UI.ViewModel.IdentityViewModel.ViewState.IdentityIdle
			};
			vm.ProductVm.Copy(m_Product);
			vm.ProfileVm.Copy(m_ProfileData);
			vm.PurchaseVm.Copy(m_ProfileData);
			vm.ProfileVm.ProductName = m_Product.Name;
			return vm;
		}

		private async Task RetrieveProductKeysAsync(Action keyDenialAction)
		{
			if (m_Product.AllowKeyPolling && !m_ProfileData.KeyPollingDisabled)
			{
				// The denial action is registered even when a fetch is already active, so a later
				// caller still gets a window on denial.
				m_KeyPollingMonitor.RegisterDenialAction(keyDenialAction);
				// Active lets only one fetch run at a time; this method doesn't clear it, and the
				// outcome paths in OnProductKeysRetrieved, KeyFound and KeyNotFound call Reset or
				// Denied on the monitor instead.
				if (!m_KeyPollingMonitor.Active)
				{
					m_KeyPollingMonitor.Active = true;
					Log.Verbose(NeverTranslate("Getting product keys from server") + Environment.NewLine);
					m_TrialWelcomeTracker?.AddState("RetrieveProductKeysAsync-1");

					try
					{
						var validKeys = await m_KeyConveyor?.RetrieveKeysAsync();
						OnProductKeysRetrieved(validKeys);
					}
					catch (AggregateException ex)
					{
						HandleAggregateException(ex);
					}
					catch (Exception ex)
					{
						HandleException(ex);
					}

					m_TrialWelcomeTracker?.EndState(NeverTranslate("RetrieveProductKeysAsync-1"));
				}
			}
		}

		private void OnProductKeysRetrieved(List<IP.Services.Model.License> keys)
		{
			var continueRetrieving = true;
			// Keys are filtered by product version; the four branches below depend on whether any
			// valid key came back and whether a license key is already in the profile.
			var validKeys = KeyFilterer.ValidKeysForVersion(keys, m_Product.Version);
			var validKeysRetrieved = validKeys.Any();
			var signedInUserKeyIsBeingEntered = !string.IsNullOrEmpty(m_ProfileData.License.Key);
			Log.Verbose($"OnProductKeysRetrieved - validKeysRetrieved: {validKeysRetrieved} - signedInUserKeyIsBeingEntered: {signedInUserKeyIsBeingEntered}");
			// Valid keys while a key is already in the profile: the entered key wins and polling
			// stops.
			if (validKeysRetrieved && signedInUserKeyIsBeingEntered)
			{
				if (keys.Find(k => k.Key == m_ProfileData.License.Key) == null)
				{
					Log.Info(NeverTranslate("**WARNING: Successful unlock with expired message cached.  Keeping user with: " + HelpersImpl.MaskedKey(m_ProfileData.License.Key) + ", and its expired msg."), "Identity-Services", "OnProductKeysRetrieved");
				}

				// Means if user was in trial reminder window, but logged
				// in with key CL or SU, we need to shutdown the key polling
				// while leaving the identity window open for trial status update.
				m_KeyPollingMonitor.Reset();
			}
			else if (!validKeysRetrieved && !signedInUserKeyIsBeingEntered)
			{
				// No valid key and none entered: the newest key for another version, if any, lets
				// KeyNotFound show a previous-version message.
				var invalidKey = KeyFilterer.InvalidKeyWithHighestVersion(keys, m_Product.Version);

				m_TrialWelcomeTracker?.AddState(NeverTranslate("ProductKeyNotFound"));
				InvokeOnMainThread(() => KeyNotFound(invalidKey));

				// RetrieveKeyPending is left set here because KeyNotFound reads it to decide
				// whether to show the not-found message.
				continueRetrieving = false;
			}
			else if (validKeysRetrieved)
			{
				m_TrialWelcomeTracker?.AddState(NeverTranslate("OnKeyFound"));
				// The valid-key list is handed to the UI thread, which may need to prompt the user
				// to pick one.
				InvokeOnMainThread(() => KeyFound(validKeys));
			}
			else
			{
				m_KeyPollingMonitor.Reset();
			}

			// only set this here so that we don't retrieve keys after we know we couldn't find a key
			if (continueRetrieving)
			{
				m_ProfileData.License.RetrieveKeyPending = false;
			}
		}

		private void KeyFound(IReadOnlyCollection<IP.Services.Model.License> validKeys)
		{
			// One key unlocks with ForceUnlock without asking; several make the user pick one,
			// with the KeyPolling context.
			var singleKey = validKeys.Count == 1;
			var keyToUnlock = singleKey ? validKeys.First().Key : PromptUserForWhichKeyToUnlock(validKeys);
			var unlockContext = singleKey ? IP.UI.Interfaces.UnlockContext.ForceUnlock : IP.UI.Interfaces.UnlockContext.KeyPolling;

			// An empty choice (the selection dialog was cancelled) disables further polling for
			// this profile and reports a denial to the monitor.
			m_ProfileData.KeyPollingDisabled = string.IsNullOrEmpty(keyToUnlock);
			if (m_ProfileData.KeyPollingDisabled)
			{
				m_KeyPollingMonitor.Denied();
			}
			else
			{
				Log.Info(NeverTranslate("Found key: ") + HelpersImpl.MaskedKey(keyToUnlock) + NeverTranslate("  ...unlocking with it."), "Identity-Services", "OnKeyFound");
				if (m_Unlocker != null)
				{
					if (m_Unlocker.UnlockThreadSafe(keyToUnlock, unlockContext))
					{
						OnAccountChanged();

						// Make sure we don't try to retrieve any more keys.
						m_KeyPollingMonitor.Reset();

						// Close the Identity window, if it is up.  User probably had it up because it was A TRIAL_REMINDER view state
						// so the Identity window wasn't previously aware that they got a SU or CL, until just now
						m_IdentityWindowAccess.Shutdown(IP.UI.Interfaces.Outcome.Cancel);
					}
					else
					{
						// A key has been retrieved, but it isn't a valid one (for this version of the product),
						// so let's start over on the cycling of polling.
						m_KeyPollingMonitor.Denied();
					}
				}
				else
				{
					m_KeyPollingMonitor.Reset();
				}
			}

			m_TrialWelcomeTracker?.EndState(NeverTranslate("OnKeyFound"));
			// Releases the task from StartKeyPollingThread, if one is waiting.
			m_EndKeyPollingEvent?.Set();
		}

		private void KeyNotFound(IP.Services.Model.License invalidKey)
		{
			// Pending means the user asked to retrieve a key (SignInToRetrieveKey), so they are
			// told no key was found; a background poll only reports a denial.
			if (m_ProfileData.License.RetrieveKeyPending)
			{
				// Don't allow polling anymore to avoid multiple message/Identity window situation:
				m_KeyPollingMonitor.Reset();

				var dialogOutcome = ShowKeyNotFoundMessage(invalidKey);

				// The Unlocking view opens when the user has no trial left or confirmed the
				// message; for example, with 10 trial days left and the dialog dismissed, nothing
				// more opens.
				if (HasNotRegisteredOrStartedTrial() || dialogOutcome)
				{
					// Switch to "Enter Key" if key not found
					if (m_IdentityWindowAccess.HasWindow)
					{
						((IP.UI.ViewModel.IdentityViewModel)m_IdentityWindowAccess.Window.ViewModel).CurrentViewState = IP.UI.ViewModel.IdentityViewModel.ViewState.Unlocking;
					}
					else
					{
						var vm = CreateIdentityViewModelInstance();
						vm.CurrentViewState = IP.UI.ViewModel.IdentityViewModel.ViewState.Unlocking;
						ShowIdentityWindow(vm);
					}

					m_TrialWelcomeTracker?.EndState(NeverTranslate("ProductKeyNotFound"));
					// This path returns without setting m_EndKeyPollingEvent.
					return;
				}
			}
			else
			{
				m_KeyPollingMonitor.Denied();
			}

			m_TrialWelcomeTracker?.EndState(NeverTranslate("ProductKeyNotFound"));
			m_EndKeyPollingEvent?.Set();
		}

		private string PromptUserForWhichKeyToUnlock(IReadOnlyCollection<IP.Services.Model.License> keys)
		{
			// Empty input gives an empty string, which KeyFound treats as the user declining.
			if (!keys.Any())
			{
				return String.Empty;
			}

			var vm = new IP.UI.ViewModel.ItemSelectionViewModel();
			vm.ProductVm.Copy(m_Product);
			vm.Title = string.Format(CultureInfo.CurrentCulture, CommonManagedRes.IdentityProductSDK.KeysFoundLabel, vm.ProductVm.ProductName);
			foreach (var item in keys)
			{
				vm.Items.Add(new IP.UI.ViewModel.Item
				{
					Name = item.Key,
					Logo = m_Product.Icon
				});
			}
			m_ItemSelectionWindowAccess.Window.ViewModel = vm;
			var selectedKey = m_ItemSelectionWindowAccess.Window.ShowModal() ? m_ItemSelectionWindowAccess.Window.SelectedItem : String.Empty;
			m_ItemSelectionWindowAccess.Shutdown(IP.UI.Interfaces.Outcome.Cancel);
			return selectedKey;
		}

		private async Task RetrieveSurveyDataAsync()
		{
			// No surveys wanted means no server call and the profile's Survey is left unchanged.
			if (m_Product.SurveysWanted.Count == 0)
			{
				return;
			}

			Log.Verbose(NeverTranslate("Getting survey information from server") + Environment.NewLine);
			m_TrialWelcomeTracker?.AddState(NeverTranslate("RetrieveSurveyDataAsync-1"));
			try
			{
				m_ProfileData.Survey = await m_ServerAccess.GetSurveyAsync(m_Product, m_ProfileData);
				InvokeOnMainThread(OnSurveysReceived);
			}
			catch (AggregateException e)
			{
				// On failure an empty Survey replaces the old one, so SendSurveyAsync rejects it
				// until a retrieval succeeds.
				m_ProfileData.Survey = new Survey();
				HandleAggregateException(e);
			}
			catch (Exception e)
			{
				m_ProfileData.Survey = new Survey();
				HandleException(e);
			}

			m_TrialWelcomeTracker?.EndState(NeverTranslate("RetrieveSurveyDataAsync-1"));
		}

		private void OnSurveysReceived()
		{
			m_Owner?.OnSurveysReceived();
		}

		private void StartKeyPollingThread()
		{
			// The wait runs on a pool task so the calling thread isn't blocked while keys are
			// fetched.
			Task.Run(() => {
				m_EndKeyPollingEvent = new AutoResetEvent(false);
				m_EndKeyPollingEvent.WaitOne();

				// After polling, OnSignedIn is raised only for a signed-in user who is registered
				// or still has trial days; otherwise the identity window flow handles it.
				if (m_ProfileData.IsSignedIn && !HasNotRegisteredOrStartedTrial())
				{
					m_Owner?.OnSignedIn();
				}

				// Clearing the static event makes NotificationThreadStarted false again, so later
				// successful sign-ins notify the owner directly.
				m_EndKeyPollingEvent = null;
			});
		}

		private static bool NotificationThreadStarted()
		{
			return m_EndKeyPollingEvent != null;
		}

		private void InvokeOnMainThread(Action action)
		{
			// On the UI thread the action runs inline and synchronously; every other path either
			// posts to a dispatcher or runs on the current thread.
			if (Thread.CurrentThread.ManagedThreadId == m_SynchronizingThread.ManagedThreadId)
			{
				action();
				return;
			}

			// Fallback order: the identity window's dispatcher, then the sign-in control's, then
			// the WPF application's; Dispatcher.BeginInvoke only queues the action, so callers
			// can't assume it has run on return.
			if (m_IdentityWindowAccess.HasWindow)
			{
				m_IdentityWindowAccess.Window.InvokeOnMainThread(action);
				return;
			}

			if (m_SignInControl != null)
			{
				m_SignInControl.Dispatcher.BeginInvoke(action);
				return;
			}

			var application = System.Windows.Application.Current;
			if (application != null && application.Dispatcher != null)
			{
				System.Windows.Application.Current.Dispatcher.BeginInvoke(action);
				return;
			}

			// With no dispatcher at all, the action runs on the calling background thread.
			action();
		}

		public bool ShowKeyNotFoundMessage(IP.Services.Model.License invalidKey)
		{
			var vm = new IP.UI.ViewModel.BrandedMessageViewModel
			{
				Title = IdentityProductSDK.CouldNotFindKeyTitle,
				Message = invalidKey == null ? IdentityProductSDK.CouldNotFindKeyMessage : null
			};
			vm.ProductVm.Copy(m_Product);
			if (invalidKey != null)
			{
				vm.Message = string.Format(CultureInfo.CurrentCulture, IdentityProductSDK.FoundPrevVersionKey, m_Product.Name, invalidKey.ProductVersion, m_Provider.GetUpgradeCenterLink(), m_Provider.GetPreviousVersionDownloadLink());
			}
			m_BrandedMessageWindowAccess.Window.ViewModel = vm;
			// Returns the modal result; KeyNotFound treats true as a request to open the Unlocking
			// view.
			return m_BrandedMessageWindowAccess.Window.ShowModal();
		}

		public void SetServerEnvironment(AccountController.ServerEnum server)
		{
			// Switching server environment signs out locally first, since the current token
			// belongs to the old environment; the browser session is left alone.
			if (server != Settings.Server)
			{
				SignOut(false);
			}
			Settings.Server = server;
		}

		public void SetSignInControl(SignInControl signInControl)
		{
			// Null or the control already attached is a no-op.
			if (signInControl == null || signInControl.Equals(m_SignInControl))
			{
				return;
			}

			// The previous control's profile view model is carried over so the new control keeps
			// its state; a new one is built only when there was none.
			var profileVm = (IP.UI.ViewModel.ProfileViewModel)m_SignInControl?.DataContext;
			m_SignInControl = signInControl;
			if (profileVm == null)
			{
				profileVm = new IP.UI.ViewModel.ProfileViewModel(this, this)
				{
					ProductName = m_Product.Name,
					SignInMandatory = false,
					Loading = false,
					ShowLostKey = m_ProfileData.CanFindLostKey
				};
			}
			m_SignInControl.DataContext = profileVm;
			OnAccountChanged();
		}

		private void LastTrialDayAccessedWithNoTrialInfoYet()
		{
			var vm = CreateIdentityViewModelInstance();
			vm.CurrentViewState = IP.UI.ViewModel.IdentityViewModel.ViewState.Unlocking;
			ShowIdentityWindow(vm);
		}

		private void RefreshIdentityWindow()
		{
			if (m_IdentityWindowAccess.HasWindow)
			{
				// The second argument flags an expired trial, true when TrialDaysLeft is zero or
				// less.
				InvokeOnMainThread(() => m_IdentityWindowAccess.Window.Update(m_ProfileData.IsSignedIn, m_ProfileData.TrialDaysLeft <= 0, m_ProfileData.User.DisplayName, m_ProfileData.User.EmailAddress, m_ProfileData.User.ProfilePictureUrl));
			}
		}

		private void OnAccountChanged()
		{
			// Always marshalled, because OnAccountChanged is called from background continuations
			// as well as the UI thread.
			InvokeOnMainThread(RefreshSignInControlIfOpen);
		}

		private void RefreshSignInControlIfOpen()
		{
			m_SignInControl?.Update(m_ProfileData.IsSignedIn, m_ProfileData.User.DisplayName, m_ProfileData.User.EmailAddress, m_ProfileData.User.ProfilePictureUrl);
			m_SignInControl?.SetRegisteredUser(m_ProfileData.IsRegistered);
		}

		#region BrandedMessageUI
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private static string HandleAggregateException(AggregateException aggregateException)
		{
			string message = string.Empty;
			if (aggregateException == null)
			{
				return message;
			}

			// Handle visits each inner exception; the returned message is the last one's, and
			// returning true marks all as handled so Handle doesn't rethrow.
			aggregateException.Handle(ex =>
			{
				message = HandleException(ex);
				return true;
			});

			return message;
		}

		private static string HandleException(Exception ex)
		{
			if (ex == null)
			{
				return string.Empty;
			}

			Log.Exception(ex, NeverTranslate("Error while attempting to retrieve data."), NeverTranslate("HandleException"));
			// Only one level of inner exception is added to the message; deeper ones appear only
			// in the log.
			var message = NeverTranslate("Error while attempting to retrieve data." + Environment.NewLine + ex.Message);
			if (ex.InnerException != null)
			{
				message += Environment.NewLine + ex.InnerException.Message;
			}

			return message;
		}
		#endregion BrandedMessageUI

		/// <summary>
		/// Gets the user content (help links and reminder dialog messages) per ContentType.
		/// </summary>
		public IP.UI.Interfaces.IContent GetContent(IP.UI.Interfaces.ContentType contentType)
		{
			var content = new IP.UI.ViewModel.ContentViewModel();
			if (m_Provider != null)
			{
				content.CopyFrom(m_Provider.GetContent(contentType));
			}

			// Set after copying so the provider's content can't override the key type taken from
			// the current license.
			content.SingleUserKey = m_ProfileData.License.KeyType == IP.Services.Model.License.KeyTypeEnum.SingleUser;
			return content;
		}

		public Uri GetHelpLink(IP.UI.Interfaces.AssistanceType linkType)
		{
			if (m_Provider != null)
			{
				return m_Provider.GetHelpLink(linkType);
			}

			return new Uri(NeverTranslate("https://store.obsadex.com")); // default
		}

		public Uri GetSignInLink()
		{
			if (m_Provider != null)
			{
				return m_Provider.GetSignInLink();
			}

			return ServerUri.Signin.Instance.GetServerUriFromSettings();
		}

		public Uri GetSignOutLink()
		{
			if (m_Provider != null)
			{
				return m_Provider.GetSignOutLink();
			}

			return ServerUri.Signout.Instance.GetServerUriFromSettings();
		}

		public Uri GetRedirectLink()
		{
			// Returns null with no provider; SignInAsync then falls back to a loopback redirect.
			return m_Provider?.GetRedirectLink();
		}

		public Uri GetSignOutRedirectLink()
		{
			return m_Provider?.GetSignOutRedirectLink();
		}

		public Uri GetUpgradeCenterLink()
		{
			if (m_Provider != null)
			{
				return m_Provider.GetUpgradeCenterLink();
			}

			return new Uri(NeverTranslate("***DEFAULT UPGRADE-PRODUCT TITLE*** Upgrade Center"));
		}

		public Uri GetPreviousVersionDownloadLink()
		{
			if (m_Provider != null)
			{
				return m_Provider.GetPreviousVersionDownloadLink();
			}

			return new Uri(NeverTranslate("***DEFAULT DOWNLOAD-URL***"));
		}

		public void SignInToAccountAsync()
		{
			SignInAsync();
		}

		public void SignInToRetrieveKey()
		{
			// Re-enables polling that an earlier declined selection had switched off.
			m_ProfileData.KeyPollingDisabled = false;
			SignInAsync();
			// Set after SignInAsync returns, which happens once the browser opens and before the
			// token comes back, so KeyNotFound can still see it.
			m_ProfileData.License.RetrieveKeyPending = true;
		}

		public bool SignOutOfAccount(bool signOutOfBrowser)
		{
			// Local sign-out happens first and the UI and owner are updated before any browser
			// sign-out, so the method returns true even if the browser is never opened.
			m_ProfileData.OnSignOut();

			RefreshIdentityWindow();
			OnAccountChanged();
			m_Owner?.OnSignedOut();

			if (signOutOfBrowser)
			{
				var uriBuilder = new UriBuilder(GetSignOutLink());
				var signOutUri = GetSignOutRedirectLink();
				// The sign-out request carries the client ID and, when the provider gives one, a
				// post-sign-out redirect.
				var query = HttpUtility.ParseQueryString(uriBuilder.Query);
				query[NeverTranslate("client_id")] = m_Product.Credentials.ClientIdentifier;
				if (signOutUri != null)
					query[NeverTranslate("redirect_uri")] = signOutUri.ToString();
				uriBuilder.Query = query.ToString();
				if (!string.IsNullOrEmpty(uriBuilder.Uri.AbsolutePath))
				{
					m_Browser.OpenNewWindow(uriBuilder.Uri);
				}
			}

			return true;
		}

		public async Task<bool> UnlockProductFromKeyAsync(string key)
		{
			Log.Info(HelpersImpl.MaskedKey(key), NeverTranslate("Identity-Services"));
			// The unlock runs on a pool thread, so the UI thread isn't blocked while the unlocker
			// works.
			if (!await Task.Run(() => m_Unlocker.UnlockThreadSafe(key, IP.UI.Interfaces.UnlockContext.UserEntered)))
			{
				// Verify if key is of current product major version, else show an expired message.
				if (!string.IsNullOrEmpty(m_ProfileData.License.ProductVersion) &&
				    m_ProfileData.License.ProductVersion != NeverTranslate("0.0"))
				{
					var vm = new IP.UI.ViewModel.BrandedMessageViewModel
					{
						Title = IdentityProductSDK.CouldNotFindKeyTitle
					};
					vm.ProductVm.Copy(m_Product);
					vm.Message = string.Format(CultureInfo.CurrentCulture, IdentityProductSDK.KeyEnteredForPrevVersion, m_Product.Name, m_ProfileData.License.ProductVersion, m_Provider.GetUpgradeCenterLink(), m_Provider.GetPreviousVersionDownloadLink());
					m_BrandedMessageWindowAccess.Window.ViewModel = vm;
					m_BrandedMessageWindowAccess.Window.ShowModal();
					// The license is cleared only after the modal message has closed.
					m_ProfileData.License.Clear();
				}

				return false;
			}

			// On success, the open identity window's trial display is updated before OnKeyEntered
			// closes it or moves it on.
			m_IdentityWindowAccess.Window?.UpdateTrial(m_ProfileData.TrialLength, m_ProfileData.TrialDaysLeft, m_ProfileData.TrialIsExtended, (m_ProfileData.TrialDaysLeft <= 0));
			return OnKeyEntered(key);
		}

		public void UnlockProductRequest(IP.UI.ViewModel.IdentityViewModel pvm)
		{
			var vm = pvm ?? CreateIdentityViewModelInstance();
			vm.CurrentViewState = IP.UI.ViewModel.IdentityViewModel.ViewState.Unlocking;
		}

		public bool UnlockThreadSafe(string key, IP.UI.Interfaces.UnlockContext unlockContext)
		{
			// Returns false for every key; the controller's own unlocking goes through m_Unlocker.
			return false;
		}

		public bool TrialReset()
		{
			Log.Info("AccountControllerImpl.TrialReset()");
			// m_TrialManager is non-null here because both public constructors reject a null one.
			if (m_TrialManager.TrialReset())
			{
				m_IdentityWindowAccess.Window?.UpdateTrial(m_ProfileData.TrialLength, m_ProfileData.TrialDaysLeft, m_ProfileData.TrialIsExtended, (m_ProfileData.TrialDaysLeft <= 0));
				return true;
			}
			return false;
		}

		public bool ExtendTrial()
		{
			if (m_TrialManager == null || !m_TrialManager.ExtendTrial())
				return false;
			RefreshIdentityWindow();

			// A successful extension refreshes the identity window, then closes it.
			m_IdentityWindowAccess.Shutdown(IP.UI.Interfaces.Outcome.Cancel);
			return true;
		}

		public void OnTrialWelcomeComplete()
		{
		}

		public void Purchase()
		{
			// Unless the product name contains the literal below, a signed-in user or one whose
			// trial has ended gets the account and identity windows closed before the purchase
			// action runs.
			if (!m_Product.Name.Contains("SnagIt"))
			{
				if (m_ProfileData.IsSignedIn || m_ProfileData.TrialDaysLeft <= 0)
				{
					HideWindow(AccountController.WindowEnum.Account);
					m_IdentityWindowAccess.Shutdown(IP.UI.Interfaces.Outcome.Abort);
				}
			}
			// Purchasing re-enables key polling so a key bought now can be picked up.
			m_ProfileData.KeyPollingDisabled = false;
			m_Action?.Purchase();
		}

		public void ShowMyAccount()
		{
			m_Action?.ShowMyAccount();
		}

		public void Subscribe()
		{
			m_Action?.Subscribe();
		}

		public void ContactUs()
		{
			m_Action?.ContactUs();
		}

		public void LostKey()
		{
			m_Action?.LostKey();
		}

		public void GiveFeedback()
		{
			m_Action?.GiveFeedback();
		}

		public async Task CompleteAuthenticationAsync(string authorizationCode)
		{
			// UI updates are marshalled first; the token exchange then continues on whatever
			// thread awaits it.
			InvokeOnMainThread(() =>
			{
				m_SignInControl?.BeginUpdate();
				m_Owner?.OnSignInAuthenticated();
			});

			// The verifier is read from the generator, not stored by SignInAsync, so it must still
			// be the one whose challenge was sent.
			var codeVerifier = m_PkceGenerator.CurrentCodeVerifier;
			await RetrieveAccessTokenAsync(authorizationCode, m_SignInRedirectLink, codeVerifier);

			// Closes the tracker state SignInAsync opened, after the whole exchange, including key
			// retrieval, has finished.
			m_TrialWelcomeTracker?.EndState(NeverTranslate("CompleteAuthenticationAsync"));
		}

		private async Task GetKeyAsync()
		{
			try
			{
				// Errors from sending the key are only logged, never reported to the caller.
				await (m_KeyConveyor?.SendKeyAsync());
			}
			catch (AggregateException ex)
			{
				HandleAggregateException(ex);
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}

		public async Task SendKeyAsync()
		{
			// Only a signed-in, registered user sends a key; otherwise this completes without a
			// server call.
			if (IsSignedIn() && m_ProfileData.IsRegistered)
			{
				await GetKeyAsync();
			}
		}
	}
}
