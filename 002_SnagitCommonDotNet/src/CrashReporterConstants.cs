/// <summary>
/// Holds one string constant that only code inside this assembly can read.
/// </summary>
internal static class CrashReporterConstants
{
    public const string BACKTRACE_TOKEN = "YOUR_BACKTRACE_TOKEN";
}
