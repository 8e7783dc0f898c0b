/*
 * Reuses the clamp rule and parsing of ClampSetupQueryProtocol for the second clamp set. Only the
 * command prefix ("CN" instead of "CT") and the target (Settings.ClampsN) change.
 */
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.RemoteConfiguration.Data.Settings;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    internal class ClampNSetupQueryProtocol : ClampSetupQueryProtocol
    {
        public ClampNSetupQueryProtocol(RemoteData setup)
            : base(setup) { }

        protected override string ClampCommand
        {
            get { return "CN"; }
        }

        protected override ClampSetup Instance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return RemoteData.Settings.ClampsN; }
        }
    }
}
