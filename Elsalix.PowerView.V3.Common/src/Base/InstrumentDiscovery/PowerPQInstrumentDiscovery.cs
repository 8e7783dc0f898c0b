/*
 * Detects a PowerPQ instrument by running a ModelParser over the port and re-raising its
 * ModelDetected and ParsingError events as this object's own. Initialize creates a fresh parser,
 * attaches handlers and only then starts detection. EndDetection and Dispose both come down to
 * detaching those handlers from the current parser.
 */
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Instrument.Instruments;
using System;
using System.Text;

namespace Elsalix.PowerView.V3.Common.Base.InstrumentDiscovery
{
    public class PowerPQInstrumentDiscovery : IInstrumentDiscovery
    {
        private readonly PortWrapper _port;
        private ModelParser _powerQDetection;

        public event EventHandler<InstrumentDetectedEventArgs> ModelDetected;

        public event EventHandler<ParsingErrorEventArgs> ParsingError;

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

        public PowerPQInstrumentDiscovery(PortWrapper port)
        {
            _port = port;
        }

        public void Initialize()
        {
            // Each Initialize call builds a new parser and replaces the field's reference to any
            // earlier one.
            _powerQDetection = new ModelParser(_port);
            AttachPQHandlers();
            // Handlers are attached before detection starts, so a detection or error raised during
            // the start reaches subscribers.
            _powerQDetection.StartInstrumentDetection();
        }

        private void DetachPQHandlers()
        {
            // Reads the field into a local and returns early when Initialize has not yet created a
            // parser, so EndDetection before Initialize does nothing.
            IModelParser powerQDetection = _powerQDetection;
            if (powerQDetection == null) return;
            powerQDetection.ModelDetected -= pqDetect_ModelDetected;
            powerQDetection.ParsingError -= pqDetect_ParsingError;
        }

        private void AttachPQHandlers()
        {
            // Same null guard as in DetachPQHandlers, though Initialize always sets the field just
            // before this call.
            IModelParser powerQDetection = _powerQDetection;
            if (powerQDetection == null) return;
            powerQDetection.ModelDetected += pqDetect_ModelDetected;
            powerQDetection.ParsingError += pqDetect_ParsingError;
        }

        private void pqDetect_ParsingError(object sender, ParsingErrorEventArgs e)
        {
            OnParsingError(e);
        }

        private void pqDetect_ModelDetected(object sender, InstrumentDetectedEventArgs e)
        {
            OnModelDetected(e);
        }

        public byte[] DetectionString {
            get { return Encoding.ASCII.GetBytes("W"); }
        }
        public int DetectionTimeoutMs { get { return 5000; } }
        public void EndDetection()
        {
            Dispose();
        }

        public bool SupportsThisConnectionType(PortWrapper portWrapper)
        {
            return true; //Any
        }

        /// <summary>
        /// Only unsubscribes from the parser's events; the parser object itself is left as it is.
        /// </summary>
        public void Dispose()
        {
            DetachPQHandlers();
        }


    }
}
