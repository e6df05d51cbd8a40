/*
 * Combines a user, a token and license state into one profile. The license members forward to a
 * wrapped LicenseProfile rather than the inherited storage, and sign-in state is derived from the
 * token. XmlSerializer writes HasAccount, License, User, Token and KeyPollingDisabled; the other
 * members are XmlIgnore or read-only.
 */
using System;
using System.Xml.Serialization;


namespace Identity.Product.Services.Model 
{ 
	public sealed class UserProfile : LicenseProfile 
	{ 
		/// <summary>
		/// Every overridden license member reads and writes this object. The constructor that takes
		/// a LicenseProfile replaces it, so state is shared with the caller's object both ways;
		/// passing null makes those members throw.
		/// </summary>
		private readonly LicenseProfile _userLicense 
			= new LicenseProfile();

		[XmlIgnore]
        public Version Version { get { return new Version( 1, 0 ); } }

        public bool HasAccount { get; set; }
		
		[XmlIgnore]
		public override bool IsRegistered { get { return _userLicense.IsRegistered; } set { _userLicense.IsRegistered = value; } }
        
        [XmlIgnore]
        public override bool CanFindLostKey { get { return _userLicense.CanFindLostKey; } set { _userLicense.CanFindLostKey = value; } }

        public override License License { get { return _userLicense.License; } set { _userLicense.License = value; } }

        [XmlIgnore]
        public override int TrialLength { get { return _userLicense.TrialLength; } set { _userLicense.TrialLength = value; } }

        [XmlIgnore]
        public override int TrialDaysLeft { get { return _userLicense.TrialDaysLeft; } set { _userLicense.TrialDaysLeft = value; } }

        [XmlIgnore]
        public override bool TrialIsExtended { get { return _userLicense.TrialIsExtended; } set { _userLicense.TrialIsExtended = value; } }

        [XmlIgnore]
        public override int TrialExtensionDays { get { return _userLicense.TrialExtensionDays; } set { _userLicense.TrialExtensionDays = value; } }

        public User User { get; set; } 
			= new User();

		public Token Token { get; set; } 
			= new Token();
        
		public bool KeyPollingDisabled { get; set; }

		[XmlIgnore]
		public Survey Survey { get; set; }

		/// <summary>
		/// Signed in while the token holds an access token; Token.Revoke ends it.
		/// </summary>
		[XmlIgnore]
		public bool IsSignedIn { get { return !String.IsNullOrEmpty( Token.AccessToken ); } }

		/// <summary>
		/// True only when a refresh token exists and the access token is either missing or, by
		/// Token.IsExpired, within 60 seconds of expiry.
		/// </summary>
		[XmlIgnore]
		public bool RefreshableToken 
		{ get { return
				   !String.IsNullOrEmpty( Token.RefreshToken )
				   && ( String.IsNullOrEmpty( Token.AccessToken ) || Token.IsExpired ); } }

        public void OnSignOut() { Token.Revoke(); }

		public UserProfile() { }

		public UserProfile( LicenseProfile licenseProfile )
		{ _userLicense = licenseProfile; }

		/// <summary>
		/// A null copy clears the user and revokes the token. Otherwise User becomes the same
		/// instance as the copy's, while token values are copied into the existing Token; license
		/// state is left as it is.
		/// </summary>
		public void MemberwiseCopy( UserProfile copy )
		{ if( copy == null ) { User.Clear(); Token.Revoke(); }
		else{ User = copy.User; HasAccount = copy.HasAccount; Token.Copy( copy.Token ); KeyPollingDisabled = copy.KeyPollingDisabled; } } 
	} 
} 
