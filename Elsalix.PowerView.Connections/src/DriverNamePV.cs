/*
 * Acts as a closed set of driver names in the style of a type-safe enum. Three static instances
 * each carry an id and a display name, and ToString returns the name. Callers match that text
 * against device captions and descriptions.
 */
using Elsalix.PowerView.Connections.Ftdi;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Connections
{
    public sealed class DriverNamePV
    {
        private readonly string _name;
        private int _id;

        // Ovi nazivi moraju stajati kako su. Dijelovi se koriste u drajveru FTDI.
        public static readonly DriverNamePV UNKNOWN = new DriverNamePV(0, "Unknown");
        /// <summary>
        /// Its text is embedded in the WMI caption query and in the port-name filter in
        /// CommunicationParameters.
        /// </summary>
        public static readonly DriverNamePV MI2892 = new DriverNamePV(1, "MI2892");
        public static readonly DriverNamePV MeasurementInstrument = new DriverNamePV(2, "Measurement Instrument");

        private DriverNamePV(int id, string name)
        {
            _id = id;
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
