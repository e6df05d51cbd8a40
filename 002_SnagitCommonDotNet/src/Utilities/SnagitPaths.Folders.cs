namespace SnagitCommonDotNet.Utilities
{
	internal partial class SnagitPaths
	{
		private const string ObsaDexFolder = "ObsaDex";
		private const string SnagitFolder = SnagitVersionConstants.ProductName;
		/// <summary>
		/// Must parse as an integer: OldSettingsDirectories counts down from it.
		/// </summary>
		private const string SnagitMajorVersion = SnagitVersionConstants.CurrMajor;
		private const string SnagitVersionFolder = SnagitFolder + " " + SnagitMajorVersion;
		private const string IdentityCacheDir = "IdentityCache";
		private const string OutputsFolder = "Outputs";
		private const string OtherDir = "Other";
		private const string TempDir = "Templates";
		private const string FontsDir = "Fonts";
	}
}
