using System.Collections.Generic;
using System.Linq;
using SimplePort = Elsalix.PowerView.Connections.SimplePort;
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.RemoteConfiguration.Rules;
using PowerView.Tests.Updater;
using Xunit;

namespace PowerView.Tests.Instrument
{
    /// <summary>
    /// The PQ110 text protocol of the remote configuration: settings written to the instrument
    /// stand-in over the intranet link are read back unchanged, and the instrument's error reply is reported.
    /// </summary>
    public class RemoteConfigurationTests
    {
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

            var read = NewInstrumentData();
            var answered = new List<string>();
            // The stand-in's memory holds one reply line per code, as the instrument answers its queries.
            using (var memory = new RecordDownloadTests.Memory(110, "AL0001", "CT0007,0,0001,0001,1,Flex,3000A,300A,30A!",
                "CN0001,0,0001,0001,0,Flex,3000A,300A,30A!", "CL0000", "CO10000", "VE00230,110,090,005,0", "SI00000,00000", "VT0001",
                "RE0,0,00,0,0:000000:N0000,N0000,N0000,N0000,00000000,00000000,0000,00000000",
                "IN0,0,00,0000,0,00,0000,0000,00001000", "TR0,0,00000,0000,0000,2000", "WF00,0,0,0000,0000,3000"))
            using (var standIn = new StandInServer("InstrumentSimulator.exe", port => $"\"{memory.Folder}\" {port}"))
            using (var port = RecordDownloadTests.OpenLink(standIn))
            using (var link = new SimplePort(port))
            {
                // As the remote configuration window exchanges each command: send it, wait for a reply
                // or an error, then hand the reply to the protocol.
                string Exchange(IRemoteProtocol protocol)
                {
                    link.Send(protocol.GetCommand());
                    link.WaitUntil(() => protocol.GetParserResult(link.PeekString()).Type != ResultType.NotEnoughData, 10000);
                    return link.GetResponse();
                }

                foreach (var update in ProtocolPackageFactory.CreateFor(written).GetUpdateProtocols())
                {
                    var command = update.GetCommand();
                    var reply = Exchange(update);
                    if (!command.EndsWith("????"))
                        Assert.Equal(ResultType.Success, update.GetParserResult(reply).Type);
                }

                foreach (var query in ProtocolPackageFactory.CreateFor(read).GetQueryProtocols())
                {
                    var reply = Exchange(query);
                    if (query.GetParserResult(reply).Type != ResultType.Success)
                        continue;
                    query.SetResponse(reply);
                    answered.Add(reply.Substring(0, 2));
                }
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
        public void VoltageOnlyHarmonicsWithInterharmonicsOffAreWrittenBackAsRead()
        {
            // The instrument records harmonics of the voltages only ("2") and no interharmonics ("0").
            var data = NewInstrumentData();
            var package = ProtocolPackageFactory.CreateFor(data);
            var query = package.GetQueryProtocols().First(p => p.GetCommand() == "RE????");
            query.SetResponse("RE0,0,00,0,0:000020:N0000,N0000,N0000,N0000,00000000,00000000,0000,00000000");

            var update = package.GetUpdateProtocols().First(p => p.GetCommand().StartsWith("RE"));

            Assert.StartsWith("RE0,0,00,0,0:000020:", update.GetCommand());
        }

        [Fact]
        public void VoltScannerPresetOf120VoltsSetsItsDipAndSwell()
        {
            var data = new Elsalix.PowerView.RemoteConfiguration.VoltScanner.RemoteData { Voltage = Elsalix.PowerView.PQ.VSVoltage.Volt120 };

            Assert.Equal(100f, data.DipVoltageLN);
            Assert.Equal(130f, data.SwellVoltageLN);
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
