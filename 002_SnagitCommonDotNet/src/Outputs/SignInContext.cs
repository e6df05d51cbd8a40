using System;
using System.Diagnostics.CodeAnalysis;
using SnagitCommonDotNet.ObsaDexServerEnvironment;
using SnagitCommonDotNet.Utilities;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace SnagitCommonDotNet.Outputs
{
	/// <summary>
	/// This provides the services needed to create, view and maintain a user sign-in session with the
	/// authentication services.
	/// </summary>
	public class SignInContext : ISignInContext<OAuthAuthenticationInfo>, ISignInContextInterop
	{
		private readonly ISignInContextController m_Controller;
		private readonly IServerEnvironmentManager m_EnvironmentManager;

		/// <summary>
		/// This event is raised when the user signs in on the sign-in website and returns to Snagit.
		/// </summary>
		public event EventHandler<EventArgs> UserSignedIn;

		/// <summary>
		/// The environment controller is used to get the server environment (legacy protocol) that
		/// dictates the IDP server that full authentication will happen against (i.e., staging, QA, etc).
		/// </summary>
		public SignInContext(ISignInContextController controller, IServerEnvironmentManager environmentManager)
		{
			m_Controller = controller;
			m_EnvironmentManager = environmentManager;
		}

		/// <summary>
		/// Gets the authentication information from the application's sign in.
		/// NOTE: This method will _not_ run a sign in if the user has not already successfully signed in.
		/// </summary>
		/// <returns>The OAuth authentication information.</returns>
		public OAuthAuthenticationInfo GetAuthenticationInfo()
		{
			// Client id, secret and environment are read once here, but tokens are wrapped in
			// delegates so each read fetches the controller's current value after any refresh or
			// re-sign-in.
			return new OAuthAuthenticationInfo(
				m_Controller.GetClientId(),
				m_Controller.GetClientSecret(),
				GetServerEnvironment(),
				() => m_Controller.GetAccessToken(),
				() => m_Controller.GetSignInToken(),
				() => m_Controller.GetRefreshToken());
		}

		/// <summary>
		///     Launches browser and returns immediately.
		/// </summary>
		public void LaunchSignIn()
		{
			// Not awaited: the sign-in completes later, and callers learn of success through
			// UserSignedIn rather than a return value.
			m_Controller.SignInAsync();
		}

		/// <summary>
		///     Checks to see if the user is currently signed in from a valid session. If this is false, LaunchSignIn should
		///     be called to attempt to sign in.
		/// </summary>
		/// <returns>True if the user is signed in. False if not.</returns>
		public bool IsSignedIn()
		{
			return m_Controller.IsUserSignedIn();
		}

		/// <summary>
		///     Invoked when the SignIn service is invoked.
		/// </summary>
		public void OnSignedIn()
		{
			// Raised with EventArgs.Empty; subscribers should query IsSignedIn or
			// GetAuthenticationInfo for details.
			UserSignedIn.SafeRaise(this, EventArgs.Empty);
		}

		/// <summary>
		///     Forces deauthorization of the existing sign in and starts a new sign in.
		/// </summary>
		public void ForceReauthorization()
		{
			// Sign out must come first so the new sign-in starts from a cleared session instead of
			// reusing the existing tokens.
			m_Controller.SignOut();
			m_Controller.SignInAsync();
		}

		//========Helper methods

		private string GetServerEnvironment()
		{
			// Any environment other than Dev or Stage maps to "Live", so a new or unknown enum
			// value falls back to production.
			switch (m_EnvironmentManager.GetServerEnvironment())
			{
				case ServerEnvironment.Dev:
					return "Dev";
				case ServerEnvironment.Stage:
					return "Stage";
				default:
					return "Live";
			}
		}
	}
}
