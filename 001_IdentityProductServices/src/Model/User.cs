/*
 * Holds a user's names, email and picture link. Incomplete checks only ProfileName and
 * DisplayName, and Clear sets all six fields to empty, so Incomplete returns true right after
 * Clear.
 */
using System;


namespace Identity.Product.Services.Model 
{ 
	public sealed class User 
	{ 
		public string ProfileName { get; set; }
		public string DisplayName { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string EmailAddress { get; set; }
		public string ProfilePictureUrl { get; set; }

		public bool Incomplete()
		{ return String.IsNullOrEmpty( ProfileName ) || String.IsNullOrEmpty( DisplayName ); }

		public void Clear()
		{ DisplayName = String.Empty; EmailAddress = String.Empty; FirstName = String.Empty; LastName = String.Empty; ProfileName = String.Empty; ProfilePictureUrl = String.Empty; }
	} 
} 
