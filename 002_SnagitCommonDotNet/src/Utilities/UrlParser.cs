/*
 * Splits a parsed absolute URI into its scheme, host, path and query values.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace SnagitCommonDotNet.Utilities
{
	internal static class UrlParser
	{
		public static string Scheme( Uri uri )
		{
			return uri.Scheme;
		}

		public static string Host( Uri uri )
		{
			return uri.Host;
		}

		public static string Path( Uri uri )
		{
			// Slashes are trimmed at both ends, so "/a/b/" becomes "a/b" and a root path becomes
			// empty.
			return uri.AbsolutePath.Trim( '/' );
		}

		public static Dictionary< string, string > QueryParameters( Uri uri )
		{
			if( string.IsNullOrWhiteSpace( uri.Query ) == false )
				return HttpUtility.ParseQueryString( uri.Query ).ToDictionary();
			else if( string.IsNullOrWhiteSpace( uri.Fragment ) == false )
				return HttpUtility.ParseQueryString( uri.Fragment.TrimStart( '#' ) ).ToDictionary();
			else
				return new Dictionary< string, string >();
		}
	}
}
