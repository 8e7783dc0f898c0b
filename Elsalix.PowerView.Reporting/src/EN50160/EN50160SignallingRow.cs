/*
 * Holds one report row for a signalling check. It has fixed text columns and, for three phases, a
 * value and a pass/fail string. Each phase property passes a fixed key to Get or Set. SetValue and
 * SetPassFail instead pass a key pattern and a phase number to SetByName. When phase 2 is put in,
 * the pattern "L{0}Value" reads "L2Value", the same key the L2Value property uses.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common.Interfaces;
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.EN50160
{
    public class EN50160SignallingRow : ReportRow
    {
        public int Index { get; set; }

        /// <summary>
        /// The text columns start as empty strings instead of null.
        /// </summary>
        public string StartTime { get; set; } = "";
        public string StopTime { get; set; } = "";
        public string Requirement { get; set; } = "";
        public string SignallingFrequency { get; set; } = "";
        public string Limit { get; set; } = "";

        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public string L1Value { get { return Get("L1Value"); } set { Set("L1Value", value); } }
        public string L1Passed { get { return Get("L1Passed"); } set { Set("L1Passed", value); } }

        public string L2Value { get { return Get("L2Value"); } set { Set("L2Value", value); } }
        public string L2Passed { get { return Get("L2Passed"); } set { Set("L2Passed", value); } }

        public string L3Value { get { return Get("L3Value"); } set { Set("L3Value", value); } }
        public string L3Passed { get { return Get("L3Passed"); } set { Set("L3Passed", value); } }

        /// <summary>
        /// phaseNo is used as given, with no range check here. The phase properties only use keys
        /// for phases 1 to 3.
        /// </summary>
        public void SetValue(int phaseNo, string value)
        {
            SetByName("L{0}Value", phaseNo, value);
        }

        /// <summary>
        /// The pattern "L{0}Passed" lines up with the keys used by L1Passed to L3Passed.
        /// </summary>
        public void SetPassFail(int phaseNo, string value)
        {
            SetByName("L{0}Passed", phaseNo, value);
        }
    }
}
