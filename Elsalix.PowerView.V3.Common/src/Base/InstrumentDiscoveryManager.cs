/*
 * Detects which instrument is on a serial-style port by trying each discovery object in turn.
 * StartDetection attaches event handlers to the current candidate, initializes it, and then
 * StartLoop keeps writing its detection string until a reply is recognized or the candidate's
 * timeout passes. The candidates' ModelDetected and ParsingError events come back through private
 * handlers, which stop the candidate and re-raise the event from this manager. The list is walked
 * round-robin. After three full passes with no detection, a PortError is raised instead.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.V3.Common.Base.InstrumentDiscovery;

namespace Elsalix.PowerView.V3.Common.Base
{
    public class InstrumentDiscoveryManager
    {
        /// <summary>
        /// Only the ModelDetected handler sets this, and nothing resets it. Once it is true, both
        /// loops exit and a later StartDetection call returns at once.
        /// </summary>
        private bool InstrumentDetected { get; set; }

        public event EventHandler<InstrumentDetectedEventArgs> ModelDetected;

        public event EventHandler<ParsingErrorEventArgs> ParsingError;

        /// <summary>
        /// Counts full passes over the candidate list. It rises only when SetNextInstrument wraps
        /// the index back to zero.
        /// </summary>
        private int _currentIteration;
        private const int NoOfRetries = 3;
        private readonly PortWrapper _port;
        private readonly IList<IInstrumentDiscovery> _instruments;
        private int _currentInstrumentIndex;
        private int _startTime;
        

        public InstrumentDiscoveryManager(PortWrapper port, IList<IInstrumentDiscovery> list)
        {
            _port = port;
            _instruments = list;
        }

        /// <summary>
        /// Raises ModelDetected event.
        /// </summary>
        /// <param name="e">InstrumentDetectedEventArgs instance containing event data.</param>
        private void OnModelDetected(InstrumentDetectedEventArgs e)
        {
            ModelDetected?.Invoke(this, e);
        }

        /// <summary>
        /// Raises ParsingError event.
        /// </summary>
        /// <param name="e">ParsingErrorEventArgs instance containing event data.</param>
        private void OnParsingError(ParsingErrorEventArgs e)
        {
            ParsingError?.Invoke(this, e);
        }

        private IInstrumentDiscovery CurrentInstrument
        {
            get { return _instruments[_currentInstrumentIndex]; }
        }

        /// <summary>
        /// With two candidates the index goes 0, 1, then 0 with the pass count at 1. After the
        /// third wrap the count is 3, so StartDetection gives up after six attempts.
        /// </summary>
        private void SetNextInstrument()
        {
            _currentInstrumentIndex++;

            if (_currentInstrumentIndex >= _instruments.Count)
            {
                _currentInstrumentIndex = 0;
                _currentIteration++;
            }
        }

        public void StartDetection()
        {
            while (!InstrumentDetected)
            {
                if (_currentIteration >= NoOfRetries)
                {
                    OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.PortError));
                    return;
                }

                if (!CurrentInstrument.SupportsThisConnectionType(_port))
                {
                    SetNextInstrument();
                    // The nested call carries the search on, so this pass ends once it finishes.
                    StartDetection();
                    return;
                }

                // The handlers go on before Initialize and the detection writes, so events raised
                // during either one reach this manager.
                AttachHandlers();

                // StartLoop measures this candidate's timeout from this tick count.
                _startTime = System.Environment.TickCount;

                try
                {
                    CurrentInstrument.Initialize();
                }
                catch (System.Exception)
                {
                    SetNextInstrument();
                    // The nested call carries the search on, so this pass ends once it finishes.
                    StartDetection();
                    return;
                }

                StartLoop();

                // Stop detaches the handlers from CurrentInstrument. It must run before
                // SetNextInstrument moves the index, or the old candidate would keep its handlers.
                Stop();

                SetNextInstrument();

                // The buffers are cleared and the loop pauses for one second before the next
                // candidate writes.
                _port.ClearBuffersSafe();

                new ManualResetEvent(false).WaitOne(1000);
            }
        }

        /// <summary>
        /// The detection string is resent every 250 ms, and the elapsed time is checked after each
        /// wait. With a 1000 ms timeout, writes go out near 0, 250, 500, 750 and 1000 ms, and the
        /// loop breaks at about 1250 ms.
        /// </summary>
        private void StartLoop()
        {
            while (!InstrumentDetected)
            {
                _port.Write(CurrentInstrument.DetectionString);

                new ManualResetEvent(false).WaitOne(250);

                if (System.Environment.TickCount - _startTime > CurrentInstrument.DetectionTimeoutMs)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// This does not set InstrumentDetected, so StartLoop goes on writing until the timeout
        /// ends this candidate.
        /// </summary>
        private void DiscoverableInstrumentsCollection_ParsingError(object sender, ParsingErrorEventArgs e)
        {
            Stop();
            OnParsingError(e);
        }

        /// <summary>
        /// Stop and the flag come before the event is raised. Subscribers therefore see the search
        /// already finished.
        /// </summary>
        private void DiscoverableInstrumentsCollection_ModelDetected(object sender, InstrumentDetectedEventArgs e)
        {
            Stop();
            InstrumentDetected = true;
            _port.ClearBuffersSafe();
            OnModelDetected(e);
        }

        /// <summary>
        /// This acts on whichever candidate the index currently selects.
        /// </summary>
        public void Stop()
        {
            CurrentInstrument.EndDetection();
            DettachHandlers();
        }

        private void AttachHandlers()
        {
            CurrentInstrument.ModelDetected += DiscoverableInstrumentsCollection_ModelDetected;
            CurrentInstrument.ParsingError += DiscoverableInstrumentsCollection_ParsingError;
        }

        private void DettachHandlers()
        {
            CurrentInstrument.ModelDetected -= DiscoverableInstrumentsCollection_ModelDetected;
            CurrentInstrument.ParsingError -= DiscoverableInstrumentsCollection_ParsingError;
        }
    }
}
