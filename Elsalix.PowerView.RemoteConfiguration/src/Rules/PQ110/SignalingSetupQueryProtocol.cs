/*
 * Maps the signaling reply (prefix "SI") onto Settings.Signaling as two frequencies, each a
 * fixed-point value with resolution 1. The update subclass serializes Instance through this same
 * rule.
 */
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.RemoteConfiguration.Data.Settings;
using Elsalix.PowerView.RemoteConfiguration.Parser;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    internal class SignalingSetupQueryProtocol : RemoteProtocol<SignalingSetup>
    {
        public SignalingSetupQueryProtocol(RemoteData setup)
            : base(setup) { }

        protected override ParserRule<SignalingSetup> CreateRule()
        {
            // Freq1 fills the first slot and Freq2 the second, matching error bits 1 and 2 in the
            // update subclass.
            return new ParserRule<SignalingSetup>(Name,
                                                  "SI{5},{5}",
                                                  Map.Field("Freq1").FixedPoint(1),
                                                  Map.Field("Freq2").FixedPoint(1)
            );
        }

        protected override SignalingSetup Instance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return RemoteData.Settings.Signaling; }
        }
    }
}
