/*
 * Builds a Stimulsoft report for the KOREAN_V2 standard from one main record. It checks current
 * unbalance, power factor, maximum power, voltage THD and current TDD, and writes the values and
 * verdicts into report variables and two registered data sources. CreateReportAsync runs
 * CreateReportFor on a thread-pool task. CreateReportFor assigns the per-run fields (_rec,
 * _settings, _criteria, _measurements, _calc), and later steps read them, so its order matters.
 * FillReport must create _koreanThdCalculator and _tddCalculator before the main table row is
 * built, because the row reads both. Each run overwrites these instance fields.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.VoltageQuality;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.IEEE519;
using Elsalix.PowerView.Reporting.Korean.Korean;
using Elsalix.PowerView.Reporting.Korean.Resources;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace Elsalix.PowerView.Reporting.Korean.KoreanV2
{
   public class KoreanV2ReportGenerator : IReportGenerator
   {
      /// <summary>
      /// Rescales the peak total power to the kilo prefix before it is shown and checked.
      /// </summary>
      readonly BasicScaler _scaler = new BasicScaler();
      /// <summary>
      /// Adds the charts after all variables and data sources are in place.
      /// </summary>
      readonly KoreanReportChartRegistrar _chartRegistrar = new KoreanReportChartRegistrar();

      /// <summary>
      /// Per-run state, assigned in CreateReportFor and read by FillReport and the row and status
      /// helpers.
      /// </summary>
      private PQDataSingleRecord _rec;
      private IPQCriteriaProvider _criteria;
      private KoreanV2ReportSettings _settings;
      private StiReport _report;
      private IList<IMeasurementInfo> _measurements;

      /// <summary>
      /// Created in FillReport and read afterwards by GetMainTableRows for the row values and the
      /// overall verdict.
      /// </summary>
      private QualityCalculator _calc;
      private KoreanThdAvgCalculator _koreanThdCalculator;
      private Ieee519TddCalculator _tddCalculator;
      private CurrentHarmonicsEvaluator _harmonicsCalculator;
      private KoreanMaximumPower _maximumPower;

      /// <summary>
      /// Loads the layout, gathers the record, criteria and measurements, then fills variables,
      /// data and charts in that order.
      /// </summary>
      private StiReport CreateReportFor(IReportRecordProvider recordProvider, object settings)
      {
         // Sets the resource culture before the layout loads, so the layout's globalization and
         // every later KoreanResources lookup use the UI culture.
         KoreanResources.Culture = Presentation.Localization.CurrentCulture;
         KoreanV2GlobalizationManager globMan = new KoreanV2GlobalizationManager(KoreanResources.ResourceManager.BaseName, Presentation.Localization.CurrentCulture);
         _report = ReportUtil.LoadReportFrom(Standard, globMan);
         _rec = recordProvider.GetMainRecord();
         _maximumPower = new KoreanMaximumPower(_rec);

         // A direct cast, so settings of another type throw InvalidCastException here instead of
         // failing later.
         _settings = (KoreanV2ReportSettings)settings;

         _criteria = GetCriteriaProvider(_rec);
         // Materialized once, so every calculator and the unbalance and power-factor calculations
         // work on the same list.
         _measurements = new KoreanFullIntervalsProvider(_rec).GetMeasurements().ToList();
         _calc = new QualityCalculator(_measurements);

         Log.DebugWriteLine(this, "Inserting values into placeholders");

         // AddReportVariables reads _rec and _settings, so both must already be assigned; it
         // throws NotSupportedException for an unsupported statistical method.
         AddUserDefinedReportVariables(_report, settings as KoreanV2ReportSettings);
         AddReportVariables(_report, _criteria);
         FillReport(_report);
         _chartRegistrar.AddCharts(_report, _rec);

         return _report;
      }

      private void FillReport(StiReport report)
      {
         // The nominal voltage feeds both the TDD criteria and the short-circuit current
         // calculation.
         double nominalVoltage = _rec.GetNominalVoltage();
         // The 95.0 here matches the 95 passed to CheckAppropriate and GetMaxTdd below.
         IGetTddCriteria tddCriteria = new TddCriteriaProvider().GetTddCriteria(Standard, 95.0, ReportTypeEnum.Weekly, nominalVoltage);

         PhaseType pt = _rec.GetPhaseType();

         // Must run before GetMainTableRows, which reads its Values and IsAppropriate.
         _koreanThdCalculator = new KoreanThdAvgCalculator(_calc, _criteria);
         _koreanThdCalculator.Calculate(pt);

         // The short-circuit current comes from the record's system phase type and the transformer
         // data entered in the settings.
         IShortCircuitCurrent shortCircuit = new ShortCircuitCurrentCalculator(
            ShortCircuitCurrentCalculatorWrapper.GetSystemPhaseType(_rec),
            nominalVoltage,
            _settings.TransformerCapacity,
            _settings.TransformerImpedance,
            _settings.TransformerLoadCurr);

         _tddCalculator = new Ieee519TddCalculator(tddCriteria, shortCircuit, _settings.TransformerLoadCurr, _rec, isFlagIncluded: true, isInterruptIncluded: true);
         // Evaluates the current harmonics against the TDD calculator's limits, with the same load
         // current and flag and interrupt options.
         _harmonicsCalculator = new CurrentHarmonicsEvaluator(_rec, _tddCalculator.GetTddLimits(), _settings.TransformerLoadCurr, flagIncluded: true, interruptIncluded: true);

         var allHarmonics = _harmonicsCalculator.CheckAppropriate(95);

         // GetMainTableRows is an iterator, so its body, including the Pt1–Pt3 variables and the
         // Result cell, runs only when this sequence is enumerated.
         IEnumerable<MainTableRow> mainTableRows = GetMainTableRows();
         report.RegData("MainTableRow", mainTableRows, includeConstrains: false);

         // Point 4 holds the TDD verdict, e.g. a maximum TDD of 4.567 and a limit of 5 are printed
         // as "4.57" and "5.00".
         _report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Pt4", "4."));
         _report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Pt4Tdd", string.Format(KoreanResources.Pt4Tdd, _tddCalculator.GetMaxTdd(95).ToString("0.00"), _tddCalculator.GetTddLimits().GetLimit().ToString("0.00"), HtmlHelper.TextBold(GetColoredOpinion(_tddCalculator.IsAppropriate)))));
         ReportTddTableGenerator reportTddTableGenerator = new ReportTddTableGenerator(true, _tddCalculator);
         // Turns the harmonics evaluated above into the rows of the TDD table data source.
         var result = reportTddTableGenerator.GetTddTableRows(allHarmonics.ToList());

         report.RegData("TddTableRow", result, includeConstrains: false);
      }

      /// <summary>
      /// Yields exactly one row holding the per-phase values, the power factor, the maximum power
      /// and the overall verdict. It also adds the text variables for points 1 to 3 as a side
      /// effect.
      /// </summary>
      private IEnumerable<MainTableRow> GetMainTableRows()
      {
         MainTableRow mainRow = new MainTableRow();

         // The unbalance calculator is chosen by the settings' statistical method.
         var currUnbalanceCalculator = new CurrentUnbalanceCalculatorFactory();
         double currUnbalance = currUnbalanceCalculator
                                              .GetCalculator(_settings.StatisticalMethod)
                                              .Calculate(_measurements);
         mainRow.Set("CurrUnbal", currUnbalance);
         bool passedCurrUnbalance = GetStatusCurrUnbalance(currUnbalance);
         PrintStatusCurrUnbalance(currUnbalance, passedCurrUnbalance);

         // The currents' THD at the kind the report's voltage THD criterion judges (THDpercV3Avg).
         double thdAvg = _calc.CalculateAvg(1, QuantityType.CurrentTHD, IntervalType.THDpercV3Avg, PhaseType.Phase);
         mainRow.Set("ThdI1", thdAvg);

         thdAvg = _calc.CalculateAvg(2, QuantityType.CurrentTHD, IntervalType.THDpercV3Avg, PhaseType.Phase);
         mainRow.Set("ThdI2", thdAvg);

         thdAvg = _calc.CalculateAvg(3, QuantityType.CurrentTHD, IntervalType.THDpercV3Avg, PhaseType.Phase);
         mainRow.Set("ThdI3", thdAvg);



         // FirstOrDefault looks up each phase by key; a missing phase yields the default value of
         // the pair instead of throwing.
         mainRow.Set("ThdU1", _koreanThdCalculator.Values.FirstOrDefault(x => x.Key == 1).Value);
         mainRow.Set("ThdU2", _koreanThdCalculator.Values.FirstOrDefault(x => x.Key == 2).Value);
         mainRow.Set("ThdU3", _koreanThdCalculator.Values.FirstOrDefault(x => x.Key == 3).Value);

         double avg = _calc.CalculateAvg(1, QuantityType.Current, IntervalType.RmsAvg, PhaseType.Phase);
         mainRow.Set("I1", avg);

         avg = _calc.CalculateAvg(2, QuantityType.Current, IntervalType.RmsAvg, PhaseType.Phase);
         mainRow.Set("I2", avg);

         avg = _calc.CalculateAvg(3, QuantityType.Current, IntervalType.RmsAvg, PhaseType.Phase);
         mainRow.Set("I3", avg);

         // Voltages are averaged as line quantities, while the currents above use phase
         // quantities.
         avg = _calc.CalculateAvg(1, QuantityType.Voltage, IntervalType.RmsAvg, PhaseType.Line);
         mainRow.Set("U1", avg);

         avg = _calc.CalculateAvg(2, QuantityType.Voltage, IntervalType.RmsAvg, PhaseType.Line);
         mainRow.Set("U2", avg);

         avg = _calc.CalculateAvg(3, QuantityType.Voltage, IntervalType.RmsAvg, PhaseType.Line);
         mainRow.Set("U3", avg);

         // Converts the average power factor to percent, e.g. 0.92 becomes 92, which is the scale
         // the threshold check and GetStatusMaxPow expect.
         double avgPowerFactor = new PowerFactorAvgCalc(_measurements).Calculate() * 100.0;
         mainRow.Set("PF", avgPowerFactor);
         bool passedPf = GetStatusCurrPf(avgPowerFactor);
         PrintStatusCurrPf(avgPowerFactor, passedPf);

         // With no peak total power, MaxPow, point 3 and Result are left unset and no overall
         // verdict is computed.
         PQMeasurement pqm = _maximumPower.GetPTotPlusValue();
         if (pqm != null)
         {
            float sk = _scaler.ChangePrefix(pqm.UnitInfo.UnitPrefix, pqm.Max, UnitPrefix.Kilo);
            mainRow.Set("MaxPow", sk);
            bool passedMaxPow = GetStatusMaxPow(sk, avgPowerFactor);
            // The text takes the value rescaled to kilo and labels it with the kW unit.
            PrintReportStatusCurrMaxPow(sk, passedMaxPow);

            // All five checks must pass for an "appropriate" overall result.
            bool[] array = {
                  passedCurrUnbalance,
                  passedPf,
                  passedMaxPow,
                  _koreanThdCalculator.IsAppropriate,
                  _tddCalculator.IsAppropriate
               };
            bool passedAll = GetPassedAll(array);
            mainRow.SetString("Result", GetColoredOpinion(passedAll));
         }
         yield return mainRow;
      }

      /// <summary>
      /// True only when no element is false, so an empty sequence also counts as passed.
      /// </summary>
      private bool GetPassedAll(IEnumerable<bool> array)
      {
         return !array.Contains(false);
      }

      /// <summary>
      /// Adds the point-3 number and its text: the value with two decimals, the kW unit, a
      /// less/more word and the colored verdict.
      /// </summary>
      private void PrintReportStatusCurrMaxPow(double maxPow, bool passedMaxPow)
      {
         _report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Pt3", "3."));
         _report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Pt3MaxPow", string.Format(KoreanResources.Pt3MaxPow, string.Format("{0:0.00}", maxPow), Presentation.Localization.GetUnit(Unit.Watts, UnitPrefix.Kilo), GetLessMoreString(passedMaxPow)) + " " + HtmlHelper.TextBold(GetColoredOpinion(passedMaxPow))));
      }

      /// <summary>
      /// Adds the point-2 number and its text: the percent power factor with two decimals followed
      /// by the bold colored verdict.
      /// </summary>
      private void PrintStatusCurrPf(double pf, bool passedPf)
      {
         _report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Pt2", "2."));
         _report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Pt2PF", string.Format(KoreanResources.Pt2PF, string.Format("{0:0.00}", pf)) + " " + HtmlHelper.TextBold(GetColoredOpinion(passedPf))));
      }

      /// <summary>
      /// Adds the point-1 number and its text: the unbalance with two decimals followed by the bold
      /// colored verdict.
      /// </summary>
      private void PrintStatusCurrUnbalance(double currUnbalance, bool passedUnbalance)
      {
         _report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Pt1", "1."));
         _report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Pt1PhCurrUnbal", string.Format(KoreanResources.Pt1PhCurrUnbal, string.Format("{0:0.00}", currUnbalance)) + " " + HtmlHelper.TextBold(GetColoredOpinion(passedUnbalance))));
      }

      /// <summary>
      /// Divides the peak power by the power factor fraction and compares the result with the
      /// transformer capacity, e.g. 80 kW at PF 80 gives 100, so a capacity of 90 fails and a
      /// capacity of 100 passes. A NaN peak fails.
      /// </summary>
      private bool GetStatusMaxPow(double maxPow, double pf)
      {
         if (double.IsNaN(maxPow) || _settings.TransformerCapacity < maxPow / (pf / 100))
         {
            return false;
         }
         else
         {
            return true;
         }
      }

      /// <summary>
      /// Fails for NaN or for a percent power factor below the PowerFactor criterion's
      /// MaxThreshold; a value equal to the threshold passes.
      /// </summary>
      private bool GetStatusCurrPf(double pf)
      {
         if (double.IsNaN(pf) || pf < _criteria.List.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.PowerFactor).MaxThreshold)
         {
            return false;
         }
         else
         {
            return true;
         }
      }

      /// <summary>
      /// Fails when the criteria list is null, when the unbalance is NaN, or when it exceeds the
      /// NegativeSequenceCurrentRatio MaxThreshold, e.g. with a threshold of 10, 10 passes and
      /// 10.01 fails.
      /// </summary>
      private bool GetStatusCurrUnbalance(double currUnbalance)
      {
         if (_criteria.List == null)
         {
            return false;
         }
         bool passed;
         if (double.IsNaN(currUnbalance) || currUnbalance > _criteria.List.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.NegativeSequenceCurrentRatio).MaxThreshold)
         {
            passed = false;
         }
         else
         {
            passed = true;
         }
         return passed;
      }

      /// <summary>
      /// A passed check maps to the "less than" text, a failed one to "more than".
      /// </summary>
      private static string GetLessMoreString(bool lessthan)
      {
         if (!lessthan)
         {
            return KoreanResources.MoreThan;
         }
         return KoreanResources.LessThan;
      }

      /// <summary>
      /// Passed results are wrapped as blue "Appropriate", failed ones as red "Precautionary".
      /// </summary>
      private static string GetColoredOpinion(bool state)
      {
         if (state)
         {
            return HtmlHelper.TextBlue(KoreanResources.Appropriate);
         }
         return HtmlHelper.TextRed(KoreanResources.Precautionary);
      }

      private static void AddUserDefinedReportVariables(StiReport report, KoreanV2ReportSettings reportSettings)
      {
         // Puts the transformer name and capacity on two lines of one variable.
         report.Dictionary.Variables.Add(new StiVariable(
                           string.Empty,
                           "Trafo_Data",
                           string.Format("{0}\n{1}", reportSettings.TransformerName, reportSettings.TransformerCapacity)));
      }

      /// <summary>
      /// Adds static labels with localized units, the record start date, and threshold texts taken
      /// from the criteria. Criteria lookups here use First, so a missing
      /// NegativeSequenceCurrentRatio or PowerFactor criterion throws InvalidOperationException.
      /// </summary>
      private void AddReportVariables(StiReport report, IPQCriteriaProvider criteria)
      {
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "Unbal",
            string.Format(KoreanResources.CurrUnbal, Presentation.Localization.GetUnit(Unit.Percent, UnitPrefix.None))
            ));
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "Div_PowFac",
            string.Format(KoreanResources.PowFac, Presentation.Localization.GetUnit(Unit.Percent, UnitPrefix.None))
            ));
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "Div_CurrUnbal",
            string.Format(KoreanResources.CurrUnbal, Presentation.Localization.GetUnit(Unit.Percent, UnitPrefix.None))
            ));
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "Trafo_Input",
            string.Format(KoreanResources.TrafoInput, Presentation.Localization.GetUnit(Unit.VoltAmps, UnitPrefix.Kilo))
            ));
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "PowFac",
            string.Format(KoreanResources.PowFac, Presentation.Localization.GetUnit(Unit.Percent, UnitPrefix.None))
            ));
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "MaxPowUnit",
            string.Format(KoreanResources.MaxPowUnit, Presentation.Localization.GetUnit(Unit.Watts, UnitPrefix.Kilo))
            ));
         // The extra empty argument fills a second placeholder in the resource format.
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "VoltageLLN",
            string.Format(KoreanResources.VoltageLLN, Presentation.Localization.GetUnit(Unit.Volts, UnitPrefix.None), string.Empty)
         ));
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "ThdULLN",
            string.Format(KoreanResources.ThdLLN, Presentation.Localization.GetUnit(Unit.Percent, UnitPrefix.None), string.Empty)
         ));
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "CurrentLLN",
            string.Format(KoreanResources.CurrentLLN, Presentation.Localization.GetUnit(Unit.Amps, UnitPrefix.None), string.Empty)
         ));
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "ThdILLN",
            string.Format(KoreanResources.ThdLLN, Presentation.Localization.GetUnit(Unit.Percent, UnitPrefix.None), string.Empty)
         ));
         // Uses the current culture's short date pattern ("d").
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "RecDate",
            _rec.PQRecordProperties.ActualStartTime.ToString("d", System.Globalization.CultureInfo.CurrentCulture)
         ));
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "Under_Unbalance",
            string.Format(KoreanResources.UnderPerc, criteria.List.First(x => x.QuantityInfo.QuantityType == QuantityType.NegativeSequenceCurrentRatio).MaxThreshold)
         ));
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "Over_Unbalance",
            string.Format(KoreanResources.OverPerc, criteria.List.First(x => x.QuantityInfo.QuantityType == QuantityType.NegativeSequenceCurrentRatio).MaxThreshold)
         ));
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "Under_Pf",
            string.Format(KoreanResources.LessThanPerc, criteria.List.First(x => x.QuantityInfo.QuantityType == QuantityType.PowerFactor).MaxThreshold)
         ));
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "Over_Pf",
            string.Format(KoreanResources.MoreThanPerc, criteria.List.First(x => x.QuantityInfo.QuantityType == QuantityType.PowerFactor).MaxThreshold)
         ));
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "EquipCapaSt_Over",
            string.Format(KoreanResources.EquipCapaSt, KoreanResources.MoreThan)
         ));
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "EquipCapaSt_Under",
            string.Format(KoreanResources.EquipCapaSt, KoreanResources.LessThan)
         ));
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "ITDD_Perc",
            string.Format(KoreanResources.ITDDUnit, Presentation.Localization.GetString("UnitPercent"))
         ));
         report.Dictionary.Variables.Add(new StiVariable(
            string.Empty,
            "FormulaDescriptionTitle",
            string.Format(KoreanResources.CurrUnbalRatioFormula, KoreanResources.LessThan)
            ));
         // Only JobRegulatory and Iec61000_4_30 have a formula description; any other method
         // aborts report creation.
         var method = _settings.StatisticalMethod;
         switch (method)
         {
            case StatisticalMethod.JobRegulatory:
               report.Dictionary.Variables.Add(new StiVariable(
                  string.Empty,
                  "FormulaDescription",
                  string.Format(KoreanResources.CurrUnbalRefulatoryRatioFormulaDescription, KoreanResources.LessThan)
                  ));
               break;
            case StatisticalMethod.Iec61000_4_30:
               report.Dictionary.Variables.Add(new StiVariable(
                  string.Empty,
                  "FormulaDescription",
                  string.Format(KoreanResources.CurrUnbalIecRatioFormulaDescription, KoreanResources.LessThan)
                  ));
               break;
            default:
               throw new NotSupportedException();
         }

      }

      /// <summary>
      /// The default criteria are derived from the analysis settings found for this record.
      /// </summary>
      private static IPQCriteriaProvider GetCriteriaProvider(PQDataSingleRecord rec)
      {
         AnalysisSettings aSettings = CriteriaProviderFactory.GetAnalysisSettingsForRecord(rec);
         return new KoreanV2DefaultCriteriaProvider().GetDefault(aSettings, rec);
      }

      /// <summary>
      /// Also selects the layout to load and the TDD criteria in FillReport.
      /// </summary>
      public PQStandard Standard
      {
         get
         {
            return PQStandard.KOREAN_V2;
         }
      }

      /// <summary>
      /// Runs the whole build on a thread-pool task; exceptions from CreateReportFor surface
      /// through the returned task.
      /// </summary>
      public Task<StiReport> CreateReportAsync(IReportRecordProvider recordProvider, object settings)
      {
         return Task.Run(() =>
         {
            return CreateReportFor(recordProvider, settings);
         });
      }
   }
}
