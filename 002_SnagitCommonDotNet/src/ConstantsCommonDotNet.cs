namespace SnagitCommonDotNet
{
    /// <summary>
    /// File names the common code keeps in the user settings folder.
    /// </summary>
    public static class ConstantsCommonDotNet
    {
        public const string ShareHistoryFileName = "ShareHistory.xml";
    }
}
