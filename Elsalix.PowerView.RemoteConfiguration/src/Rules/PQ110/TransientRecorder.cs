/*
 * Holds the transient recorder's start and update protocols, both working on
 * RemoteData.Recorders.Transient. Start sends TA0000, and update serializes the settings through
 * the inherited query rule.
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
    public class TransientRecorderStartProtocol : StartProtocol<TransientRecorder>
    {
        public TransientRecorderStartProtocol(RemoteData data)
            : base(data)
        {
        }

        protected override string ActivateCommand
        {
            get { return "TA0000"; }
        }

        protected override TransientRecorder Instance
        {
            get { return RemoteData.Recorders.Transient; }
        }

        /// <summary>
        /// Bit 1 reports a recording in progress and bit 2 a memory or parameter problem; a code of
        /// 3 carries both.
        /// </summary>
        protected override string GetErrorMessage(ErrorInfo info)
        {
            return FlagsToMessageMapper.Map(info.ErrorCode,
                Fmap.Get(1, Localization.GetString("RemConfErrorRecordingInProgress")),
                Fmap.Get(2, Localization.GetString("RemConfErrorMemoryOrParams"))
            );
        }
    }

    public class TransientRecorderUpdateProtocol : TransientRecorderQueryProtocol
    {
        public TransientRecorderUpdateProtocol(RemoteData data)
            : base(data)
        {
        }

        public override string GetCommand()
        {
            var msg = Rule.Serialize(Instance);
            // Drops the last five characters of the serialized setup, so the trailing part of the
            // query pattern is not sent back to the instrument.
            return msg.Substring(0, msg.Length - 5);
        }
    }
}
