/*
 * A typed measurement that also exposes its samples as an array of T.
 */
namespace Elsalix.PowerView.Presentation
{
    public interface IMeasurement<T> : IMeasurement
    {
        T[] AsSafeArray { get; }
    }
}
