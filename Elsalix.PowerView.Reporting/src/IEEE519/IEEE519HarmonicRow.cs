/*
 * Holds one harmonic's row in an IEEE 519 report: harmonic number and requirement as plain
 * properties, plus per-phase value and pass/fail text kept in the base row by name.
 */
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    public class IEEE519HarmonicRow : ReportRow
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
        /// phaseNo fills the key's placeholder, so 2 targets the entry L2Value reads.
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
        /// Converts the number with the report generator's DoubleToString, then calls the string
        /// overload.
        /// </summary>
        public void Set(string what, double value)
        {
            Set(what, IEEE519ReportGenerator.DoubleToString(value));
        }
        public IEEE519HarmonicRow() { }
        /// <summary>
        /// Stores the harmonic number as text.
        /// </summary>
        public IEEE519HarmonicRow(int hNo)
        {
            HarmNo = hNo.ToString();
        }
    }
}
