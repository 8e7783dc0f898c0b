
namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// A point with coordinates of any type, e.g. chart values in axis units.
    /// </summary>
    public struct Point<T>
    {
        public Point(T x, T y)
        {
            X = x;
            Y = y;
            IsEmpty = false;
        }

        /// <summary>
        /// No point at all, as opposed to the point (0, 0).
        /// </summary>
        public static Point<T> Empty => new Point<T> { IsEmpty = true };

        public T X { get; private set; }

        public T Y { get; private set; }

        public bool IsEmpty { get; private set; }

        public override string ToString() => IsEmpty ? "Empty" : "(" + X + "; " + Y + ")";
    }
}
