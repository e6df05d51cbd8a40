/*
 * Public entry point for account sign-in, tokens, windows, software keys, surveys and profile
 * caching. Every instance member forwards to one AccountControllerImpl built in the constructor,
 * so all state lives there and this wrapper keeps none of its own. The three constructors differ
 * only in which collaborators reach the implementation. The first takes an IProductAction, while
 * the others take a trial manager, an IUserAction and an unlocker. Only the last lets the caller
 * supply the PKCE generator instead of a new PkceGenerator.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Identity.Product.Services.Impl;
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using Identity.Product.UI.Controls;
using Identity.Product.UI.Interfaces;

namespace Identity.Product.Services
{
	public sealed class AccountController : IAccountController
	{
		/// <summary>
		/// Chooses which token string GetToken asks the implementation for.
		/// </summary>
		public enum TokenEnum
		{
			Unspecified,
			Access,
			SignIn
		}

		/// <summary>
		/// Names the window handled by ShowWindow and HideWindow; SoftwareKey is also the fallback
		/// window used by ShowKeyNotFound.
		/// </summary>
		public enum WindowEnum
		{
			None, //!< Do not use if showing windows (ShowWindow() and HideWindow()), only use when getting the value with GetLastWindow().
			Account,
			Registration,
			SoftwareKey,
			TrialReminder,
			TrialWelcome
		}

		/// <summary>
		/// Set at construction and changeable later through SetServerEnvironment, which forwards
		/// the new value to the implementation.
		/// </summary>
		public enum ServerEnum
		{
			Development,
			Stage,
			Live
		}

		/// <summary>
		/// Builds the implementation with an IProductAction and no trial manager or unlocker, plus
		/// a fresh PkceGenerator.
		/// </summary>
		public AccountController(ProductData product, UserProfile profile,
		                         IProductAction action, IAccountListener listener,
		                         IContentProvider provider,
		                         SignInControl signInControl, IWindowFactory wndFactory,
		                         Func<IntPtr> parentWindowProvider,
		                         IServerAccess serverAccess, ServerEnum server,
		                         IKeyConveyor keyConveyor,
		                         IBrowser browser)
		{
			m_Impl = new AccountControllerImpl(product, profile, action, listener, provider, signInControl, wndFactory, parentWindowProvider, serverAccess, server, keyConveyor, browser, new PkceGenerator());
		}

		public AccountController(ProductData product, UserProfile profile,
		                         ITrialManager trialManager, IUserAction action, IUnlocker unlocker, IAccountListener listener,
		                         IContentProvider provider,
		                         SignInControl signInControl, IWindowFactory wndFactory,
		                         Func<IntPtr> parentWindowProvider,
		                         IServerAccess serverAccess, ServerEnum server,
		                         IKeyConveyor keyConveyor,
		                         IBrowser browser)
		{
			m_Impl = new AccountControllerImpl(product, profile, trialManager, action, unlocker, listener, provider, signInControl, wndFactory, parentWindowProvider, serverAccess, server, keyConveyor, browser, new PkceGenerator());
		}

		/// <summary>
		/// Same as the previous overload, but the caller decides how PKCE values are produced by
		/// passing the generator in.
		/// </summary>
		public AccountController(ProductData product, UserProfile profile,
			                     ITrialManager trialManager, IUserAction action, IUnlocker unlocker, IAccountListener listener,
			                     IContentProvider provider,
			                     SignInControl signInControl, IWindowFactory wndFactory,
			                     Func<IntPtr> parentWindowProvider,
			                     IServerAccess serverAccess, ServerEnum server,
			                     IKeyConveyor keyConveyor,
			                     IBrowser browser,
			                     IPkceGenerator pkceGenerator)
		{
			m_Impl = new AccountControllerImpl(product, profile, trialManager, action, unlocker, listener, provider, signInControl, wndFactory, parentWindowProvider, serverAccess, server, keyConveyor, browser, pkceGenerator);
		}

		/// <summary>
		/// Returns void, so callers cannot await or observe the end of sign-in through this
		/// wrapper, unlike RefreshSignInAsync.
		/// </summary>
		public void SignInAsync()
		{
			m_Impl.SignInAsync();
		}

		public async Task RefreshSignInAsync()
		{
			await m_Impl.RefreshSignInAsync();
		}

		public bool SignOut(bool signOutOfBrowser)
		{
			return m_Impl.SignOut(signOutOfBrowser);
		}

		public bool SignInNeedsRefresh()
		{
			return m_Impl.SignInNeedsRefresh();
		}

		public bool IsSignedIn()
		{
			return m_Impl.IsSignedIn();
		}

		public bool HasAccount()
		{
			return m_Impl.HasAccount();
		}

		public bool IsOffline()
		{
			return m_Impl.IsOffline();
		}

		public string GetToken(TokenEnum token)
		{
			return m_Impl.GetToken(token);
		}

		public Token GetFullAccessToken()
		{
			return m_Impl.GetFullAccessToken();
		}

		/// <summary>
		/// Static and independent of m_Impl, so tokens can go through Crypto without a controller;
		/// pair it with DecryptToken.
		/// </summary>
		public static string EncryptToken(string tokenToEncrypt)
		{
			return Crypto.Encrypt(tokenToEncrypt);
		}

		public static string DecryptToken(string encryptedToken)
		{
			return Crypto.Decrypt(encryptedToken);
		}

		public void ShowWindow(WindowEnum wnd)
		{
			m_Impl.ShowWindow(wnd);
		}

		public void ShowTrialReminderWindowNoPolling()
		{
			m_Impl.ShowTrialReminderWindowNoPolling();
		}

		public void HideWindow(WindowEnum wnd)
		{
			m_Impl.HideWindow(wnd);
		}

		public string SelectFromItems(IList<string> items, string label)
		{
			return m_Impl.SelectFromItems(items, label);
		}

		public async Task SendKeyAsync()
		{
			await m_Impl.SendKeyAsync();
		}

		/// <summary>
		/// The implementation's polling argument is not exposed here; null is always passed.
		/// </summary>
		public async Task KeyPollingAsync()
		{
			await m_Impl.KeyPollingAsync(null);
		}

		public async Task GetSurveysWantedAsync()
		{
			await m_Impl.GetSurveysWantedAsync();
		}

		public async Task<bool> SendSurveyAsync(bool optUserIntoEmailMarketing = false)
		{
			// ConfigureAwait(false) lets the continuation run without returning to the caller's
			// captured context, unlike the other awaited forwards in this class.
			return await m_Impl.SendSurveyAsync(optUserIntoEmailMarketing).ConfigureAwait(false);
		}

		/// <summary>
		/// Pair this with RestoreUserProfileFromCache; both act on the profile held by the
		/// implementation, which ProfileData also returns.
		/// </summary>
		public void CacheUserProfile()
		{
			m_Impl.CacheUserProfile();
		}

		public void RestoreUserProfileFromCache()
		{
			m_Impl.RestoreUserProfileFromCache();
		}

		public UserProfile ProfileData
		{
			get { return m_Impl.ProfileData; }
		}

		/// <summary>
		/// Asks the implementation with a null argument, and only a true result opens the
		/// SoftwareKey window as a fallback.
		/// </summary>
		public void ShowKeyNotFound()
		{
			if (m_Impl.ShowKeyNotFoundMessage(null))
			{
				// dev didn't show the message, so we do (caller is free to override this with their own message)
				m_Impl.ShowWindow(WindowEnum.SoftwareKey);
			}
		}

		public void SetServerEnvironment(ServerEnum server)
		{
			m_Impl.SetServerEnvironment(server);
		}

		public void SetSignInControl(SignInControl signInControl)
		{
			m_Impl.SetSignInControl(signInControl);
		}

		/// <summary>
		/// Hands the given authorization code to the implementation so it can finish
		/// authentication.
		/// </summary>
		public async Task CompleteAuthenticationAsync(string authCode)
		{
			await m_Impl.CompleteAuthenticationAsync(authCode);
		}

		/// <summary>
		/// Assigned once by whichever constructor runs and never replaced; every instance member
		/// relies on it.
		/// </summary>
		private readonly AccountControllerImpl m_Impl;
	}
}
