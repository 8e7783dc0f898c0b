/*
 * Holds one row of an EN 50160 harmonic table. The harmonic number and requirement are plain
 * properties, while the per-phase value and pass/fail texts are read through the base row's Get
 * under keys such as "L2Passed". Callers fill those keys by passing a phase number to SetValue or
 * SetPassFail, and a numeric value can go through Set.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.GOST;

namespace Elsalix.PowerView.Reporting
{
  public class EN50160HarmonicRow : ReportRow
  {
    public string HarmNo { get; set; }
    public string Requirement { get; set; }

    public string L1Value { get { return Get("L1Value"); } }
    public string L1Passed { get { return Get("L1Passed"); } }
    public string L2Value { get { return Get("L2Value"); } }
    public string L2Passed { get { return Get("L2Passed"); } }
    public string L3Value { get { return Get("L3Value"); } }
    public string L3Passed { get { return Get("L3Passed"); } }

    /// <summary>
    /// The phase number fills the "L{0}Value" pattern, so phase 2 pairs with the L2Value property.
    /// </summary>
    public void SetValue(int phaseNo, string value)
    {
      SetByName("L{0}Value", phaseNo, value);
    }

    public void SetPassFail(int phaseNo, string value)
    {
      SetByName("L{0}Passed", phaseNo, value);
    }

    /// <summary>
    /// Formats the double with GostReportGenerator.DoubleToString, then stores it through the
    /// string overload.
    /// </summary>
    public void Set(string what, double value)
    {
      Set(what, GostReportGenerator.DoubleToString(value));
    }

    public EN50160HarmonicRow() { }
    /// <summary>
    /// Stores the harmonic number as text, e.g. 5 becomes "5".
    /// </summary>
    public EN50160HarmonicRow(int hNo) { HarmNo = hNo.ToString(); }
  }
}
