/*
 * Declares a source of deactivation certificate requests and a request to shut down.
 */
namespace SnagitCommonDotNet.OfflineActivation
{
  public interface IRegistrationManager
  {
    string GetDeactivationCertificateRequest();

    void ShutdownSnagit();
  }
}
