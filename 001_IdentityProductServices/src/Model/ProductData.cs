/*
 * Describes a product: name, version, language, icon, credentials, key-polling and uninstall
 * switches, folder and version lists, and an optional colour set. The list properties return their
 * private lists and have no setters, so callers add items to them instead of assigning new lists.
 */
using System.Collections.Generic;
using System.Windows.Media;


namespace Identity.Product.Services.Model 
{ 
	public sealed class ProductData 
	{ 
		private readonly IList<string> _profileCacheFolders 
			= new List<string>();
        
		private readonly IList<string> _profileCacheLegacyVersions 
			= new List<string>();
        
		private readonly IList<string> _surveysWanted 
			= new List<string>();
		
		public OAuth2Credentials Credentials { get; set; }
        
		public string LanguageCode { get; set; }

		public string Name { get; set; }

		public string Version { get; set; }

		/// <summary>
		/// A WPF ImageSource, which ties this model to System.Windows.Media.
		/// </summary>
		public ImageSource Icon { get; set; }

		public IList<string> ProfileCacheFolders { get { return _profileCacheFolders; } }

		public IList<string> ProfileCacheLegacyVersions { get { return _profileCacheLegacyVersions; } }

		public bool AllowKeyPolling { get; set; }

		public bool ShowUninstallInformation { get; set; }

		public IList<string> SurveysWanted { get { return _surveysWanted; } }

		/// <summary>
		/// Every colour starts null, so a caller can tell an assigned colour from an unassigned one
		/// by HasValue.
		/// </summary>
		public class Colors
        {
			public System.Windows.Media.Color? PrimaryButtonColor { get; set; } = null;
			public System.Windows.Media.Color? PrimaryButtonDropShadowColor { get; set; } = null;
			public System.Windows.Media.Color? PrimaryButtonHoverColor { get; set; } = null;
			public System.Windows.Media.Color? PrimaryButtonPressedColor { get; set; } = null;
			public System.Windows.Media.Color? PrimaryButtonForegroundColor { get; set; } = null;
			public System.Windows.Media.Color? TextBoxBorderColor { get; set; } = null;
			public System.Windows.Media.Color? TextBoxBorderHoverColor { get; set; } = null;
			public System.Windows.Media.Color? TextBoxBorderFocusColor { get; set; } = null;
			public System.Windows.Media.Color? DaysLeftIndicatorColor { get; set; } = null;
			public System.Windows.Media.Color? LinkColorOverride { get; set; } = null;
			public System.Windows.Media.Color? ContentAreaLinkColorOverride { get; set; } = null;
			public System.Windows.Media.Color? TextColor { get; set; } = null;
		}
		/// <summary>
		/// Starts as an empty Colors, so ProductColors reads non-null until someone assigns null.
		/// </summary>
		public Colors ProductColors { get; set; } = new Colors();
	} 
} 
