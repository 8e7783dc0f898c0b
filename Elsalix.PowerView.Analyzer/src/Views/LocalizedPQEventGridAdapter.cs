/*
 * Turns one PQ.PQEvent into a read-only grid row with localized type, phase and unit text, start
 * and end times, a duration and the recorded value. All of the work happens in the constructor,
 * and only Number can change afterwards. Through ISupportStartEndTime, XtraGridViewTableRange can
 * read the times of a selected row.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.PQProperties;
using DateConverter = Elsalix.PowerView.Presentation.PQProperties.DateConverter;

namespace Elsalix.PowerView.Analyzer.Views
{
    public class LocalizedPQEventGridAdapter : ISupportStartEndTime
    {
        private readonly string EventTypeField;
        private readonly string phaseField;
        private readonly string unitField;

        public string EventType => EventTypeField;
        public string EventActualCode { get; }
        public int Number { get; set; }
        [System.ComponentModel.TypeConverter(typeof(DateConverter))]
        public System.DateTime StartTime { get; }
        [System.ComponentModel.TypeConverter(typeof(DateConverter))]
        public System.DateTime EndTime { get; }
        [System.ComponentModel.TypeConverter(typeof(EventDurationConverter))]
        public System.TimeSpan Duration { get; }
        public List<int> PhaseList { get; }
        public string Phase => phaseField;
        public double EventRecordedValue { get; }
        public string Unit => unitField;

        public virtual string VsDuration => "";

        public LocalizedPQEventGridAdapter(PQ.PQEvent ipEvent)
        {
            PhaseList = new List<int>();
            // A per-phase event names its own phase. A non-phase event with PhaseNo 4 lists phases
            // 1, 2 and 3. Any other event gets the not-applicable text and an empty PhaseList.
            if (ipEvent.IsEventTypePhase)
            {
                phaseField = Presentation.Localization.GetPhase(ipEvent.PhaseType, ipEvent.PhaseNo);
                PhaseList.Add(ipEvent.PhaseNo);
            }
            else if (ipEvent.PhaseNo == 4)
            {
                phaseField = Presentation.Localization.GetPhase(1) + ", " + Presentation.Localization.GetPhase(2) + ", " + Presentation.Localization.GetPhase(3);
                PhaseList.Add(1);
                PhaseList.Add(2);
                PhaseList.Add(3);
            }
            else
            {
                phaseField = Presentation.Localization.NotApplicable;
            }
            EventTypeField = Presentation.Localization.GetEventType(ipEvent.Type);
            Number = (int)ipEvent.Number;
            EndTime = ipEvent.EndTime;
            StartTime = ipEvent.StartTime;

            // Duration is computed only when the end time is below DateTime.MaxValue, later than
            // the start and not UnixTime.MinUnixDateTime; otherwise it is TimeSpan.MaxValue. So an
            // end equal to the start also gives TimeSpan.MaxValue rather than zero.
            if (ipEvent.EndTime < System.DateTime.MaxValue && ipEvent.EndTime > ipEvent.StartTime && ipEvent.EndTime != UnixTime.MinUnixDateTime)
                Duration = ipEvent.EndTime.Subtract(ipEvent.StartTime);
            else
                Duration = System.TimeSpan.MaxValue;

            // Four lowercase hex digits with a 0x prefix, so a TypeCode of 26 becomes 0x001a.
            EventActualCode = $"0x{ipEvent.TypeCode:x4}";
            EventRecordedValue = ipEvent.RecordedValue;

            unitField = Presentation.Localization.GetUnit(ipEvent.Unit, ipEvent.UnitPrefix);
        }
    }
}
