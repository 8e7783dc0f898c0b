/*
 * Defines the waveform recorder's query, update and start protocols over
 * RemoteData.Recorders.Waveform. The query rule reads a 'WF' reply of six fields: a channel mask
 * parsed through a nested two-character hex rule, trigger, trigger mode, then three hex lengths.
 * Update serializes the same rule minus its last field. Start sends WA0000 and maps error bit 1 to
 * a localized message.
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
    public class WaveformRecorderStartProtocol : StartProtocol<WaveformRecorder>
    {
        public WaveformRecorderStartProtocol(RemoteData data)
            : base(data)
        {
        }

        protected override string ActivateCommand
        {
            get { return "WA0000"; }
        }

        protected override WaveformRecorder Instance
        {
            get { return RemoteData.Recorders.Waveform; }
        }

        protected override string GetErrorMessage(ErrorInfo info)
        {
            return FlagsToMessageMapper.Map(info.ErrorCode,
                Fmap.Get(1, Localization.GetString("RemConfErrorMemoryOrParams"))
            );
        }
    }


    public class WaveformRecorderUpdateProtocol : WaveformRecorderQueryProtocol
    {
        public WaveformRecorderUpdateProtocol(RemoteData data)
            : base(data)
        {
        }

        public override string GetCommand()
        {
            var msg = Rule.Serialize(Instance);
            // The pattern ends ',{4}' for MaxBufferLength; if that field is written at four
            // characters, removing five characters drops the comma and the field.
            return msg.Substring(0, msg.Length - 5);
        }
    }

    public class WaveformRecorderQueryProtocol : RemoteProtocol<WaveformRecorder>
    {
        public WaveformRecorderQueryProtocol(RemoteData data)
            : base(data)
        {
        }

        protected override ParserRule<WaveformRecorder> CreateRule()
        {
            // Built anew on each CreateRule call; with the default rule caching, that happens once
            // per protocol instance.
            var channelParser = new ParserRule<ChannelSelection>("ChannelSelection", "{2}",
                Map.Field("Flags").Hex<byte>());

            // The field order must match the placeholders, because the update's trimming relies on
            // MaxBufferLength being last.
            var rule = new ParserRule<WaveformRecorder>(Name, "WF{2},{1},{1},{4},{4},{4}",
                Map.Field("RecordedChannels").Using(channelParser),
                Map.Field("Trigger"),
                Map.Field("TriggerMode"),
                Map.Field("StoreBufferLen").Hex(),
                Map.Field("PretriggerLen").Hex(),
                Map.Field("MaxBufferLength").Hex());

            return rule;
        }

        protected override WaveformRecorder Instance
        {
            get { return RemoteData.Recorders.Waveform; }
        }
    }
}
