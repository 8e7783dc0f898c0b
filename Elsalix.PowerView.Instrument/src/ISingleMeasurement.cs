/*
 * Read-only contract pairing one IPQMeasurement with its ConversionConstants; ScalarValues returns
 * a List, so callers can change its contents.
 */
using Elsalix.PowerView.PQ;
using System.Collections.Generic;

namespace Elsalix.PowerView.Instrument
{
    public interface ISingleMeasurement
    {
        IPQMeasurement Measurement { get; }

        ConversionConstants ConversionConstants { get; }

        List<ScalarValue> ScalarValues { get; }
    }
}
