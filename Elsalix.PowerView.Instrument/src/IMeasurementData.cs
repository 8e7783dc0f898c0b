/*
 * Read-only contract pairing a sequence of single measurements with one PQRecordSetting object.
 */
using Elsalix.PowerView.PQ;
using System.Collections.Generic;

namespace Elsalix.PowerView.Instrument
{
    public interface IMeasurementData
    {
        IEnumerable<ISingleMeasurement> Measurements { get; }

        PQRecordSetting Settings { get; }
    }
}
