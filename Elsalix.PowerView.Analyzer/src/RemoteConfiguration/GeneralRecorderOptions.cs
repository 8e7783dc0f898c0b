using System.Collections.Generic;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    /// <summary>
    /// The options of the general recorder's basic settings section: events, alarms, signalling.
    /// </summary>
    public class GeneralRecorderOptions : GeneralRecorderOptionsBase
    {
        protected override IEnumerable<KeyValuePair<string, string>> Options => new Dictionary<string, string>
        {
            { "General_IncludeEvents", "Events" },
            { "General_IncludeAlarms", "Alarms" },
            { "General_IncludeSignalling", "Signalling" },
        };
    }
}
