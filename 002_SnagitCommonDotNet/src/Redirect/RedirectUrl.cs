/*
 * Builds HTTPS links to the redirect.aspx page for a page-identifier string, and adds single query
 * parameters to existing links. The constructor reads the UI language and the server environment
 * once and keeps both for the object's lifetime. FromTarget then puts the identifier, the app
 * name, the language code and the internal build number into the query string. AppendParameter
 * re-parses a link's query so that it can add one more parameter.
 */
using System;
using System.Collections.Specialized;
using System.Threading;
using System.Web;
using SnagitCommonDotNet.Localization;
using SnagitCommonDotNet.ObsaDexServerEnvironment;

namespace SnagitCommonDotNet.Redirect
{
    /// <inheritdoc />
    public class RedirectUrl : IRedirectUrl
    {
        /// <summary>
        /// Host chosen once in the constructor. A later change of server environment is not seen by
        /// this instance.
        /// </summary>
        private readonly string m_serverDomain;
        private readonly string m_languageCode;

        /// <param name="languageProvider">Gets the supported languages so we can pass the language to the website</param>
        public RedirectUrl(ISupportedLanguageProvider languageProvider, IServerEnvironmentManager serverEnvironmentManager)
        {
            // The current UI culture's two-letter name, such as "de", goes to the provider's
            // mapping. Whatever it returns is later sent as the "version" query value.
            m_languageCode = languageProvider.GetTwoToThreeLetterCodeMapping(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);

            var serverMap = new System.Collections.Generic.Dictionary<ServerEnvironment, string>()
            {
                { ServerEnvironment.Dev, "www.dev.obsadex.com" },
                { ServerEnvironment.Stage, "www.stage.obsadex.com" },
                { ServerEnvironment.Live, "www.obsadex.com" },
            };

            ServerEnvironment serverEnvironment = serverEnvironmentManager.GetServerEnvironment();
            // An environment missing from the map, such as Unknown, falls back to the Live host
            // instead of throwing KeyNotFoundException.
            m_serverDomain = serverMap[serverMap.ContainsKey(serverEnvironment) ? serverEnvironment : ServerEnvironment.Live];     // if the environment doesn't have a map (i.e. Unknown), just use the live host
        }

        #region IRedirectUrl impl
        public Uri FromTarget(string target)
        {
            // Null, empty or whitespace targets yield null rather than a link, so callers must
            // handle a null Uri.
            if (string.IsNullOrWhiteSpace(target))
            {
                return null;
            }

            var uriBuilder = new UriBuilder { Scheme = "https" };
            // The fallback host applies only if the stored domain is blank.
            uriBuilder.Host = string.IsNullOrWhiteSpace(m_serverDomain) ? "www.obsadex.com" : m_serverDomain;
            uriBuilder.Path = "redirect.aspx";

            // A new UriBuilder has an empty query, so this starts an empty collection whose
            // ToString URL-encodes each value when it is written back.
            NameValueCollection nameValueCollection = HttpUtility.ParseQueryString(uriBuilder.Query);
            nameValueCollection["target"] = target;
            nameValueCollection["app"] = "snagit";
            // The language code goes into "version", or "20" when the mapping gave nothing.
            nameValueCollection["version"] = string.IsNullOrWhiteSpace(m_languageCode) ? "20" : m_languageCode;
            nameValueCollection["release"] = BuildConstants.VersionNumberInternal_Str;
            uriBuilder.Query = nameValueCollection.ToString();

            return uriBuilder.Uri;
        }

        public Uri AppendParameter(Uri sourceUri, string parameter, string value)
        {
            // A blank name or value returns the same Uri instance unchanged, so an empty value
            // cannot be used to clear a parameter.
            if (string.IsNullOrWhiteSpace(parameter) || string.IsNullOrWhiteSpace(value))
            {
                return sourceUri;
            }

            // A null sourceUri makes UriBuilder throw ArgumentNullException.
            var uriBuilder = new UriBuilder(sourceUri);
            NameValueCollection nameValueCollection = HttpUtility.ParseQueryString(uriBuilder.Query);
            // The indexer replaces an existing parameter of the same name instead of adding a
            // second one.
            nameValueCollection[parameter] = value;
            uriBuilder.Query = nameValueCollection.ToString();
            return uriBuilder.Uri;
        }
        #endregion
    }
}
