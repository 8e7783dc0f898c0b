/*
 * Immutable row for a harmonic report table holding harmonic order, phase, computed value and pass
 * state; THD rows from VoltageHarmThdResults carry -1 as the order.
 */
namespace Elsalix.PowerView.Reporting.IEEE519
{
    public class HarmonicValueMeasurement : IReportHarmonicTable
    {
        public bool Pass { get; }

        public HarmonicValueMeasurement(int harmNo, int phaseNo, double value, bool pass) 
        {
            this.Pass = pass;
            this.HarmNo = harmNo;
            this.PhaseNo = phaseNo;
            this.Value = value;
        }

        #region IReportHarmonicTable implementation

        public int HarmNo { get; }

        public int PhaseNo { get; }

        public double Value { get; }

        #endregion
    }
}
