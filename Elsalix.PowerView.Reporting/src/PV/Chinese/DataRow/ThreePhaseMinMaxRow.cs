namespace Elsalix.PowerView.Reporting.PV.Chinese.DataRow
{
    /// <summary>
    /// One row of the GB report's min/max tables: per phase the maximum, minimum, RMS mean and the
    /// 95 % probability value of a quantity, with the GB limit. Values not filled stay NaN (blank).
    /// </summary>
    public class ThreePhaseMinMaxRow
    {
        public string Parameter { get; set; }

        public int HarmonicNumber { get; set; }

        public float MaximumA { get; set; } = float.NaN;
        public float MinimumA { get; set; } = float.NaN;
        public float MeanA { get; set; } = float.NaN;
        public float ProbabilityA { get; set; } = float.NaN;

        public float MaximumB { get; set; } = float.NaN;
        public float MinimumB { get; set; } = float.NaN;
        public float MeanB { get; set; } = float.NaN;
        public float ProbabilityB { get; set; } = float.NaN;

        public float MaximumC { get; set; } = float.NaN;
        public float MinimumC { get; set; } = float.NaN;
        public float MeanC { get; set; } = float.NaN;
        public float ProbabilityC { get; set; } = float.NaN;

        /// <summary>The GB limit; null where the row shows none.</summary>
        public float? GBValue { get; set; }
    }
}
