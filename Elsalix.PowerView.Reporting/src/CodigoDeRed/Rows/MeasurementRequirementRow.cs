using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Rows
{
    /// <summary>
    /// One requirement of a measurement page: the limits, the measured range, the share of
    /// intervals inside the limits and the verdict. A row passes until an interval outside the
    /// limits is found.
    /// </summary>
    public class MeasurementRequirementRow
    {
        private readonly IPassFailString _passFailString;
        private readonly IMeasurementRangeRenderer _renderer;

        public MeasurementRequirementRow(IPassFailString passFailString, IMeasurementRangeRenderer renderer)
        {
            _passFailString = passFailString;
            _renderer = renderer;
        }

        public string Requirement { get; set; }

        public string Measured { get; set; }

        /// <summary>
        /// The percentile of the intervals the requirement is checked at, with its unit.
        /// </summary>
        public string Interval { get; set; }

        /// <summary>
        /// Percent of the considered intervals inside the limits.
        /// </summary>
        public float Effective { get; set; } = float.NaN;

        public bool Passed { get; set; } = true;

        public string EffectiveText => float.IsNaN(Effective) ? "" : _renderer.DoubleToString(Effective) + " %";

        public string Result => _passFailString.GetColoredString(Passed);
    }
}
