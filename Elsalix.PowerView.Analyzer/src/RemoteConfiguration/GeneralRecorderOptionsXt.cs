using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    /// <summary>
    /// The options of the XT instruments' settings section, which also holds the 200 ms intervals,
    /// harmonics, transients, inrush and rapid voltage changes.
    /// </summary>
    public class GeneralRecorderOptionsXt : GeneralRecorderOptionsBase
    {
        public GeneralRecorderOptionsXt(PVInstrument instrument, FileVersion fileVersion)
        {
        }

        protected override IEnumerable<KeyValuePair<string, string>> Options => new Dictionary<string, string>
        {
            { "General_IncludeEvents", "Events" },
            { "General_IncludeAlarms", "Alarms" },
            { "General_IncludeSignalling", "Signalling" },
            { "General_Include200msUif", "200 ms intervals" },
            { "General_IncludeHarmonics", "Harmonics" },
            { "General_IncludeTransient", "Transients" },
            { "General_IncludeInrush", "Inrush" },
            { "General_IncludeRvc", "Rapid voltage changes" },
        };
    }
}
