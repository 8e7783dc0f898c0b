using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Event filters of the events table (a node's event list leaves out the types in its
    /// filter): None keeps every event; EnergyAnalyzerAreas leaves out the instrument's own
    /// service records (actions, limit and reference changes, tracking, system groups), which
    /// are shown only when the settings ask for native events.
    /// </summary>
    internal static class NativeServiceEvents
    {
        public const EventType None = EventType.Unknown;

        public const EventType EnergyAnalyzerAreas =
            EventType.SystemGroup | EventType.ReferenceValueChanged | EventType.DipLimitChanged |
            EventType.SwellLimitChanged | EventType.InterruptLimitChanged | EventType.ActionStart |
            EventType.ActionEnd | EventType.Tracking;
    }
}
