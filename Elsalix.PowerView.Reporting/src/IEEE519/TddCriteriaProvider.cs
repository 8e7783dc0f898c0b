/*
 * Picks the TDD criteria set for a standard and a bus voltage. The standard chooses the criteria
 * family and the harmonic-limit modifier, and the bus voltage chooses one of three voltage bands
 * within that family.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    internal class TddCriteriaProvider : ITddCriteriaProvider
    {
        /// <summary>
        /// The 2014, IEEE519 and KOREAN_V2 standards share Ieee519CriteriaModifier; both 1992
        /// variants and CdR2023 use OldVersionTddCriteriaModifier; any other value throws
        /// NotImplementedException.
        /// </summary>
        public IGetTddCriteria GetTddCriteria(PQStandard standard, double percentile, ReportTypeEnum reportType,
            double busVoltage)
        {
            switch (standard)
            {
                case PQStandard.Standard519_2014:
                case PQStandard.IEEE519:
                case PQStandard.KOREAN_V2:
                    return TddCriteria.GetTddCriteria(percentile, reportType, busVoltage, new Ieee519CriteriaModifier());

                case PQStandard.Standard519_1992:
                case PQStandard.Standard519_1992_r_2019:
                    return TddCriteria.GetTddCriteria(percentile, reportType, busVoltage,
                        new OldVersionTddCriteriaModifier());

                case PQStandard.StandardCdR2023:
                    return CodigoDeRedTddCriteria.GetTddCriteria(percentile, reportType, busVoltage, new OldVersionTddCriteriaModifier());

                default:
                    throw new NotImplementedException();
            }
        }

        private static class CodigoDeRedTddCriteria
        {
            /// <summary>
            /// Same voltage split as TddCriteria below, but returning the CodigoDeRed classes.
            /// </summary>
            public static IGetTddCriteria GetTddCriteria(double percentile, ReportTypeEnum reportType, double busVoltage, ITddCriteriaModifier criteriaModifier)
            {
                if (busVoltage > 69000 && busVoltage <= 161000)
                {
                    return new Reporting.CodigoDeRed.CodigoDeRedVoltage69kVto161kV(percentile, reportType, criteriaModifier);
                }

                if (busVoltage > 161000)
                {
                    return new Reporting.CodigoDeRed.CodigoDeRedVoltageOver161kV(percentile, reportType, criteriaModifier);
                }

                return new Reporting.CodigoDeRed.CodigoDeRedVoltage120Vto69kV(percentile, reportType, criteriaModifier);
            }
        }

        private static class TddCriteria
        {
            /// <summary>
            /// Voltages above 69000 up to and including 161000 give the middle band, and voltages
            /// above 161000 the top band. Everything else, including exactly 69000, zero, negative
            /// and NaN, falls to Voltage120Vto69kV. Example: exactly 161000 stays in
            /// Voltage69kVto161kV.
            /// </summary>
            public static IGetTddCriteria GetTddCriteria(double percentile, ReportTypeEnum reportType, double busVoltage, ITddCriteriaModifier criteriaModifier)
            {
                if (busVoltage > 69000 && busVoltage <= 161000)
                {
                    return new Voltage69kVto161kV(percentile, reportType, criteriaModifier);
                }

                if (busVoltage > 161000)
                {
                    return new VoltageOver161kV(percentile, reportType, criteriaModifier);
                }

                return new Voltage120Vto69kV(percentile, reportType, criteriaModifier);
            }
        }
    }
}
