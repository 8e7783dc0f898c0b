using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    public class VoltageDistortionCriteria
    {
        private readonly ReportTypeEnum _reportType;
        public VoltageDistortionCriteria(ReportTypeEnum reportType)
        {
            _reportType = reportType;
        }
        public IEnumerable<VoltageDistortion> GetDistortions()
        {
            // The bands are half-open (Low, High]. The low bound of -1 lets 0 V fall into the
            // first band.
            yield return new VoltageDistortion(-1, 1000, 5, 8, _reportType);
            yield return new VoltageDistortion(1000, 69000, 3, 5, _reportType);
            yield return new VoltageDistortion(69000, 161000, 1.5, 2.5, _reportType);
            yield return new VoltageDistortion(161000, double.MaxValue, 1, 1.5, _reportType);
        }

        public VoltageDistortion GetApplicableDistortion(double nominalVoltage)
        {
            // A voltage of -1 or below, or NaN, matches no band, so First throws
            // InvalidOperationException. A voltage of exactly 69000 falls into the second band.
            return GetDistortions().First(x => nominalVoltage > x.Low && nominalVoltage <= x.High);
        }
    }
}
