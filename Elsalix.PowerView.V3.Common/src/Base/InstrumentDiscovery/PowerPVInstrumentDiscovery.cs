/*
 * Detects a PowerPV instrument by listening to raw port data and feeding it to a VerCmd until the
 * command reports it is finished. The bytes to send come from that same VerCmd, and Initialize
 * only subscribes to DataReceived. Once the reply is finished, its success argument goes to the
 * instrument factory, and the resulting PQInstrument is reported through ModelDetected.
 */
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Commands;
using System;

namespace Elsalix.PowerView.V3.Common.Base.InstrumentDiscovery
{
    public class PowerPVInstrumentDiscovery : IInstrumentDiscovery
    {
        private readonly PortWrapper _port;
        private bool _instrumentDetected;
        /// <summary>
        /// One VerCmd per instance supplies both the outgoing command and the parsing of its reply.
        /// </summary>
        private readonly VerCmd _verCmd;
        private readonly IInstrumentFactory _instrumentFactory;

        public event EventHandler<InstrumentDetectedEventArgs> ModelDetected;

        public event EventHandler<ParsingErrorEventArgs> ParsingError;

        public PowerPVInstrumentDiscovery(PortWrapper port, IInstrumentFactory instrumentFactory)
        {
            _instrumentFactory = instrumentFactory;
            _port = port;
            _verCmd = new VerCmd();
        }

        private void OnModelDetected(InstrumentDetectedEventArgs e)
        {
            ModelDetected?.Invoke(this, e);
        }

        public void OnParsingError(ParsingErrorEventArgs e)
        {
            ParsingError?.Invoke(this, e);
        }

        public void Initialize()
        {
            _port.DataReceived += _port_DataReceived;
        }

        private void _port_DataReceived(object sender, DataReceivedEventArgs e)
        {
            // The flag is never reset, so after the first detection every further chunk returns
            // here and ModelDetected fires at most once per instance.
            if (_instrumentDetected) return;

            _verCmd.HandleReceivedBytes(e.DataReceived);

            // A reply can span several DataReceived chunks, and nothing is reported until VerCmd
            // says it is finished.
            if (!_verCmd.IsFinished())
                return;

            // Set before the factory call, so data arriving while the instrument is built is
            // ignored.
            _instrumentDetected = true;

            PQInstrument i = _instrumentFactory.Create(_verCmd.GetSuccessArgument());
            OnModelDetected(new InstrumentDetectedEventArgs(new PowerPVInstrumentProperties(i)));
        }

        public byte[] DetectionString {
            get { return _verCmd.GetCommand(); }
        }
        public int DetectionTimeoutMs { get { return 5000; } }
        public void EndDetection()
        {
            _port.DataReceived -= _port_DataReceived;
        }

        public bool SupportsThisConnectionType(PortWrapper portWrapper)
        {
            // Serial, TCP and intranet ports are accepted; any other wrapper type is rejected.
            return portWrapper is SerialPortWrapper || portWrapper is TcpPortWrapper || portWrapper is IntranetPortWrapper;
        }

    }
}
