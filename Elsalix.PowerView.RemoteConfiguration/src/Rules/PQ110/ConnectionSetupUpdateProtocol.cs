/*
 * Turns the connection-setup query into a write. It reuses the inherited rule and Instance, but
 * GetCommand serializes the current Instance, so the outgoing command carries the values to store
 * on the instrument. A rejected write returns a numeric code, which GetErrorMessage turns into
 * localized text.
 */
using System.Text;
using Elsalix.PowerView.RemoteConfiguration.Data.Settings;
using Elsalix.PowerView.RemoteConfiguration.Parser;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.RemoteConfiguration.Data;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    class ConnectionSetupUpdateProtocol : ConnectionSetupQueryProtocol
    {
        public ConnectionSetupUpdateProtocol(RemoteData setup)
            : base(setup)
        {
        }

        public override string GetCommand()
        {
            return Rule.Serialize(Instance);
        }

        /// <summary>
        /// The keys are single bits from 1 to 64, so one code can report several problems; a code
        /// of 6, for example, holds bit 2 (voltage range) and bit 4 (current range).
        /// </summary>
        protected override string GetErrorMessage(ErrorInfo info)
        {
            return FlagsToMessageMapper.Map(info.ErrorCode,
                Fmap.Get(1, Localization.GetString("RemConfErrorSysFreq")),
                Fmap.Get(2, Localization.GetString("RemConfErrorVoltRange")),
                Fmap.Get(4, Localization.GetString("RemConfErrorCurrRange")),
                Fmap.Get(8, Localization.GetString("RemConfErrorWiringConf")),
                Fmap.Get(16, Localization.GetString("RemConfErrorSyncChan")),
                Fmap.Get(32, Localization.GetString("RemConfErrorCannotChange")),
                Fmap.Get(64, Localization.GetString("RemConfErrorRecActive"))
            );
        }
    }
}
