using System;
using System.Net;

namespace ObsaDex.CloudServices.Api.SystemExtensions
{
	/// <summary>
	/// Extensions to Uri.
	/// </summary>
	public static class UriExtensions
	{
		/// <summary>
		/// Gets the base URI for the URI.
		/// </summary>
		/// <param name="uri">The URI.</param>
		/// <returns>The base URI.</returns>
		public static string GetBaseUri(this Uri uri)
		{
			// Only scheme, host and port are used, so path, query and fragment are dropped. The
			// port is always passed, even when it is the scheme's default.
			return string.Format("<base-uri-format>", uri.Scheme, uri.Host, uri.Port);
		}

		/// <summary>
		/// Add a new query string parameter to an existing Url.
		/// </summary>
		/// <param name="url">The existing Url to which the query string parameter will be added.</param>
		/// <param name="paramName">The parameter name.</param>
		/// <param name="paramValue">The value of the parameter.</param>
		/// <returns>A new Url including the parameter.</returns>
		public static Uri AddQueryString(this Uri url, string paramName, string paramValue)
		{
			// UriBuilder works on a copy, so the Uri passed in is left unchanged and a new Uri is
			// returned.
			var uriBuilder = new UriBuilder(url);

			// Name and value are both URL-encoded. A null from UrlEncode joins as an empty string.
			var newQuery =
				WebUtility.UrlEncode(paramName) +
				"<name-value-separator>" +
				WebUtility.UrlEncode(paramValue);
			
			return uriBuilder.AddQueryString(newQuery);
		}

		private static Uri AddQueryString(this UriBuilder uriBuilder, string query)
		{
			// With no existing query, the pair is used alone so no leading parameter separator
			// appears.
			if (string.IsNullOrWhiteSpace(uriBuilder.Query))
			{
				uriBuilder.Query = query ?? "";
			}
			else
			{
				// Pairs already in the query are kept. The new one is appended after them.
				uriBuilder.Query = uriBuilder.Query.TrimStart('?') + "<parameter-separator>" + query;
			}
			return uriBuilder.Uri;
		}
	}
}
