using System;
using System.Threading.Tasks;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Instrument.Instruments;

namespace Elsalix.PowerView.V3.Common.Base
{
    /// <summary>
    /// Relays instrument model detection results and parsing errors from an instrument discovery manager.
    /// Provides a method for starting instrument detection and stops detection and detaches handlers on disposal.
    /// </summary>
    /// <seealso cref="IModelParser" />
    public class DeviceTypeParser: IModelParser, IDisposable
    {
        #region Fields

        /// <summary>
        /// The instrument
        /// </summary>
        private readonly InstrumentDiscoveryManager _instrument;
        private bool _disposed = false;

        #endregion Fields

        #region Events

        /// <summary>
        /// Occurs when [model detected].
        /// </summary>
        public event EventHandler<InstrumentDetectedEventArgs> ModelDetected;

        /// <summary>
        /// Occurs when [parsing error].
        /// </summary>
        public event EventHandler<ParsingErrorEventArgs> ParsingError;

        #endregion Events

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceTypeParser"/> class.
        /// </summary>
        /// <param name="instrument">The instrument.</param>
        public DeviceTypeParser(InstrumentDiscoveryManager instrument)
        {
            _instrument = instrument;
            // Handlers are attached here, before any detection can start, so the first results are
            // relayed; a null instrument throws NullReferenceException in AttachHandlers.
            AttachHandlers();
        }
        #endregion Ctor

        #region Helpers

        /// <summary>
        /// Handles the ParsingError event of the _instruments control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ParsingErrorEventArgs"/> instance containing the event data.</param>
        private void _instruments_ParsingError(object sender, ParsingErrorEventArgs e)
        {
            OnParsingError(e);
        }

        /// <summary>
        /// Handles the ModelDetected event of the _instruments control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="InstrumentDetectedEventArgs"/> instance containing the event data.</param>
        private void _instruments_ModelDetected(object sender, InstrumentDetectedEventArgs e)
        {
            OnModelDetected(e);
        }

        /// <summary>
        /// Called when [model detected].
        /// </summary>
        /// <param name="e">The <see cref="InstrumentDetectedEventArgs"/> instance containing the event data.</param>
        private void OnModelDetected(InstrumentDetectedEventArgs e)
        {
            // With no subscribers the null-conditional call does nothing and the result is
            // dropped.
            ModelDetected?.Invoke(this, e);
        }

        /// <summary>
        /// Called when [parsing error].
        /// </summary>
        /// <param name="err">The error.</param>
        private void OnParsingError(ParsingErrorEventArgs err)
        {
            ParsingError?.Invoke(this, err);
        }

        /// <summary>
        /// Starts the instrument detection.
        /// </summary>
        public void StartInstrumentDetection()
        {
            // The task is started and not kept or awaited, so this returns at once while
            // StartDetection runs on a thread-pool thread.
            Task.Run(new Action(_instrument.StartDetection));
        }

        /// <summary>
        /// Attaches the handlers.
        /// </summary>
        private void AttachHandlers()
        {
            _instrument.ModelDetected += _instruments_ModelDetected;
            _instrument.ParsingError += _instruments_ParsingError;
        }

        /// <summary>
        /// Detaches the handlers.
        /// </summary>
        private void DetachHandlers()
        {
            // Removing these handlers drops the manager's references to this object, so it can be
            // collected even if the manager lives on.
            _instrument.ModelDetected -= _instruments_ModelDetected;
            _instrument.ParsingError -= _instruments_ParsingError;
        }

        #endregion Helpers

        #region IDisposable
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // This class has no finalizer; the call lets a derived class with one skip it after
            // explicit disposal.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeat calls return here, so Stop and DetachHandlers run at most once.
            if (_disposed)
            {
                return;
            }
            if (disposing)
            {
                // Detection is stopped before the handlers are detached, so any event raised while
                // stopping still reaches listeners.
                _instrument.Stop();
                DetachHandlers();
            }
            _disposed = true;
        }


        #endregion IDisposable
    }
}
