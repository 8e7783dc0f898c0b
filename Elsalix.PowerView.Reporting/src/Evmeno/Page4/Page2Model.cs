/*
 * Carries the frequency page's values to the report: raw numbers set by Page2Controller.GetModel,
 * plus getters that add unit texts from OSResource.
 */
using Elsalix.PowerView.Reporting.Evmeno.Resources;
using System.Collections.Generic;
using System.Globalization;

namespace Elsalix.PowerView.Reporting.Evmeno.Page4
{
  public class Page2Model
  {
    public double NominalFrequency { get; set; }
    public string NominalFrequencyUnit { get; set; }

    public int SessionNumber { get; set; }

    public float UnitCompensation { get; set; }

    public string Measured { get; set; }
    public string PercentOfInterval { get; set; }
    public bool Status { get; set; }

    /// <summary>
    /// Stays 0 unless GetModel runs in automatic mode.
    /// </summary>
    public float CompUsd { get; set; }

    public string CompUsdString
    {
      // n2 follows the current culture, so 1234.5 becomes '1,234.50' in English cultures, followed
      // by the dollar text.
      get { return CompUsd.ToString("n2", CultureInfo.CurrentCulture) + " " + OSResource.US_dollar; }
    }

    public string UnitCompensationString
    {
      get { return UnitCompensation.ToString("n2", CultureInfo.CurrentCulture) + " " + OSResource.US_dollar + " / " + OSResource.kWh; }
    }

    public string NominalFrequencyString
    {
      get { return NominalFrequency.ToString("n2", CultureInfo.CurrentCulture) + " " + NominalFrequencyUnit; }
    }

    public IEnumerable<ChartDataRow> Frequency15 { get; set; }
    public IEnumerable<Page2FaultyIntervalModel> FaultyIntervals { get; set; }
    public string MaxNegPosDifference { get; set; }
  }
}
