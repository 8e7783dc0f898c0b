using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.RemoteConfiguration.Rules;
using Xunit;

namespace PowerView.Tests.Instrument
{
    /// <summary>
    /// The PQ110 text protocol of the remote configuration: settings written to an instrument are
    /// read back unchanged, and the instrument's error reply is reported.
    /// </summary>
    public class RemoteConfigurationTests
    {
        /// <summary>
        /// Answers an update with its whole new setting (the update plus the read-only fields it
        /// holds, such as the maximum buffer length) and a "XX????" query with the setting.
        /// </summary>
        private class Pq110Memory
        {
            private readonly Dictionary<string, string> _settings = new Dictionary<string, string>
            {
                { "IN", "IN0,0,00,0000,0,00,0000,0000,00001000" },
                { "TR", "TR0,0,00000,0000,0000,2000" },
                { "WF", "WF00,0,0,0000,0000,3000" },
            };

            public string Exchange(string command)
            {
                var code = command.Substring(0, 2);
                _settings.TryGetValue(code, out var setting);
                if (command.EndsWith("????"))
                    return setting;
                return _settings[code] = setting != null && setting.Length > command.Length ? command + setting.Substring(command.Length) : command;
            }
        }

        private static RemoteData NewInstrumentData()
        {
            var data = new RemoteData();
            data.Settings.InstrumentInfo.FwVersion = 112;
            return data;
        }

        [Fact]
        public void WrittenConfigurationIsReadBack()
        {
            var written = NewInstrumentData();
            written.Settings.Alarms.Status = 1;
            written.Settings.Connection.VoltageRange = 2;
            written.Settings.Connection.SystemFrequency = 1;
            written.Settings.Events.NominalVoltage = 110.5f;
            written.Settings.Events.DipPercent = 12.5f;
            written.Settings.Signaling.Freq1 = 316.7f;
            written.Recorders.General.IpTimeIdx = 7;
            written.Recorders.General.Items.Flicker = true;
            written.Recorders.General.Items.Harmonics = true;
            written.Recorders.General.StartTimeUnix = 0x5F000000;
            written.Recorders.Inrush.TriggerLevelPercent = 20.5f;
            written.Recorders.Inrush.TriggerChannels.Flags = 0x0A;
            written.Recorders.Transient.TriggerValueDV = 12.25f;
            written.Recorders.Waveform.PretriggerLen = 0x123;

            var instrument = new Pq110Memory();
            foreach (var update in ProtocolPackageFactory.CreateFor(written).GetUpdateProtocols())
            {
                var command = update.GetCommand();
                var reply = instrument.Exchange(command);
                if (!command.EndsWith("????") && !command.StartsWith("C"))
                    Assert.Equal(ResultType.Success, update.GetParserResult(reply).Type);
            }

            var read = NewInstrumentData();
            var answered = new List<string>();
            foreach (var query in ProtocolPackageFactory.CreateFor(read).GetQueryProtocols())
            {
                var reply = instrument.Exchange(query.GetCommand());
                if (reply == null || query.GetParserResult(reply).Type != ResultType.Success)
                    continue;
                query.SetResponse(reply);
                answered.Add(reply.Substring(0, 2));
            }

            Assert.Subset(new HashSet<string>(answered), new HashSet<string> { "AL", "CO", "VE", "SI", "RE", "IN", "TR", "WF" });
            Assert.Equal(1, read.Settings.Alarms.Status);
            Assert.Equal(2, read.Settings.Connection.VoltageRange);
            Assert.Equal(110.5f, read.Settings.Events.NominalVoltage);
            Assert.Equal(12.5f, read.Settings.Events.DipPercent);
            Assert.Equal(316.7f, read.Settings.Signaling.Freq1, 3);
            Assert.Equal(7, read.Recorders.General.IpTimeIdx);
            Assert.True(read.Recorders.General.Items.Flicker && read.Recorders.General.Items.Harmonics);
            Assert.False(read.Recorders.General.Items.Power);
            Assert.Equal(0x5F000000u, read.Recorders.General.StartTimeUnix);
            Assert.Equal(20.5f, read.Recorders.Inrush.TriggerLevelPercent);
            Assert.Equal(0x0A, read.Recorders.Inrush.TriggerChannels.Flags);
            Assert.Equal(12.25f, read.Recorders.Transient.TriggerValueDV);
            Assert.Equal(0x123, read.Recorders.Waveform.PretriggerLen);
            Assert.Equal(0x1000, read.Recorders.Inrush.MaxBufferLength);
        }

        [Fact]
        public void ErrorReplyGivesTheErrorCode()
        {
            var data = NewInstrumentData();
            var connection = ProtocolPackageFactory.CreateFor(data).GetUpdateProtocols().First(p => p.GetCommand().StartsWith("CO"));

            var result = connection.GetParserResult("CO:err0006");

            Assert.Equal(ResultType.SpecificError, result.Type);
            Assert.Equal(6, result.Code);
        }

        [Fact]
        public void InstrumentBelowFirmware110IsRefused()
        {
            Assert.Throws<System.ArgumentException>(() => ProtocolPackageFactory.CreateFor(new RemoteData()));
        }
    }
}
