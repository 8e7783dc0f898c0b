using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.VoltageQuality;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Korean.KoreanV2;
using Elsalix.PowerView.Reporting.Korean.Resources;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.Korean.Korean
{
    /// <summary>
    /// The Korean report: the record's current unbalance, power factor and maximum power against
    /// the Korean limits (PQ's KoreanDefaultCriteriaProvider) and the transformer capacity, with the
    /// phase voltages and currents; the Korean V2 report adds THD and TDD to the same checks.
    /// </summary>
    public class KoreanReportGenerator : IReportGenerator
    {
        private readonly BasicScaler _scaler = new BasicScaler();

        public PQStandard Standard => PQStandard.KOREAN;

        /// <summary>Settings must be a <see cref="KoreanReportSettings"/>.</summary>
        public Task<StiReport> CreateReportAsync(IReportRecordProvider recordProvider, object settings)
        {
            return Task.Run(() => CreateReportFor(recordProvider.GetMainRecord(), (KoreanReportSettings)settings));
        }

        private StiReport CreateReportFor(PQDataSingleRecord rec, KoreanReportSettings settings)
        {
            KoreanResources.Culture = Localization.CurrentCulture;
            var report = ReportUtil.LoadReportFrom(Standard, new KoreanV2GlobalizationManager(KoreanResources.ResourceManager.BaseName, Localization.CurrentCulture));
            var criteria = new KoreanDefaultCriteriaProvider().GetDefault(CriteriaProviderFactory.GetAnalysisSettingsForRecord(rec), rec);
            IList<IMeasurementInfo> measurements = new KoreanFullIntervalsProvider(rec).GetMeasurements().ToList();
            var calc = new QualityCalculator(measurements);
            var row = new MainTableRow();

            double unbalance = new CurrentUnbalanceCalculatorFactory().GetCalculator(settings.StatisticalMethod).Calculate(measurements);
            double unbalanceLimit = criteria.List.First(x => x.QuantityInfo.QuantityType == QuantityType.NegativeSequenceCurrentRatio).MaxThreshold;
            // An unbalance equal to the limit passes; no value fails.
            bool unbalancePassed = !double.IsNaN(unbalance) && unbalance <= unbalanceLimit;
            row.Set("CurrUnbal", unbalance);
            Add(report, "Pt1", "1.");
            Add(report, "Pt1PhCurrUnbal", string.Format(KoreanResources.Pt1PhCurrUnbal, unbalance.ToString("0.00")) + " " + HtmlHelper.TextBold(Opinion(unbalancePassed)));

            // The power factor is compared in percent; the criterion's limit is its lower bound.
            double pf = new PowerFactorAvgCalc(measurements).Calculate() * 100.0;
            bool pfPassed = !double.IsNaN(pf) && pf >= criteria.List.First(x => x.QuantityInfo.QuantityType == QuantityType.PowerFactor).MaxThreshold;
            row.Set("PF", pf);
            Add(report, "Pt2", "2.");
            Add(report, "Pt2PF", string.Format(KoreanResources.Pt2PF, pf.ToString("0.00")) + " " + HtmlHelper.TextBold(Opinion(pfPassed)));

            for (int phase = 1; phase <= 3; phase++)
            {
                row.Set("I" + phase, calc.CalculateAvg(phase, QuantityType.Current, IntervalType.RmsAvg, PhaseType.Phase));
                row.Set("U" + phase, calc.CalculateAvg(phase, QuantityType.Voltage, IntervalType.RmsAvg, PhaseType.Phase));
            }

            // The apparent demand, peak active power over the power factor, must stay within the
            // transformer capacity (kVA); with no peak power the check and the verdict are left out.
            PQMeasurement peak = new KoreanMaximumPower(rec).GetPTotPlusValue();
            if (peak != null)
            {
                float peakKilo = _scaler.ChangePrefix(peak.UnitInfo.UnitPrefix, peak.Max, UnitPrefix.Kilo);
                bool powerPassed = !double.IsNaN(peakKilo) && settings.TransformerCapacity >= peakKilo / (pf / 100);
                row.Set("MaxPow", peakKilo);
                Add(report, "Pt3", "3.");
                Add(report, "Pt3MaxPow", string.Format(KoreanResources.Pt3MaxPow, peakKilo.ToString("0.00"), Localization.GetUnit(Unit.Watts, UnitPrefix.Kilo),
                    powerPassed ? KoreanResources.LessThan : KoreanResources.MoreThan) + " " + HtmlHelper.TextBold(Opinion(powerPassed)));
                row.SetString("Result", Opinion(unbalancePassed && pfPassed && powerPassed));
            }

            report.RegData("MainTableRow", new List<MainTableRow> { row });
            Add(report, "Trafo_Data", string.Format("{0}\n{1}", settings.TransformerName, settings.TransformerCapacity));
            Add(report, "RecDate", rec.PQRecordProperties.ActualStartTime.ToString("d", Localization.CurrentCulture));
            new KoreanReportChartRegistrar().AddCharts(report, rec);
            return report;
        }

        private static void Add(StiReport report, string name, string value)
        {
            report.Dictionary.Variables.Add(new StiVariable(string.Empty, name, value));
        }

        private static string Opinion(bool passed)
        {
            return passed ? HtmlHelper.TextBlue(KoreanResources.Appropriate) : HtmlHelper.TextRed(KoreanResources.Precautionary);
        }
    }
}
