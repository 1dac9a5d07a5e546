using CECommon.Interfaces;

namespace VeltaRio
{
    /// <summary>
    /// A helper class to work with rectangles
    /// </summary>
    public class Rect
    {
        /// <summary>
        /// X and Y are the top left corner, with Y growing downward as in the line coordinates.
        /// </summary>
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public Rect(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Tests whether r is contained in this rect
        /// </summary>
        /// <param name="r">The rectangle test</param>
        /// <returns>True if this rectangle contains r</returns>
        public bool Contains(Rect r)
        {
            // Containment is inclusive on all edges, so a rectangle equal to this one is
            // contained.
            return X <= r.X && Y <= r.Y && X + Width >= r.X + r.Width && Y + Height >= r.Y + r.Height;
        }
    }
}
