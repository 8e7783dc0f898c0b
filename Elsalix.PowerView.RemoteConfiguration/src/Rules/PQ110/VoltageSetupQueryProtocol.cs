/*
 * Maps the voltage setup reply, "VT" followed by a single hexadecimal field, onto the VT property
 * of Settings.Voltage.
 */
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.RemoteConfiguration.Data.Settings;
using Elsalix.PowerView.RemoteConfiguration.Parser;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    internal class VoltageSetupQueryProtocol : RemoteProtocol<VoltageSetup>
    {
        public VoltageSetupQueryProtocol(RemoteData setup)
            : base(setup) { }

        protected override ParserRule<VoltageSetup> CreateRule()
        {
            return new ParserRule<VoltageSetup>(Name,
                                                "VT{4}",
                                                Map.Field("VT").Hex()
            );
        }

        /// <summary>
        /// Reads through RemoteData on each access, so it targets whatever Voltage object the
        /// settings hold at the time of the call.
        /// </summary>
        protected override VoltageSetup Instance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return RemoteData.Settings.Voltage; }
        }
    }
}
