namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Implemented by classes that use numeric object that supports
    /// standard math operations like +, -, *, /
    /// </summary>
    /// <typeparam name="T">A numeric or overloaded class type</typeparam>
    public interface IOperators<T> {
        T Add(T a, T b);
        T Subtract(T a, T b);
        T Multiply(T a, T b);
        T Divide(T a, T b);
        /// <summary>
        /// Split takes an integer count instead of a second T, unlike the other operations.
        /// </summary>
        T Split(T a, int count);
    }
}
