/*
 * Turns the event-based IModelParser into one blocking call. Parse subscribes, starts detection
 * and waits on an AutoResetEvent until a model, a parsing error, Cancel or Dispose sets it. The
 * result carries whichever of the instrument or error was stored; a field that was never set stays
 * null, so both are null after a release by Cancel or Dispose. Dispose waits for a running Parse
 * to finish before disposing the parser.
 */
using System;
using System.Threading;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Instrument.Instruments;

namespace Elsalix.PowerView.V3.Common.Base
{
    public class SimpleDeviceTypeParser : IDisposable
    {
        private readonly IModelParser _parser;
        private readonly AutoResetEvent _signal = new AutoResetEvent(false);
        private readonly object _disposeLock = new object();
        private volatile bool _running;
        private InstrumentDetectedEventArgs _instrument;
        private Connections.ParsingErrorEventArgs _error;
        private volatile bool _disposed; 

        public SimpleDeviceTypeParser(IModelParser parser)
        {
            _parser = parser;
        }

        public SimpleResult<InstrumentDetectedEventArgs, Connections.ParsingErrorEventArgs> Parse()
        {
            try
            {
                _running = true;
                AttachHandlers();
                _parser.StartInstrumentDetection();
                // Waits with no timeout; only one of the two events, Cancel or Dispose releases
                // it.
                _signal.WaitOne();
                _running = false;
                return new SimpleResult<InstrumentDetectedEventArgs, Connections.ParsingErrorEventArgs>(_instrument, _error);
            }
            finally
            {
                // Handlers are removed even if StartInstrumentDetection throws.
                DetachHandlers();
                _running = false;
            }
        }

        private void DetachHandlers()
        {
            _parser.ModelDetected -= _parser_ModelDetected;
            _parser.ParsingError -= _parser_ParsingError;
        }

        private void AttachHandlers()
        {
            _parser.ModelDetected += _parser_ModelDetected;
            _parser.ParsingError += _parser_ParsingError;
        }

        private void _parser_ParsingError(object sender, Connections.ParsingErrorEventArgs e)
        {
            _error = e;
            _signal.Set();
        }

        private void _parser_ModelDetected(object sender, InstrumentDetectedEventArgs e)
        {
            _instrument = e;
            _signal.Set();
        }

        /// <summary>
        /// A Set with no Parse waiting stays signalled, so the next Parse returns at once.
        /// </summary>
        public void Cancel()
        {
            _signal.Set();
        }

        public void Dispose()
        {
            // Checked once without the lock for a fast exit, then again inside it, so two
            // concurrent Dispose calls dispose the parser only once.
            if (_disposed)
            {
                return;
            }
            lock (_disposeLock)
            {
                if (_disposed)
                {
                    return;
                }
                _disposed = true;
                _signal.Set();

                // Polls every 100 ms until Parse, released by the Set above, clears _running.
                while (_running)
                {
                    Thread.Sleep(100);
                }

                ((IDisposable)_parser).Dispose();
            }
        }
    }
}
