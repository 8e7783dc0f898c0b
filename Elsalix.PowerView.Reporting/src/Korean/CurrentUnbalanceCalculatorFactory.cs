/*
 * Builds a current-unbalance calculator for a statistical method and returns the unbalance as a
 * percentage over a list of measurements. GetCalculator maps Iec61000_4_30 to a calculator that
 * reads the averaged unbalance channel directly, and JobRegulatory to one that derives unbalance
 * from the three phase RMS current averages. Each calculator wraps the list it is given in a new
 * QualityCalculator on every call, so no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.VoltageQuality;

namespace Elsalix.PowerView.Reporting.Korean
{
    public class CurrentUnbalanceCalculatorFactory
    {
        public ICurrentUnbalanceCalculator GetCalculator(StatisticalMethod statisticalMethod)
        {
            switch (statisticalMethod)
            {
                case StatisticalMethod.Iec61000_4_30:
                    return new CurrentUnbalance_Iec_61000_4_30();
                case StatisticalMethod.JobRegulatory:
                    return new CurrentUnbalance_Korean();
                default:
                    // Any other method value throws rather than falling back to one of the two
                    // calculators.
                    throw new NotSupportedException($"Not supported for {statisticalMethod}");
            }
        }

        private class CurrentUnbalance_Korean : ICurrentUnbalanceCalculator
        {
            public double Calculate(IList<IMeasurementInfo> measurements)
            {
                var qualityCalculator = new QualityCalculator(measurements);

                // Calculating average of L1/L2/L3
                var currRms10m_L1 = qualityCalculator.CalculateAvg((int)QualityParameters.Current_L1, QuantityType.Current, IntervalType.RmsAvg, PhaseType.Phase, UnitPrefix.None);
                var currRms10m_L2 = qualityCalculator.CalculateAvg((int)QualityParameters.Current_L2, QuantityType.Current, IntervalType.RmsAvg, PhaseType.Phase, UnitPrefix.None);
                var currRms10m_L3 = qualityCalculator.CalculateAvg((int)QualityParameters.Current_L3, QuantityType.Current, IntervalType.RmsAvg, PhaseType.Phase, UnitPrefix.None);

                // The unbalance is the spread between the largest and smallest phase average
                // relative to their mean, e.g. L1=10, L2=12, L3=14 gives mean 12 and spread 4, so
                // 4*100/12 ≈ 33.33.
                double currRmsAvg = (currRms10m_L1 + currRms10m_L2 + currRms10m_L3) / 3;
                double maxCurrent = (new[] { currRms10m_L1, currRms10m_L2, currRms10m_L3 }).Max();
                double minCurrent = (new[] { currRms10m_L1, currRms10m_L2, currRms10m_L3 }).Min();

                // If all three phase averages are zero this is 0/0 in double arithmetic and yields
                // NaN rather than throwing.
                return ((maxCurrent - minCurrent) * 100) / currRmsAvg;
            }
        }

        private class CurrentUnbalance_Iec_61000_4_30 : ICurrentUnbalanceCalculator
        {
            public double Calculate(IList<IMeasurementInfo> measurements)
            {
                var qualityCalculator = new QualityCalculator(measurements);

                // No phase combination happens here: the 3-second averaged unbalance quantity is
                // averaged as it stands.
                return qualityCalculator.CalculateAvg((int)QualityParameters.Current_Unbalance, QuantityType.Unbalance, IntervalType.Avg3s, PhaseType.Unbalance, UnitPrefix.None);
            }
        }
    }
}
