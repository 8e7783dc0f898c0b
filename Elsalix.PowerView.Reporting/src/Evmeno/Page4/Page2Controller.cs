/*
 * Builds the frequency page of the report from criteria results and turns it into Stimulsoft
 * report variables. GetModel gathers the faulty intervals, a thinned chart series and several
 * formatted texts into a Page2Model. Most text helpers read only the frequency results that share
 * the smallest PercentOfIntervalsToConsider. Faulty intervals are cut from out-of-limit deltas and
 * priced with energy values from Page1Controller.GetEp and a b factor taken from the frequency
 * deviation. GetVariables reads the model's strings, so it needs a model that GetModel has already
 * built.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Evmeno.Intro;
using Elsalix.PowerView.Reporting.Evmeno.MeasurementCalculators;
using Elsalix.PowerView.Reporting.Evmeno.Page3;
using Elsalix.PowerView.Reporting.Evmeno.Resources;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Stimulsoft.Report.Dictionary;
using Unit = Elsalix.PowerView.PQ.Unit;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.Reporting.Evmeno.Page4
{
  public class Page2Controller : IGetPageModel<Page2Model>
  {
    /// <summary>
    /// Passed to Page1Controller.GetEp when the energy values for faulty intervals are looked up.
    /// </summary>
    private readonly PhaseWiring _phaseWiring;

    public Page2Controller(PhaseWiring phaseWiring)
    {
      _phaseWiring = phaseWiring;
    }

    public Page2Model GetModel(
      ICriteriaResults evmenoCriteriaResults, ReportCriteria myReportCriteria)
    {
      float NominalFrequency = myReportCriteria.NominalFrequency;

      // Sorting by time and numbering inside Select gives each interval a 1-based Q. ToList runs
      // that Select once, so GetCompUsd and the model see the same numbered objects.
      var faultyIntervals = GetFaultyIntervals(evmenoCriteriaResults, NominalFrequency).OrderBy(x => x.Time).Select((x, i) => { x.Q = i + 1; return x; }).ToList();

      var model = new Page2Model
      {
        NominalFrequency = NominalFrequency,
        NominalFrequencyUnit = Localization.GetUnit(Unit.Hertz),
        SessionNumber = myReportCriteria.SessionNumberF15Min,
        UnitCompensation = myReportCriteria.UnitCompensationF15Min,

        FaultyIntervals = faultyIntervals,
        Frequency15 = GetChartData(evmenoCriteriaResults),
        MaxNegPosDifference = GetMaxNegPosDifference(evmenoCriteriaResults),
        Measured = GetMeasured(evmenoCriteriaResults),
        PercentOfInterval = GetPercentOfInterval(evmenoCriteriaResults),
        Status = Passed(evmenoCriteriaResults),
        CompUsd = 0

      };

      // In any other mode CompUsd keeps the 0 set above.
      if (myReportCriteria.EpF15Min == EpMode.Automatic)
      {
        model.CompUsd = GetCompUsd(faultyIntervals, myReportCriteria.UnitCompensationF15Min);
      }


      return model;
    }

    private IEnumerable<PQCriteriaResult> GetPQResults(ICriteriaResults results)
    {
      // Groups the frequency results by percentage and returns the group with the smallest key.
      // First throws when there are no frequency results, so every helper that calls this needs at
      // least one.
      return results.SpecialResults.Results.Where(x => x.QuantityInfo.QuantityType == QuantityType.Frequency).GroupBy(x => x.PQCriteria.PercentOfIntervalsToConsider).OrderBy(x => x.Key).First();
    }

    private string GetMaxNegPosDifference(ICriteriaResults results)
    {
      var pqResults = GetPQResults(results);

      var pqCriteria = pqResults.Select(x => x.PQCriteria).First();

      var setting = new System.Globalization.NumberFormatInfo();
      setting.NumberDecimalSeparator = ".";

      var myString = string.Format(setting, "{0:0.00} % {2} ÷ {1:0.00} % {2}", pqCriteria.MinThreshold, pqCriteria.MaxThreshold, OSResource.fnom);

      // Thresholds of equal magnitude within 0.001 collapse into one ± value: Min -1.00 and Max
      // 1.00 give '± 1.00 %' followed by the fnom text.
      if (Math.Abs(Math.Abs(pqCriteria.MinThreshold) - Math.Abs(pqCriteria.MaxThreshold)) < 0.001)
      {
        myString = string.Format(setting, "± {0:0.00} % {1}", Math.Abs(pqCriteria.MinThreshold), OSResource.fnom);
      }

      return myString;
    }

    private IEnumerable<ChartDataRow> GetChartData(ICriteriaResults results)
    {
      var f15 = new F15Over10SGenerator(results.Record.GetPhaseWiring()).Get(results.Record.PQRecord, true).PQMeasurements[1].AsArray.Select((x, i) => new { value = x, index = i }).ToList();

      // Thins the series to about 1200 points: 4000 values give skip 3, which keeps indices 0, 3,
      // 6 and so on, 1334 points in all. Fewer than 1200 values give 0, which is raised to 1 so
      // the modulo never divides by zero.
      var skip = f15.Count / 1200;

      if (skip == 0) skip = 1;

      // Each kept value takes its time from the record's time axis at its original index, not at
      // its position after thinning.
      return f15.Where((x, i) => i % skip == 0).Select((x, i) => new ChartDataRow { Value = x.value, Time = results.Record.PQTimeAxis.ActualDateTime[x.index] });
    }

    private static IEnumerable<DeltaInfo> CheckPercentage(ICriteriaResults results, PQCriteriaResult criteriaResult)
    {
      var length = results.Record.PQTimeAxis.ActualDateTime.Length;
      var percent = criteriaResult.PQCriteria.PercentOfIntervalsToConsider;
      // Truncates the share of the time axis, then rounds it up to a multiple of 90: 1000 entries
      // at 95 % give 950, which is raised to 990. A share of 0 stays 0 and filters out every
      // delta.
      var numberOfIntervalsToConsider = (int)(length * percent / 100);
      while (numberOfIntervalsToConsider % 90 != 0) numberOfIntervalsToConsider++;

      return criteriaResult.AllOutOfLimitDeltas.Where(y => y.OriginalIndex < numberOfIntervalsToConsider).ToArray();
    }

    public IEnumerable<Page2FaultyIntervalModel> GetFaultyIntervals(ICriteriaResults evmenoCriteriaResults, double nominalFrequency)
    {
      var faultyIntervalModels = new List<Page2FaultyIntervalModel>();

      // Only the first frequency result that has any out-of-limit deltas is used.
      var criteriaResult = evmenoCriteriaResults.SpecialResults.Results.Where(x => x.QuantityInfo.QuantityType == QuantityType.Frequency).FirstOrDefault(x => x.AllOutOfLimitDeltas != null && x.AllOutOfLimitDeltas.Any());

      var intervalDuration = evmenoCriteriaResults.Record.PQRecordProperties.ActualSettingsUsed.IntervalDuration;

      var ep = Page1Controller.GetEp(evmenoCriteriaResults, _phaseWiring);

      if (criteriaResult == null) return Enumerable.Empty<Page2FaultyIntervalModel>();

      var deltasToConsider = CheckPercentage(evmenoCriteriaResults, criteriaResult);
      // No intervals are reported when no delta falls inside the considered share of the record.
      if (!deltasToConsider.Any()) return Enumerable.Empty<Page2FaultyIntervalModel>();

      const int numOfDeltasInOneMinute = 6;
      const int max15Minutes = 15 * numOfDeltasInOneMinute;

      // Deltas are taken in index order, and each group that Slice(90) yields becomes one faulty
      // interval.
      foreach (var deltas in criteriaResult.AllOutOfLimitDeltas.OrderBy(x => x.OriginalIndex).Slice(max15Minutes))
      {
        // Integer division maps the group's first delta index to an interval index: index 45 with
        // an interval duration of 60 gives 450 / 60 = 7.
        var originalIndexReference = deltas.ElementAt(0).OriginalIndex * 10 / (int)intervalDuration;

        // Percent deviation of the first delta from nominal: a value of 50.4 against 50 gives 0.8,
        // which GetB maps to 1.
        var fkDiff = (deltas.ElementAt(0).Value - nominalFrequency) / nominalFrequency * 100;

        var energies = deltas.Select(x => ep[x.OriginalIndex * 10 / (int)intervalDuration]);
        var sum = energies.Sum();

        var f = new Page2FaultyIntervalModel
        {
          FkDiff = (float)fkDiff,
          Time = evmenoCriteriaResults.Record.PQTimeAxis.ActualDateTime[originalIndexReference + 2],
          b = GetB(fkDiff),
          Eq = sum,
          EqUnit = Localization.GetUnit(ep.UnitInfo)
        };

        faultyIntervalModels.Add(f);
      }

      return faultyIntervalModels;
    }

    private float GetB(double fkDiff)
    {
      // Deviations strictly between 0.6 and 1.0 give 1. Above 1.0 the result is 2 plus one for
      // each 0.1 over 1.0, so 1.25 gives 4.5. A magnitude of 0.6 or less, or exactly 1.0, throws.
      if (0.6 < Math.Abs(fkDiff) && Math.Abs(fkDiff) < 1.0)
      {
        return 1.0f;
      }
      if (1.0 < Math.Abs(fkDiff))
      {
        return 2.0f + (float)(Math.Abs(fkDiff) - 1.0) / 0.1f;
      }

      throw new NotImplementedException("B parameter missing on page 2");
    }

    public IEnumerable<StiVariable> GetVariables(Page2Model model, ReportCriteria myReportCriteria)
    {
      var enumTypeConverter = new EnumTypeConverter(typeof(OperatingConditionF15Min));
      var criteria = enumTypeConverter.GetDisplayName(myReportCriteria.OperatingConditionF15Min);

      // The first argument is the variable's category. The compensation amount goes under Page1,
      // while the other variables go under Page2.
      return new List<StiVariable>
             {
               new StiVariable("Page2", "Nominal_Frequency", model.NominalFrequencyString),
               new StiVariable("Page2", "SessionNumber_F15", model.SessionNumber),
               new StiVariable("Page2", "Unit_CompensationF15", model.UnitCompensationString),
               new StiVariable("Page2", "CriteriaF15", criteria),
               new StiVariable("Page2", "MaxNegPosDifferenceF15", model.MaxNegPosDifference),
               new StiVariable("Page2", "Measured15", model.Measured),
               new StiVariable("Page2", "PercentOfIntervalF15", model.PercentOfInterval),
               new StiVariable("Page2", "Passedf15", model.Status),
               new StiVariable("Page1", "Comp_Usd_Page2", model.CompUsdString),
             };
    }

    private float GetCompUsd(IEnumerable<Page2FaultyIntervalModel> page2FaultyIntervalModels, float unitCompensation)
    {
      // Each interval costs unit compensation × b × Eq: 0.1, 4.5 and 20 give 9.0. An empty list
      // gives 0.
      return page2FaultyIntervalModels.Sum(x => unitCompensation * x.b * x.Eq);
    }


    private bool Passed(ICriteriaResults results)
    {
      var pqResults = GetPQResults(results);

      return !pqResults.Select(x => x.Passed).Contains(false);
    }

    private string GetPercentOfInterval(ICriteriaResults results)
    {
      var pqResults = GetPQResults(results);

      var percent = pqResults.Select(x => x.PQCriteria.PercentOfIntervalsToConsider).First();

      var setting = new System.Globalization.NumberFormatInfo();
      setting.NumberDecimalSeparator = ".";
      return string.Format(setting, "{0:0.00} % {1}", percent, OSResource.Of_interval);
    }

    private string GetMeasured(ICriteriaResults results)
    {
      var pqResults = GetPQResults(results).ToList();

      // The first result's reference value serves as nominal for the whole group.
      var nominalFrequency = pqResults.ElementAt(0).PQCriteria.ReferenceValue;

      var max = nominalFrequency + pqResults.Max(x => x.MaxPositiveError);
      var maxP = max * 100 / nominalFrequency;

      var min = nominalFrequency + pqResults.Min(x => x.MaxNegativeError);
      var minP = min * 100 / nominalFrequency;


      var setting = new System.Globalization.NumberFormatInfo();
      setting.NumberDecimalSeparator = ".";
      // Errors become percentages of nominal. With nominal 50, a largest MaxPositiveError of 0.2
      // gives 100.4, shown as 0.40. A smallest MaxNegativeError of -0.3 gives -0.60, so the text
      // reads '-0.60 % ÷ 0.40 %'.
      return string.Format(setting, "{0:0.00} % ÷ {1:0.00} %", minP - 100, maxP - 100);
    }
  }

  /// <summary>
  /// One priced faulty interval. GetFaultyIntervals fills every value except Q, which GetModel
  /// sets.
  /// </summary>
  public class Page2FaultyIntervalModel
  {
    public int Q { get; set; }
    public DateTime Time { get; set; }
    public float FkDiff { get; set; }
    public float b { get; set; }
    public float Eq { get; set; }

    public string EqUnit { get; set; }

    public string EqString
    {
      // Uses the current culture, because no format provider is passed.
      get { return string.Format("{0:0.00} {1}", Eq, EqUnit); }
    }
  }
}
