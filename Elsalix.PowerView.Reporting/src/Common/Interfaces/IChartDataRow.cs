/*
 * Declares a chart data row pairing a time of type T with an optional float value.
 */
namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    public interface IChartDataRow<T>
    {
        T Time { get; set; }
        float? Value { get; set; }
    }
}
