namespace Elsalix.PowerView.Reporting.PV.Chinese.DataRow
{
    /// <summary>
    /// One row of the GB report's sample tables: per phase the number of voltage and current samples
    /// of a harmonic order and the share of them below the limit, in percent.
    /// </summary>
    public class ThreePhaseSamplePassRow
    {
        public string ParameterVoltage { get; set; }
        public string ParameterCurrent { get; set; }
        public string VoltageUnit { get; set; }
        public string CurrentUnit { get; set; }
        public int HarmonicNumber { get; set; }

        public int SampleNumPhaseAVoltage { get; set; }
        public int SampleNumPhaseBVoltage { get; set; }
        public int SampleNumPhaseCVoltage { get; set; }
        public float PassRatePhaseAVoltage { get; set; } = float.NaN;
        public float PassRatePhaseBVoltage { get; set; } = float.NaN;
        public float PassRatePhaseCVoltage { get; set; } = float.NaN;

        public int SampleNumPhaseACurrent { get; set; }
        public int SampleNumPhaseBCurrent { get; set; }
        public int SampleNumPhaseCCurrent { get; set; }
        public float PassRatePhaseACurrent { get; set; } = float.NaN;
        public float PassRatePhaseBCurrent { get; set; } = float.NaN;
        public float PassRatePhaseCCurrent { get; set; } = float.NaN;
    }
}
