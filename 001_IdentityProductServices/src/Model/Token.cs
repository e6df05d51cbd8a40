/*
 * Holds an OAuth-style token and works out expiry from its creation time and lifetime. Revoke
 * empties it, and Copy overwrites it from another token.
 */
using System;


namespace Identity.Product.Services.Model 
{
	public sealed class Token 
	{ 
		public string AccessToken { get; set; }

		public string RefreshToken { get; set; }

		public DateTime CreationTime { get; set; }

		public int ExpiresIn { get; set; }

		public string Scope { get; set; }

		public string TokenType { get; set; }

		public string ObsaDexId { get; set; }

		public bool IsActivated { get; set; }

		/// <summary>
		/// Expiry is brought forward 60 seconds. With ExpiresIn 3600, the token counts as expired
		/// 3540 seconds after CreationTime, checked against local DateTime.Now. After Revoke,
		/// ExpiresIn 0 makes it expired from 60 seconds before CreationTime.
		/// </summary>
		public bool IsExpired 
		{
			get
			{ return DateTime.Now >= CreationTime.AddSeconds( ExpiresIn - 60 ); }
		}

		public void Revoke()
		{ 
			AccessToken = String.Empty; 
			RefreshToken = String.Empty; 
			ExpiresIn = 0; 
			ObsaDexId = String.Empty;
			IsActivated = false; 
		}

		public void Copy( Token tokenCopy )
		{ if( tokenCopy == null ) { Revoke(); } else
		{  AccessToken = tokenCopy.AccessToken; CreationTime = tokenCopy.CreationTime;
		ExpiresIn = tokenCopy.ExpiresIn; Scope = tokenCopy.Scope; TokenType = tokenCopy.TokenType;
		IsActivated = tokenCopy.IsActivated; 
		// Manage a workflow where RefreshToken and ObsaDexId have no value
		if( !String.IsNullOrEmpty( tokenCopy.RefreshToken ) ) { RefreshToken = tokenCopy.RefreshToken; }
		if( !String.IsNullOrEmpty( tokenCopy.ObsaDexId ) ) { ObsaDexId = tokenCopy.ObsaDexId; } } } 
	} 
} 
