// Stand-in for the maker's WPFCommonControls library: only the members this project calls.
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WPFCommonControls.CustomShapes
{
    /// <summary>
    /// The side a shape points to.
    /// </summary>
    public enum Position
    {
        Left,
        Top,
        Right,
        Bottom
    }

    /// <summary>
    /// A tooltip's background shape. This project sets none of its members, so it is drawn as
    /// a rectangle filling its area.
    /// </summary>
    public class PointingSquaredRectangle : Shape
    {
        public PointingSquaredRectangle()
        {
            Stretch = Stretch.Fill;
        }

        protected override Geometry DefiningGeometry => new RectangleGeometry(new Rect(0, 0, 1, 1));
    }
}
