namespace SnagitCommonDotNet.Utilities
{
	public partial class MyColorSerialization
	{
		private const string MyColorsFileName = "MyColors.json";
	}
}
