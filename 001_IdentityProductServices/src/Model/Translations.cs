namespace Identity.Product.Services.Model
{
	/// <summary>
	/// Claim names read from the access token's payload, and the sign-in server's base address.
	/// </summary>
	internal static class Translations
	{
		public const string TrifectaToken_issued_at = "iat";
		public const string TrifectaToken_expires = "exp";
		public const string TrifectaToken_scope = "scope";
		public const string TrifectaToken_idpklweb = "idpklweb";
		public const string TrifectaToken_activated_claim = "activated_claim";

		/// <summary>
		/// Follows the server environment chosen in Settings.
		/// </summary>
		public static string signinOpen_AssetBaseUrl => Impl.ServerUri.Signin.Instance.GetServerUriFromSettings().AbsoluteUri;
	}
}
