/*
 * Turns the event-based DeviceTypeParser into one blocking call. Parse subscribes, starts
 * detection and waits on an AutoResetEvent until a detected model, a parsing error, Cancel or
 * Dispose sets it. It returns whichever result fields were stored, and both are null when the wait
 * was ended by Cancel or Dispose.
 */
using System;
using System.Threading;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument.Instruments;

namespace Elsalix.PowerView.Instrument
{
    public class SimpleDeviceTypeParser : IDisposable {
        private readonly AutoResetEvent _signal = new AutoResetEvent(false);
        private readonly object _disposeLock = new object();
        private readonly DeviceTypeParser _parser;
        private volatile bool _running;
        private InstrumentDetectedEventArgs _instrument;
        private ParsingErrorEventArgs _error;
        private volatile bool _disposed;

        public SimpleDeviceTypeParser(PortWrapper port)
        {
            _parser = new DeviceTypeParser(port);
        }

        public SimpleResult<InstrumentDetectedEventArgs, ParsingErrorEventArgs> Parse()
        {
            // Handlers are detached and _running is cleared in the finally block, even when
            // StartInstrumentDetection throws.
            try {
                _running = true;
                AttachHandlers();
                _parser.StartInstrumentDetection();
                _signal.WaitOne();
                _running = false;
                return new SimpleResult<InstrumentDetectedEventArgs, ParsingErrorEventArgs>(_instrument, _error);
            } finally {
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

        private void _parser_ParsingError(object sender, ParsingErrorEventArgs e)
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
        /// If no Parse is waiting, the AutoResetEvent stays signalled, so the next Parse returns as
        /// soon as it starts waiting.
        /// </summary>
        public void Cancel()
        {
            _signal.Set();
        }

        /// <summary>
        /// The flag is checked both outside and inside the lock, so only the first call does the
        /// work. It wakes any waiting Parse, then polls every 100 ms until _running is false. Only
        /// after that is the inner parser disposed, so it is never disposed while a running Parse
        /// still uses it.
        /// </summary>
        public void Dispose()
        {
            if (_disposed) return;
            lock (_disposeLock) {
                if (_disposed) return;
                _disposed = true;
                _signal.Set();
                while (_running) {
                    Thread.Sleep(100);
                }
                _parser.Dispose();
            }
        }
    }
}
