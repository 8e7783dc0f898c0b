/*
 * Maps one value of type T to another value of the same type.
 */
namespace Elsalix.PowerView.PQ.Calculator
{
    public interface IScalarConverter<T>
    {
        T Convert(T input);
    }
}
