using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.IEEE519;
using Elsalix.PowerView.Reporting.Korean.Resources;

namespace Elsalix.PowerView.Reporting.Korean.KoreanV2
{
    /// <summary>
    /// Builds the TDD table of the Korean report: optionally a first row with the TDD of each phase
    /// against the TDD limit, then one row per harmonic order with its limit and each phase's value
    /// and verdict.
    /// </summary>
    internal class ReportTddTableGenerator : IReportTddTableGenerator
    {
        /// <summary>The report judges the TDD at the 95th percentile, as its summary does.</summary>
        private const double Percentile = 95;

        private readonly bool _includeTdd;
        private readonly Ieee519TddCalculator _tddCalculator;

        public ReportTddTableGenerator(bool includeTdd, Ieee519TddCalculator tddCalculator)
        {
            _includeTdd = includeTdd;
            _tddCalculator = tddCalculator;
        }

        public IEnumerable<TddTableRow> GetTddTableRows(IEnumerable<TddSpecificHarmonic> harmLimits)
        {
            var harmonics = harmLimits.ToList();
            var phases = harmonics.Select(x => x.PhaseNo).Distinct().OrderBy(x => x).ToList();
            var rows = new List<TddTableRow>();

            if (_includeTdd)
            {
                double limit = _tddCalculator.GetTddLimits().GetLimit();
                var tdd = new TddTableRow { HarmNo = Presentation.Localization.GetString("TDD"), Requirement = limit.ToString("0.00") };
                foreach (var phase in phases)
                {
                    double value = _tddCalculator.GetMaxTddForPhase(phase, Percentile);
                    tdd.SetValue(phase, value);
                    tdd.SetPassFail(phase, Opinion(value < limit));
                }
                rows.Add(tdd);
            }

            foreach (var order in harmonics.GroupBy(x => x.HarmNo).OrderBy(x => x.Key))
            {
                var row = new TddTableRow { HarmNo = order.Key.ToString(), Requirement = order.First().TddLimit.Limit.ToString("0.00") };
                foreach (var harmonic in order)
                {
                    row.SetValue(harmonic.PhaseNo, harmonic.Value);
                    row.SetPassFail(harmonic.PhaseNo, Opinion(harmonic.Pass));
                }
                rows.Add(row);
            }

            return rows;
        }

        private static string Opinion(bool passed)
        {
            return passed ? HtmlHelper.TextBlue(KoreanResources.Appropriate) : HtmlHelper.TextRed(KoreanResources.Precautionary);
        }
    }
}
