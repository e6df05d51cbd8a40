namespace SnagitCommonDotNet.Utilities
{
	public abstract partial class DotNetAppUtils
	{
		/// <summary>
		/// Used when the requested UI language is unknown.
		/// </summary>
		private const string FallBackLanguage = "en-US";
	}
}
