namespace SnagitCommonDotNet
{
    /// <summary>
    /// Ids of the outputs the common code treats specially, the default external programs and the
    /// name of the mutex that guards the program output settings file.
    /// </summary>
    public static class Constants
    {
        public const string NONE_OUTPUT_ID = "com.snagit.output.none";
        /// <summary>
        /// The email and clipboard ids must match the plugin ids OutputManager looks up when it
        /// reads and writes their registry options.
        /// </summary>
        public const string EMAIL_OUTPUT_ID = "com.snagit.output.email";
        public const string CLIPBOARD_OUTPUT_ID = "com.snagit.output.clipboard";
        public const string PROGRAM_OUTPUT_ID = "com.snagit.output.program";
        public const string SCREENCAST_OUTPUT_ID = "com.snagit.output.screencast";
        public const string MarkupOutputGuid = "com.snagit.output.markup";

        public const string PaintExe = "<PaintExe>";
        public const string PhotoshopExe = "<PhotoshopExe>";
        public const string ImageReadyExe = "<ImageReadyExe>";
        public const string PaintShopProExe = "<PaintShopProExe>";
        public const string JascPaintShopProExe = "<JascPaintShopProExe>";
        public const string WinMediaPlayerExePath = "<WinMediaPlayerExePath>";
        public const string WinMediaPlayerParams = "<WinMediaPlayerParams>";

        public const string ProgramOutputSettingsMutexNameConstant = "SnagitCommonDotNet.ProgramOutputSettings";
    }
}
