/*
 * Reads the alarm setup. The reply pattern 'AL000{1}' carries one Status value, which SetResponse
 * stores in RemoteData.Settings.Alarms. GetCommand is not overridden, so the base query command is
 * sent: the pattern's first two characters plus '????'.
 */
using Elsalix.PowerView.RemoteConfiguration.Data.Settings;
using Elsalix.PowerView.RemoteConfiguration.Parser;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.RemoteConfiguration.Data;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    class AlarmSetupQueryProtocol : RemoteProtocol<AlarmSetup>
    {
        public AlarmSetupQueryProtocol(RemoteData setup)
            : base(setup)
        {
        }

        protected override ParserRule<AlarmSetup> CreateRule()
        {
            return new ParserRule<AlarmSetup>(Name,
                "AL000{1}",
                Map.Field("Status"));
        }

        protected override AlarmSetup Instance
        {
            get { return RemoteData.Settings.Alarms; }
        }
    }
}
