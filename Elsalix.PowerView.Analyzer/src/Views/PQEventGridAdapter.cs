/*
 * Flattens a LocalizedPQMultiphaseEvent into a master grid row. The row has an Id supplied by the
 * caller and a child list that wraps each of the event's sub-events in a
 * LocalizedPQEventGridAdapter.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.PQProperties;
using DateConverter = Elsalix.PowerView.Presentation.PQProperties.DateConverter;

namespace Elsalix.PowerView.Analyzer.Views
{
    public class PQEventGridAdapter
    {
        public int Id { get; }
        public string EventType { get; }
        public System.DateTime StartTime { get; }
        public System.DateTime EndTime { get; }
        public System.TimeSpan Duration { get; }
        public string Phase { get; }
        public double ResidualVoltage { get; }
        public string Unit { get; }
        public List<int> PhaseList { get; }
        public Collection<LocalizedPQEventGridAdapter> SubEvents { get; }

        public PQEventGridAdapter(LocalizedPQMultiphaseEvent evt, int id)
        {
            EventType = evt.EventType;
            StartTime = evt.StartTime;
            EndTime = evt.EndTime;
            Duration = evt.Duration;
            Phase = evt.Phase;
            ResidualVoltage = evt.ResidualVoltage;
            SubEvents = GetLocalizedEvents(evt.ActualEvent.SubEvents);
            Id = id;
            PhaseList = evt.PhaseList;
            Unit = evt.Unit;
        }

        private Collection<LocalizedPQEventGridAdapter> GetLocalizedEvents(IEnumerable<PQ.PQEvent> subEvents)
        {
            // A BindingList, which derives from Collection, so bound grids get ListChanged
            // notifications for the detail rows; the rows are built from the raw
            // ActualEvent.SubEvents, not from localized copies.
            Collection<LocalizedPQEventGridAdapter> list = new BindingList<LocalizedPQEventGridAdapter>();
            foreach (PQ.PQEvent item in subEvents)
            {
                list.Add(new LocalizedPQEventGridAdapter(item));
            }
            return list;
        }
    }
}
