/*
 * Maps each driver enum value to the text name returned for it.
 */
using System;

namespace Elsalix.PowerView.Connections
{
    public static class DriverNameProvider
    {
        public static String GetPortName(DriverName name)
        {
            switch (name)
            {
                case DriverName.MI2892:
                    return "MI2892";
                case DriverName.MEASUREMENT_INSTRUMENT:
                    return "Measurement Instrument";
                // UNKNOWN and any undefined number cast to DriverName both land here and return
                // "Unknown".
                default:
                    return "Unknown";
            }
        }
    }
}
