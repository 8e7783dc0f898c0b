/*
 * One row of an EN 50160 signalling table. The time, requirement, frequency and limit texts are
 * plain properties. The per-phase value and pass/fail texts live in a dictionary keyed L1Value,
 * L1Passed and so on, so they can be set by phase number or key name. A key never set reads back
 * as Localization.NotAvailable.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Reporting
{
    public class EN50160SignallingRow
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public EN50160SignallingRow() {}

        public string StartTime { get; set; }

        public string StopTime { get; set; }

        public string Requirement { get; set; }

        public string SignallingFrequency { get; set; }

        public string Limit { get; set; }

        public string L1Value
        {
            get { return Get("L1Value"); }
            set { Set("L1Value", value);}
        }

        public string L1Passed
        {
            get { return Get("L1Passed"); }
            set { Set("L1Passed", value); }
        }

        public string L2Value
        {
            get { return Get("L2Value"); }
            set { Set("L2Value", value); }
        }

        public string L2Passed
        {
            get { return Get("L2Passed"); }
            set { Set("L2Passed", value); }
        }

        public string L3Value
        {
            get { return Get("L3Value"); }
            set { Set("L3Value", value); }
        }

        public string L3Passed
        {
            get { return Get("L3Passed"); }
            set { Set("L3Passed", value); }
        }

        public void SetValue(int phaseNo, string value)
        {
            // The phase number fills the placeholder, so phase 2 writes the key the L2Value
            // property reads; only 1 to 3 have properties reading them back.
            SetByName("L{0}Value", phaseNo, value);
        }

        public void SetPassFail(int phaseNo, string value)
        {
            SetByName("L{0}Passed", phaseNo, value);
        }

        private void SetByName(string name, int phaseNo, string value)
        {
            name = name.FormatWith(phaseNo);
            Set(name, value);
        }

        public void Set(string what, string value)
        {
            // Setting an existing key overwrites it.
            _values[what] = value;
        }

        public void Set(string what, double value)
        {
            // Numbers are turned into text by the EN 50160 report generator before storing.
            Set(what, Reporting.EN50160.En50160ReportGenerator.DoubleToString(value));
        }

        private string Get(string p)
        {
            return _values.GetOrDefault(p).Coalesce(Localization.NotAvailable);
        }
    }
}
