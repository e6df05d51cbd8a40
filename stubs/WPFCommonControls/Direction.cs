// Stand-in for the maker's WPFCommonControls library: only the members this project calls.
namespace WPFCommonControls
{
    /// <summary>
    /// The centre, then the eight directions clockwise from the top, so a list without the
    /// centre holds each direction at its value minus one. TopCenter, NorthEast and SouthEast
    /// are other names for Top, TopRight and BottomRight.
    /// </summary>
    public enum Direction
    {
        Center,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        BottomLeft,
        Left,
        TopLeft,
        TopCenter = Top,
        NorthEast = TopRight,
        SouthEast = BottomRight
    }
}
