/*
 * Static entry point returning the result of DataProcessing.CreateFrom, which is null for
 * unsupported firmware.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public static class SimpleProcessing
    {
        public static IDataProcessing From(PQInstrument instrument)
        {
            return DataProcessing.CreateFrom(instrument);
        }
    }
}
