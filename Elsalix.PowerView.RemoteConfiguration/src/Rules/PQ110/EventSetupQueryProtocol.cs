/*
 * Maps the event threshold reply (prefix "VE") onto Settings.Events: nominal voltage, swell, dip
 * and interruption percentages as fixed-point values, plus a global enable flag. The nominal
 * voltage resolution depends on the connection's voltage range, so the rule is rebuilt rather than
 * cached.
 */
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.RemoteConfiguration.Parser;
using EventSetup = Elsalix.PowerView.RemoteConfiguration.Data.Settings.EventSetup;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    internal class EventSetupQueryProtocol : RemoteProtocol<EventSetup>
    {
        public EventSetupQueryProtocol(RemoteData setup)
            : base(setup) { }

        protected override ParserRule<EventSetup> CreateRule()
        {
            // A VoltageRange of 2 gives a resolution of 2; any other value gives 1.
            int resolution = RemoteData.Settings.Connection.VoltageRange == 2 ? 2 : 1;

            return new ParserRule<EventSetup>(Name,
                                              "VE{5},{3},{3},{3},{1}",
                                              Map.Field("NominalVoltage").FixedPoint(resolution),
                                              Map.Field("SwellPercent").FixedPoint(1),
                                              Map.Field("DipPercent").FixedPoint(1),
                                              Map.Field("IntPercent").FixedPoint(1),
                                              Map.Field("GlobalEnable").Bool()
            );
        }

        /// <summary>
        /// CreateRule reads VoltageRange, so a reused rule would keep the resolution chosen when it
        /// was first built.
        /// </summary>
        protected override bool ShouldCacheRule { get { return false; } }

        protected override EventSetup Instance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return RemoteData.Settings.Events; }
        }
    }
}
