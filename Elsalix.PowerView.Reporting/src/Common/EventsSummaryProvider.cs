using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.Common
{
    /// <summary>
    /// Sums up the record's dips, swells and transients for the report: how many there are, the
    /// longest duration and the extreme recorded value (lowest for dips, highest otherwise).
    /// Variables are named "{Kind}_Count", "{Kind}_MaxDuration" and "{Kind}_ExtremeValue"; with no
    /// event of a kind the last two are empty.
    /// </summary>
    internal class EventsSummaryProvider : IEventsSummaryProvider
    {
        private readonly IList<PQEvent> _events;

        public EventsSummaryProvider(PQDataSingleRecord record)
        {
            _events = record.PQRecord.GetAllSubEvents();
        }

        public IEnumerable<StiVariable> GetDipPlaceholderValues()
        {
            return GetVariables("Dips", _events.Where(e => e.Type == EventType.Dip).ToList(), lowest: true);
        }

        public IEnumerable<StiVariable> GetSwellPlaceholderValues()
        {
            return GetVariables("Swells", _events.Where(e => e.Type == EventType.Swell).ToList(), lowest: false);
        }

        public IEnumerable<StiVariable> GetTransientPlaceholderValues()
        {
            return GetVariables("Transients", _events.Where(e => e.Type == EventType.Transient || e.Type == EventType.TransientPlus || e.Type == EventType.TransientMinus).ToList(), lowest: false);
        }

        private static IEnumerable<StiVariable> GetVariables(string kind, IList<PQEvent> events, bool lowest)
        {
            string maxDuration = "";
            string extremeValue = "";
            if (events.Count > 0)
            {
                TimeSpan longest = events.Max(e => e.EndTime - e.StartTime);
                maxDuration = longest.TotalSeconds.ToString("0.000", CultureInfo.CurrentCulture) + " s";
                double extreme = lowest ? events.Min(e => e.RecordedValue) : events.Max(e => e.RecordedValue);
                extremeValue = extreme.ToString("0.##", CultureInfo.CurrentCulture);
            }
            yield return new StiVariable("", kind + "_Count", events.Count);
            yield return new StiVariable("", kind + "_MaxDuration", maxDuration);
            yield return new StiVariable("", kind + "_ExtremeValue", extremeValue);
        }
    }
}
