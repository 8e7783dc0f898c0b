using Elsalix.PowerView.Reporting.CodigoDeRed.Resources;
using Elsalix.PowerView.Reporting.IEEE519;

namespace Elsalix.PowerView.Reporting.CodigoDeRed
{
    /// <summary>
    /// Current-distortion limits of the grid code for buses above 161 kV: the IEEE 519 table of that band,
    /// cited with the grid code's section and name, as CodigoDeRedVoltage120Vto69kV cites its own.
    /// </summary>
    internal class CodigoDeRedVoltageOver161kV : VoltageOver161kV
    {
        private readonly double _percentile;

        public CodigoDeRedVoltageOver161kV(double percentile, ReportTypeEnum reportType, ITddCriteriaModifier criteriaModifier)
            : base(percentile, reportType, criteriaModifier)
        {
            _percentile = percentile;
        }

        public override string Section => _percentile == 95 ? CodigoDeRedResources.CodigoTddSection : CodigoDeRedResources.TddSectionNA;

        public override string Standard => CodigoDeRedResources.CodigoDeRed;
    }
}
