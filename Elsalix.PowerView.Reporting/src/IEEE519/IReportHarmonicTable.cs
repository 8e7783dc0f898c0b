/*
 * Declares one harmonic table entry: harmonic number, phase number, measured value and pass flag.
 */
#region

using Elsalix.PowerView.PQ;

#endregion

namespace Elsalix.PowerView.Reporting.IEEE519
{
    internal interface IReportHarmonicTable
    {
        int HarmNo { get; }
        bool Pass { get; }
        int PhaseNo { get; }
        double Value { get; }
    }
}
