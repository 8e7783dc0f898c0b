namespace Elsalix.PowerView.Reporting.Korean.KoreanV2
{
    /// <summary>
    /// Row of the TDD table: the harmonic order (or TDD), its limit and per phase the measured
    /// value and the verdict.
    /// </summary>
    public class TddTableRow : ReportRow
    {
        public string HarmNo { get; set; }
        public string Requirement { get; set; }

        public string L1Value { get { return Get("L1Value"); } }
        public string L1Passed { get { return Get("L1Passed"); } }

        public string L2Value { get { return Get("L2Value"); } }
        public string L2Passed { get { return Get("L2Passed"); } }

        public string L3Value { get { return Get("L3Value"); } }
        public string L3Passed { get { return Get("L3Passed"); } }

        public void SetValue(int phaseNo, double value)
        {
            SetByName("L{0}Value", phaseNo, value.ToString("0.00"));
        }

        public void SetPassFail(int phaseNo, string value)
        {
            SetByName("L{0}Passed", phaseNo, value);
        }
    }
}
