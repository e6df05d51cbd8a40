/*
 * Groups usage events; None is 0, and Library follows Themes with value 9.
 */
namespace SnagitCommonDotNet.Trackerbird
{
    public enum TrackerGroup
    {
        None,
        Editor,
        Video,
        Capture,
        Onboarding,
        VideoFromImages,
        InitCapture,
        Templates,
        Themes,
        
        Library
    }
}
