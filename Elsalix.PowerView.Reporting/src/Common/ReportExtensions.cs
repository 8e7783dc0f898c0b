/*
 * Extension methods that add Stimulsoft variables to a report's dictionary, singly or from a
 * sequence, and register a row collection as a named data source.
 */
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.Common
{
    public static class ReportExtensions
    {
        public static void Register(this StiReport report, IEnumerable<StiVariable> variables)
        {
            foreach (var variable in variables)
            {
                report.Dictionary.Variables.Add(variable);
            }
        }

        public static void Register(this StiReport report, string name, IEnumerable<ReportRow> variables)
        {
            // ToList evaluates the sequence once, at registration, so RegData receives a concrete
            // list rather than a lazy query.
            report.RegData(name, variables.ToList());
        }

        public static void Register(this StiReport report, StiVariable variable)
        {
            report.Dictionary.Variables.Add(variable);
        }
    }
}
