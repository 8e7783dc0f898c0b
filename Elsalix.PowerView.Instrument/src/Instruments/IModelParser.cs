/*
 * Disposable contract whose StartInstrumentDetection returns nothing; results arrive through
 * either the ModelDetected or the ParsingError event.
 */
using Elsalix.PowerView.Connections;
using System;

namespace Elsalix.PowerView.Instrument.Instruments
{
    public interface IModelParser : IDisposable
    {
        event EventHandler<InstrumentDetectedEventArgs> ModelDetected;

        event EventHandler<ParsingErrorEventArgs> ParsingError;

        void StartInstrumentDetection();
    }
}
