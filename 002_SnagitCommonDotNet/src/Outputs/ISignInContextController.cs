namespace SnagitCommonDotNet.Outputs
{
  /// <summary>
  /// This interface is used by the plugins to communicate with common's SignInContextController.
  /// </summary>
  public interface ISignInContextController
  {
    /// <summary>
    /// Credentials for plugins; tokens may be absent when no user is signed in.
    /// </summary>
    string GetClientId();

    string GetAccessToken();

    string GetSignInToken();

    string GetRefreshToken();

    bool IsUserSignedIn();

    bool SignOut();

    /// <summary>
    /// Returns before sign-in completes; check IsUserSignedIn afterwards.
    /// </summary>
    void SignInAsync();

    string GetClientSecret();
  }
}
