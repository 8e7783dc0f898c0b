/*
 * Wraps the event-driven VoltScannerParser in a blocking call. SendSettings starts a settings
 * upload and waits until the parser raises SettingsUploaded or ParsingError, or until Cancel or
 * Dispose releases the wait. The handlers store the outcome in shared fields and set a single
 * AutoResetEvent, after which the waiting thread reads those fields. Dispose waits for an active
 * SendSettings to finish before disposing the parser.
 */
using System;
using System.Threading;
using Elsalix.PowerView.Connections;

namespace Elsalix.PowerView.Instrument
{
    public class SimpleVoltScannerParser : IDisposable
    {
        #region Fields

        private readonly VoltScannerParser _parser;
        private readonly AutoResetEvent _signal = new AutoResetEvent(false);
        private readonly object _disposeLock = new object();

        /// <summary>
        /// True only from the start of SendSettings until its finally block; Dispose polls it.
        /// </summary>
        private volatile bool _running;
        private volatile bool _success;
        private ParsingErrorEventArgs _error;
        private volatile bool _disposed;
        #endregion

        #region Constructor

        public SimpleVoltScannerParser(InstrumentProperties props, PortWrapper port)
        {
            // Throws InvalidCastException unless props is a VoltScannerInstrumentProperties.
            _parser = new VoltScannerParser((VoltScannerInstrumentProperties)props, port);
        }

        #endregion

        #region Public Methods

        public SimpleResult<bool, ParsingErrorEventArgs> SendSettings(VSUploadSettings settings)
        {
            try
            {
                // The previous outcome is cleared before the handlers are attached, so an earlier
                // result cannot be returned. A wait ended by Cancel returns false with no error.
                _success = false;
                _error = null;
                _running = true;
                AttachHandlers();
                _parser.UploadSettings(settings);
                _signal.WaitOne();
                return new SimpleResult<bool, ParsingErrorEventArgs>(_success, _error);
            }
            finally
            {
                // The handlers are detached before _running is cleared, so by the time Dispose
                // sees _running false they are already off.
                DetachHandlers();
                _running = false;
            }
        }

        #endregion

        #region Private Methods

        private void DetachHandlers()
        {
            _parser.SettingsUploaded -= _parser_SettingsUploaded;
            _parser.ParsingError -= _parser_ParsingError;
        }

        private void AttachHandlers()
        {
            _parser.SettingsUploaded += _parser_SettingsUploaded;
            _parser.ParsingError += _parser_ParsingError;
        }

        public void Cancel()
        {
            _signal.Set();
        }

        #endregion

        #region Event Handlers

        void _parser_SettingsUploaded(object sender, EventArgs e)
        {
            _success = true;
            _signal.Set();
        }

        void _parser_ParsingError(object sender, ParsingErrorEventArgs e)
        {
            _error = e;
            _signal.Set();
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (_disposed) return;
            lock (_disposeLock)
            {
                if (_disposed) return;
                _disposed = true;

                // Releases a waiting SendSettings, then polls every 100 ms until that call's
                // finally block clears _running, and only then disposes the parser.
                _signal.Set();
                while (_running)
                {
                    Thread.Sleep(100);
                }
                _parser.Dispose();
                
            }
        }
        #endregion
    }
}
