/*
 * Splits the video-from-images link into two interfaces. The controller side is queried for the
 * current state and position, and the interop side is told when either changes. Both use the same
 * two enums.
 */
namespace SnagitCommonDotNet.VideoFromImages
{
    public interface IVideoFromImagesController
    {
        VideoFromImagesStates GetCurrentState();
        VideoFromImagesPosition GetCurrentPosition();
    }

    /// <summary>
    /// The callbacks carry the same enum types that the controller getters return, so both sides
    /// report state and position identically.
    /// </summary>
    public interface IVideoFromImagesInterop
    {
        void OnCurrentStateChanged(VideoFromImagesStates state);
        void OnCurrentImageChanged(VideoFromImagesPosition pos);
    }

    /// <summary>
    /// Values run On 0, Off 1, Busy 2 in declaration order.
    /// </summary>
    public enum VideoFromImagesStates
    {
        On,
        Off,
        Busy
    }

    /// <summary>
    /// Middle is declared last, so its value 2 is above Last's value 1. Numeric comparison of these
    /// values does not follow position order.
    /// </summary>
    public enum VideoFromImagesPosition
    {
        First,
        Last,
        Middle
    }

}
