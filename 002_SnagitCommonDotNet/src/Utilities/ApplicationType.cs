/*
 * Three application kinds; Common comes first, so it is the default value.
 */
namespace SnagitCommonDotNet.Utilities
{
    public enum ApplicationType
    {
        Common,
        Capture,
        Editor
    }
}
