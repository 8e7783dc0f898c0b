/*
 * Pairs a criteria and intervals provider with a results calculation.
 */
namespace Elsalix.PowerView.PQ
{
    public interface IVoltageQualityCalculator
    {
        IPQCriteriaProvider CriteriaProvider { get; }
        IIntervalsProvider IntervalsProvider { get; }

        IPQAnalysisResults CalculateResults();
    }
}
