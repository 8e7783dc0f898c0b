/*
 * Detects instrument models on a port. It exposes the detection bytes and a millisecond timeout,
 * states which PortWrapper connections it supports, and raises events for a detected model or a
 * parsing error.
 */
using System;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;

namespace Elsalix.PowerView.V3.Common.Base.InstrumentDiscovery
{
    public interface IInstrumentDiscovery
    {
        void Initialize();
        void EndDetection();
        Byte[] DetectionString { get; }
        int DetectionTimeoutMs { get; }
        bool SupportsThisConnectionType(PortWrapper portWrapper);
        event EventHandler<InstrumentDetectedEventArgs> ModelDetected;
        event EventHandler<ParsingErrorEventArgs> ParsingError;
    }
}
