/*
 * Carries one row of a per-harmonic TDD check: the harmonic and phase numbers, the measured value,
 * the limit it was compared with, and whether it passed.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    public class TddSpecificHarmonic : IReportHarmonicTable
    {
        public readonly HarmonicLimit TddLimit;

        public TddSpecificHarmonic(HarmonicLimit tddLimit, int harmNo, int phaseNo, double value, bool passed)
        {
            TddLimit = tddLimit;
            HarmNo = harmNo;
            Pass = passed;
            PhaseNo = phaseNo;
            Value = value;
        }

        public int HarmNo { get; }
        public bool Pass { get; }
        public int PhaseNo { get; }
        public double Value { get; }
    }
}
