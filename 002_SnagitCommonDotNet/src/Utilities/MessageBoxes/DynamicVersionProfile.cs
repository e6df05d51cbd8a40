namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>
    /// The running version as messages show it.
    /// </summary>
    public sealed class DynamicVersionProfile
    {
        public static DynamicVersionProfile Instance { get; } = new DynamicVersionProfile();

        public string ShortSnagitVersion => SnagitVersionConstants.CurrVersionNumber;
    }
}
