/*
 * Defines the inrush recorder's query, update and start protocols, all of which read and write
 * RemoteData.Recorders.Inrush. The query rule parses an 'IN' reply of nine comma-separated fields;
 * two of them are channel masks, read through a nested two-character hex rule. The update
 * serializes that same rule and trims its tail, and the start sends IA0000.
 */
using System;
using System.Text;
using Elsalix.PowerView.RemoteConfiguration.Data.Settings;
using Elsalix.PowerView.RemoteConfiguration.Parser;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.RemoteConfiguration.Data.Recorders;
using Elsalix.PowerView.RemoteConfiguration.Data;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    public class InrushRecorderStartProtocol : StartProtocol<InrushRecorder>
    {
        public InrushRecorderStartProtocol(RemoteData data)
            : base(data)
        {
        }

        protected override string ActivateCommand
        {
            get { return "IA0000"; }
        }

        protected override InrushRecorder Instance
        {
            get { return RemoteData.Recorders.Inrush; }
        }

        protected override string GetErrorMessage(ErrorInfo info)
        {
            return FlagsToMessageMapper.Map(info.ErrorCode,
                Fmap.Get(1, Localization.GetString("RemConfErrorRecordingInProgress")),
                Fmap.Get(2, Localization.GetString("RemConfErrorTriggerProblem")),
                Fmap.Get(4, Localization.GetString("RemConfErrorNumberOfRecords"))
                );
        }
    }

    public class InrushRecorderUpdateProtocol : InrushRecorderQueryProtocol
    {
        public InrushRecorderUpdateProtocol(RemoteData data)
            : base(data)
        {
        }

        /// <summary>
        /// Serialize follows the query pattern, which ends ',{8}' for MaxBufferLength. If that
        /// field is written at eight characters, cutting 9 characters removes the comma and the
        /// field, so the command carries only the first eight fields.
        /// </summary>
        public override string GetCommand()
        {
            var msg = Rule.Serialize(Instance);
            return msg.Substring(0, msg.Length - 9);
        }
    }

    public class InrushRecorderQueryProtocol : RemoteProtocol<InrushRecorder>
    {
        public InrushRecorderQueryProtocol(RemoteData data)
            : base(data)
        {
        }

        protected override ParserRule<InrushRecorder> CreateRule()
        {
            // Used by both RecordedChannels and TriggerChannels: each is two hex characters parsed
            // into the ChannelSelection Flags byte.
            var channelParser = new ParserRule<ChannelSelection>("ChannelSelection", "{2}",
                Map.Field("Flags").Hex<byte>());

            // The Map entries below fill the placeholders in order, so adding or moving a field
            // means changing the pattern and the list together.
            return new ParserRule<InrushRecorder>(Name, "IN{1},{1},{2},{4},{1},{2},{4},{4},{8}",
                Map.Field("IntervalTime"),
                Map.Field("TriggerMode"),
                Map.Field("RecordedChannels").Using(channelParser),
                Map.Field("TriggerLevelPercent").FixedPoint(1),
                Map.Field("TriggerDirection"),
                Map.Field("TriggerChannels").Using(channelParser),
                Map.Field("BufferLengthIp").Hex(),
                Map.Field("PretriggerLengthIp").Hex(),
                Map.Field("MaxBufferLength").Hex());
        }

        protected override InrushRecorder Instance
        {
            get { return RemoteData.Recorders.Inrush; }
        }
    }
}
