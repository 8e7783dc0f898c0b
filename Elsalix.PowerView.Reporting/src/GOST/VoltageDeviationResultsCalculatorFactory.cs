/*
 * Chooses the voltage deviation calculator for a GOST report type. B1 and B31 get the plain
 * calculator, and B2 and B32 get the tariff variant.
 */
using System;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting.GOST
{
    internal class VoltageDeviationResultsCalculatorFactory
    {
        public IVoltageDeviationResultsCalculator GetCalculator(GostReportSettings.ReportTypeEnum reportSettings)
        {
            switch (reportSettings)
            {
                case GostReportSettings.ReportTypeEnum.B1:
                case GostReportSettings.ReportTypeEnum.B31:
                    return new VoltageDeviationResultsCalculator();
                case GostReportSettings.ReportTypeEnum.B2:
                case GostReportSettings.ReportTypeEnum.B32:
                    return new VoltageDeviationTariffResultsCalculator();
                default:
                    // Any other report type, including enum values added later, fails here at
                    // runtime instead of falling back to a default calculator.
                    throw new NotImplementedException($"Voltage deviation calculator not implemented for this report type");
            }
        }
    }
}
