/*
 * A report row for one voltage line: per-phase values stored by name, a start and end time, and an
 * index label.
 */
using System;
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.GOST
{
    public class VoltageRow : ReportRow
    {
        public string VoltageL1 => Get("VoltageL1");
        public string VoltageL2 => Get("VoltageL2");
        public string VoltageL3 => Get("VoltageL3");
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        public string Index { get; set; }

        public void SetValue(int phaseNo, string value)
        {
            // SetValue(2, v) stores v under "VoltageL2", which VoltageL2 returns. Getters exist
            // only for phases 1 to 3.
            SetByName("VoltageL{0}", phaseNo, value);
        }

        /// <summary>
        /// Formats the number with the report generator's shared converter before storing it as
        /// text.
        /// </summary>
        public void Set(string what, double value)
        {
            Set(what, GostReportGenerator.DoubleToString(value));
        }
    }
}
