using System.Linq;

namespace SnagitCommonDotNet.Redirect
{
  /// <summary>
  /// Opens URLs looked up from resource identifiers; each Launch method returns false on failure.
  /// </summary>
  public interface IRedirect
  {
    /// <summary>
    /// Launches a redirect to open an external URL from snagit 
    /// The url is fetched from the resource files
    /// </summary>
    /// <param name="redirect">The resource identifier.</param>
    /// <returns>true if successful, false otherwise</returns>
    bool LaunchRedirect(string redirect);

    /// <summary>
    /// Launches a redirect to open an external URL from snagit the but it will display the application theme header
    /// The url is fetched from the resource files
    /// Example for this redirect is getting into help content using the snagit application skin
    /// </summary>
    /// <param name="redirect">The resource identifier.</param>
    /// <returns>true if successful, false otherwise</returns>
    bool LaunchHelpRedirect(string redirect);

    /// <summary>
    /// Launches a redirect to a specified resource.    
    /// </summary>
    /// <param name="targetName">The resource identifier.</param>
    /// <param name="parameterName">The requested parameter name.</param>
    /// <param name="parameterValue">The corresponding parameter value.</param>
    bool LaunchRedirectWithParameter(string targetName, string parameterName, string parameterValue);

    /// <summary>
    /// Returns url associated with a redirect target.
    /// </summary>
    /// <param name="redirect">The resource identifier.</param>
    /// <returns>the url associated with a redirect target</returns>
    string ResolveRedirectToUrl(string redirect);

    /// <summary>
    /// This method is used by the redirect implementation to get the product name
    /// </summary>
    string GetProductName();
  }
}
