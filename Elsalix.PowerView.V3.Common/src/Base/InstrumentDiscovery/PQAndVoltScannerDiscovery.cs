/*
 * Runs two discovery helpers on one port and relays their events as its own. On Initialize, the
 * volt scanner helper is subscribed and started only when the port is a SerialPortWrapper, while
 * the PowerPQ helper is subscribed and started for every port. Detections and parsing errors from
 * either helper surface through the same ModelDetected and ParsingError events, with this object
 * as sender, so a subscriber cannot tell from the sender which helper raised them. EndDetection
 * stops both helpers and then removes the relay handlers.
 */
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;
using System;
using System.Text;

namespace Elsalix.PowerView.V3.Common.Base.InstrumentDiscovery
{
    public class PQAndVoltScannerDiscovery : IInstrumentDiscovery
    {
        private readonly PortWrapper _port;
        private readonly IInstrumentDiscovery _voltScannerInstrumentDiscovery;
        private readonly IInstrumentDiscovery _powerPQInstrumentDiscovery;

        public event EventHandler<InstrumentDetectedEventArgs> ModelDetected;

        public event EventHandler<ParsingErrorEventArgs> ParsingError;

        /// <summary>
        /// Both helpers are created over the same port here, but neither listens until Initialize
        /// runs.
        /// </summary>
        public PQAndVoltScannerDiscovery(PortWrapper port)
        {
            _port = port;
            _powerPQInstrumentDiscovery = new PowerPQInstrumentDiscovery(_port);
            _voltScannerInstrumentDiscovery = new VoltScannerInstrumentDiscovery(_port);
        }

        public void Initialize()
        {
            // Volt scanner discovery needs a serial port, because it toggles the RTS and DTR lines
            // on it.
            if (_port is SerialPortWrapper)
            {
                _voltScannerInstrumentDiscovery.ModelDetected += _voltScannerInstrumentDiscovery_ModelDetected;
                _voltScannerInstrumentDiscovery.ParsingError += _voltScannerInstrumentDiscovery_ParsingError;
                _voltScannerInstrumentDiscovery.Initialize();
            }

            _powerPQInstrumentDiscovery.ModelDetected += _powerPQInstrumentDiscovery_ModelDetected;
            _powerPQInstrumentDiscovery.ParsingError += _powerPQInstrumentDiscovery_ParsingError;
            _powerPQInstrumentDiscovery.Initialize();
        }

        private void _powerPQInstrumentDiscovery_ParsingError(object sender, ParsingErrorEventArgs e)
        {
            OnParsingError(e);
        }

        private void _powerPQInstrumentDiscovery_ModelDetected(object sender, InstrumentDetectedEventArgs e)
        {
            OnModelDetected(e);
        }

        private void _voltScannerInstrumentDiscovery_ParsingError(object sender, ParsingErrorEventArgs e)
        {
            OnParsingError(e);
        }

        private void _voltScannerInstrumentDiscovery_ModelDetected(object sender, InstrumentDetectedEventArgs e)
        {
            OnModelDetected(e);
        }

        /// <summary>
        /// The volt scanner helper is ended even when Initialize skipped it. Removing a handler
        /// that was never added is a no-op for C# events.
        /// </summary>
        public void EndDetection()
        {
            _voltScannerInstrumentDiscovery.EndDetection();
            _powerPQInstrumentDiscovery.EndDetection();
            _voltScannerInstrumentDiscovery.ModelDetected -= _voltScannerInstrumentDiscovery_ModelDetected;
            _voltScannerInstrumentDiscovery.ParsingError -= _voltScannerInstrumentDiscovery_ParsingError;
            _powerPQInstrumentDiscovery.ModelDetected -= _powerPQInstrumentDiscovery_ModelDetected;
            _powerPQInstrumentDiscovery.ParsingError -= _powerPQInstrumentDiscovery_ParsingError;
        }

        /// <summary>
        /// The same single ASCII "W" byte that both helpers report as their detection string.
        /// </summary>
        public byte[] DetectionString
        {
            get { return Encoding.ASCII.GetBytes("W"); }
        }
        public int DetectionTimeoutMs { get { return 5000; } }

        /// <summary>
        /// Accepts every port type; the serial-only part is decided inside Initialize.
        /// </summary>
        public bool SupportsThisConnectionType(PortWrapper portWrapper)
        {
            return true;
        }

        /// <summary>
        /// Copies the delegate first, so a handler removed on another thread between the check and
        /// the call cannot cause a null invocation.
        /// </summary>
        public void OnModelDetected(InstrumentDetectedEventArgs e)
        {
            var handler = ModelDetected;
            if (handler != null) handler(this, e);
        }
        public void OnParsingError(ParsingErrorEventArgs e)
        {
            var handler = ParsingError;
            if (handler != null) handler(this, e);
        }

    }
}
