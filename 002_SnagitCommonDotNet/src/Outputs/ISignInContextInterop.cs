namespace SnagitCommonDotNet.Outputs
{
  /// <summary>
  /// This interface is used by common to communicate with the plugins when the signed in state changes.
  /// In order to use it, the plugin must create an object that implements the interface,
  /// and a ObsaDexService object that has ServicesConstants.SignInContextId as it's ID.
  /// The DLL that contains these should be set as the Assembly for the ObsaDexService object.
  /// </summary>
  public interface ISignInContextInterop
  {
    /// <summary>
    /// Plugins are reached through a service registered under ServicesConstants.SignInContextId.
    /// </summary>
    void OnSignedIn();
  }
}
