using System;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// One event shown on an event chart: its phase, signal level (-2 to 1) and time span.
    /// </summary>
    public interface IEventInfo
    {
        string Name { get; }
        string Description { get; }
        int SignalLevel { get; }
        DateTime Start { get; }
        DateTime Stop { get; }
        int PhaseNo { get; }
    }
}
