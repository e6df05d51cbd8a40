/*
 * Gives callers holding raw strings access to the URI parser. Each method first parses the string
 * as an absolute URI and returns an empty string or an empty list when that fails; otherwise it
 * passes the parsed URI on.
 */
using System;
using System.Collections.Generic;

namespace SnagitCommonDotNet.Utilities
{
	internal sealed class UrlParserInterop : IUrlParserInterop
	{
		public string Scheme( string url )
		{
			if( Uri.TryCreate( url, UriKind.Absolute, out var uri ) == false )
				return string.Empty;

			return UrlParser.Scheme( uri );
		}

		public string Host( string url )
		{
			if( Uri.TryCreate( url, UriKind.Absolute, out var uri ) == false )
				return string.Empty;

			return UrlParser.Host( uri );
		}

		public string Path( string url )
		{
			if( Uri.TryCreate( url, UriKind.Absolute, out var uri ) == false )
				return string.Empty;

			return UrlParser.Path( uri );
		}

		public System.Collections.Generic.List< string > QueryParameters( string url )
		{
			if( Uri.TryCreate( url, UriKind.Absolute, out var uri ) )
			{
				var queryParameters = new List< string >();
				// Each pair is flattened to "key=value", so "?a=1&b=2" gives "a=1" and "b=2", with
				// the values in decoded form.
				foreach( var qp in UrlParser.QueryParameters( uri ) )
					queryParameters.Add( qp.Key + "=" + qp.Value );

				return queryParameters;
			}
			else
				return new List< string >();
		}
	}
}
