using System.Collections.Generic;
using System.ComponentModel;
using Elsalix.PowerView.Analyzer;
using Elsalix.PowerView.Analyzer.RemoteConfiguration;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.RemoteConnection;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Commands.Batch;
using Elsalix.PowerView.V3.Common.Enumeration;
using Xunit;

namespace PowerView.Tests.Analyzer.Instrument
{
    /// <summary>
    /// Rules the instrument windows rest on: the V3 recorder is triggered only while it waits for
    /// a trigger, and a detected instrument keeps one stored entry per serial number; the legacy settings
    /// sheet shows each group of settings by its values.
    /// </summary>
    public class InstrumentWindowRulesTests
    {
        /// <summary>
        /// Plays the instrument's side of the text protocol: answers each command the batch queues
        /// and runs the command's callbacks, as the batch does with a real reply.
        /// </summary>
        private class RecorderPeer : IEnqueueCommand
        {
            public string TransientStatus = "1";
            public readonly List<string> Sent = new List<string>();

            public void Enqueue(ICommand command)
            {
                var text = command.GetCommandString();
                Sent.Add(text);
                var reply = text.StartsWith("~RECORDERS_STATUS") ? $"RECORDERS_STATUS;0;0;{TransientStatus};0\n\r" : "SER0\n\r";
                command.HandleReceivedBytes(System.Text.Encoding.ASCII.GetBytes(reply));
                command.TriggerFinishCallbacks();
            }
        }

        private static TriggerRecorderController NewTrigger(RecorderPeer peer)
        {
            return new TriggerRecorderController(peer, new TransientRecorderStatus(),
                new RecorderStatusCommandProvider(new FileVersion(5, 1)), new RecorderTriggerCommandFactory(RecorderType.Transients));
        }

        [Fact]
        public void TransientRecorderIsTriggeredOnlyWhileWaitingForTrigger()
        {
            var waiting = new RecorderPeer { TransientStatus = "1" };
            RecorderStatusInfo after = null;
            var trigger = NewTrigger(waiting);
            trigger.FinishedCallbackSuccess = status => after = status;
            trigger.Start();
            Assert.Contains(waiting.Sent, c => c.StartsWith("~RECORDER;TRIG;"));
            Assert.NotNull(after);

            var stopped = new RecorderPeer { TransientStatus = "0" };
            TriggerRecorderControllerErrorParams error = null;
            trigger = NewTrigger(stopped);
            trigger.FinishedCallbackError = e => error = e;
            trigger.Start();
            Assert.DoesNotContain(stopped.Sent, c => c.StartsWith("~RECORDER;TRIG;"));
            Assert.Equal(TriggerRecorderControllerErrorParams.ErrorInfoEnum.INVALID_STATE_BEFORE, error.ErrorInfo);
        }

        /// <summary>
        /// The memory card refuses to open the settings file, so the settings are never written: the
        /// recorder is not started and the start ends with an error.
        /// </summary>
        [Fact]
        public void RecorderIsNotStartedWhenItsSettingsCannotBeWritten()
        {
            var queue = new Queue<ICommand>();
            var start = new StartRecorderController(new WriteSettingsBatch(queue, () => new Elsalix.PowerView.V3.Common.Xml.Header.Project(), 1),
                new TransientRecorderStatus(), new RecorderStatusCommandProvider(new FileVersion(5, 1)), new RecorderStartCommandFactory(RecorderType.Transients));
            StartRecorderControllerErrorParams error = null;
            start.FinishedCallbackError = e => error = e;
            var sent = new List<string>();
            start.Start();
            while (queue.Count > 0)
            {
                var command = queue.Dequeue();
                var text = command.GetCommandString();
                sent.Add(text);
                var reply = text.StartsWith("~RECORDERS_STATUS") ? "RECORDERS_STATUS;0;0;0;0" : text.StartsWith("~RECORDER;") ? "SER0"
                    : text.StartsWith("~SD;F_OPEN;") ? "ERROR;0x01" : "ERROR";
                command.HandleReceivedBytes(System.Text.Encoding.ASCII.GetBytes(reply + "\n\r"));
                command.TriggerFinishCallbacks();
            }

            Assert.DoesNotContain(sent, c => c.StartsWith("~RECORDER;START;"));
            Assert.Equal(StartRecorderControllerErrorParams.ErrorInfoEnum.SETTINGS_NOT_WRITTEN, error.ErrorInfo);
        }

        [Fact]
        public void DetectedInstrumentKeepsOneEntryPerSerialNumber()
        {
            var stored = new List<KnownInstrument> { new KnownInstrument { SerialNumber = "12345", Notify = false } };
            var manager = new KnownInstrumentsManager(stored);

            Assert.False(manager.GetInstrument("12345").Notify);
            Assert.Null(manager.GetInstrument("99999"));

            manager.UpdateInstrument(new KnownInstrument { SerialNumber = "12345", Notify = true });
            manager.UpdateInstrument(new KnownInstrument { SerialNumber = "99999" });

            Assert.Equal(2, stored.Count);
            Assert.True(manager.GetInstrument("12345").Notify);
        }

        [Fact]
        public void LegacySettingsSheetShowsEachGroupByItsValues()
        {
            var settings = new Elsalix.PowerView.RemoteConfiguration.Data.SettingsData();
            settings.Voltage.VT = 20;
            RemoteSetupView.ExpandNestedSettings(settings);

            var voltage = TypeDescriptor.GetProperties(settings)["Voltage"];
            Assert.True(voltage.Converter.GetPropertiesSupported());
            Assert.Equal("VT 20", voltage.Converter.ConvertToString(settings.Voltage));
        }
    }
}
