/*
 * Holds the start and update commands for the general recorder; both work on
 * RemoteData.Recorders.General. The start protocol sends the fixed string RA0000 and expects it
 * echoed back. The update protocol reuses the query rule but serializes the current settings as
 * its command. Both turn a returned error code into messages chosen by which bits are set.
 */
using System.Text;
using Elsalix.PowerView.RemoteConfiguration.Data.Settings;
using Elsalix.PowerView.RemoteConfiguration.Parser;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.RemoteConfiguration.Data.Recorders;
using Elsalix.PowerView.RemoteConfiguration.Data;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    class GeneralRecorderStartProtocol : StartProtocol<GeneralRecorder>
    {
        public GeneralRecorderStartProtocol(RemoteData setup)
            : base(setup)
        {
        }

        protected override string ActivateCommand
        {
            get { return "RA0000"; }
        }

        protected override GeneralRecorder Instance
        {
            get { return RemoteData.Recorders.General; }
        }

        /// <summary>
        /// Unlike the other error handlers here, these three messages are literal English strings
        /// rather than Localization lookups.
        /// </summary>
        protected override string GetErrorMessage(ErrorInfo info)
        {
            return FlagsToMessageMapper.Map(info.ErrorCode,
                Fmap.Get(1, "recording already in progress"),
                Fmap.Get(2, "memory full"),
                Fmap.Get(4, "invalid start time")
                );
        }
    }

    class GeneralRecorderUpdateProtocol : GeneralRecorderQueryProtocol
    {
        public GeneralRecorderUpdateProtocol(RemoteData setup)
            : base(setup)
        {
        }

        /// <summary>
        /// Sends the whole serialized recorder setup, whereas the inrush and waveform updates trim
        /// a trailing field.
        /// </summary>
        public override string GetCommand()
        {
            return Rule.Serialize(Instance);
        }

        /// <summary>
        /// Fourteen bit keys, from 1 to 8192, cover recording type through memory. A code of 2049,
        /// for example, means bit 1 (recording type) plus bit 2048 (start time).
        /// </summary>
        protected override string GetErrorMessage(ErrorInfo info)
        {
            return FlagsToMessageMapper.Map(info.ErrorCode,
                Fmap.Get(1, Localization.GetString("RemConfErrorRecType")),
                Fmap.Get(2, Localization.GetString("RemConfErrorMemoryType")),
                Fmap.Get(4, Localization.GetString("RemConfErrorIntervalDur")),
                Fmap.Get(8, Localization.GetString("RemConfErrorRecEvents")),
                Fmap.Get(16, Localization.GetString("RemConfErrorRecAlarms")),
                Fmap.Get(32, Localization.GetString("RemConfErrorRecGroups")),
                Fmap.Get(64, Localization.GetString("RemConfErrorRecUH")),
                Fmap.Get(128, Localization.GetString("RemConfErrorRecIH")),
                Fmap.Get(256, Localization.GetString("RemConfErrorRecUIH")),
                Fmap.Get(512, Localization.GetString("RemConfErrorRecIIH")),
                Fmap.Get(1024, Localization.GetString("RemConfErrorRecChannels")),
                Fmap.Get(2048, Localization.GetString("RemConfErrorRecStartTime")),
                Fmap.Get(4096, Localization.GetString("RemConfErrorRecDuration")),
                Fmap.Get(8192, Localization.GetString("RemConfErrorRecMemory"))
            );
        }
    }
}
