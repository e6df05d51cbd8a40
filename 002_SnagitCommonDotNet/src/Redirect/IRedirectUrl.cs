using System;

namespace SnagitCommonDotNet.Redirect
{
  /// <summary>
  ///  Interface for converting redirect targets to full Urls.
  /// </summary>
  public interface IRedirectUrl
  {
    /// <summary>
    /// Convert the input string to a fully qualified url
    /// </summary>
    /// <param name="target">A relative or absolute resource url.</param>
    /// <returns>A fully qualified uri containing the proper domain as necessary</returns>
    /// <exception cref="ObsaDex.CloudServices.Api.ServicesUnavailableException">Thrown if any network
    /// resources could not be contacted to resolve the url.
    /// </exception>
    Uri FromTarget(String target);

    /// <summary>
    /// Append a parameter to an existing uri. 
    /// </summary>
    Uri AppendParameter(Uri sourceUri, string parameter, string value);
  }
}
