/*
 * Turns a PQ instrument into a KnownInstrument record, using the serial number, the last
 * connection time, the localized model version and the user data.
 */
using System;
using System.Text.RegularExpressions;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.RemoteConnection;

namespace Elsalix.PowerView.Analyzer
{
    internal class KnownInstrumentBuilder : IKnownInstrumentBuilder
    {
        private KnownInstrument CreateFrom(PQInstrument source)
        {
            // Empty strings and DateTime.MinValue fill the fields not taken from the source.
            return new KnownInstrument(
                source.SerialNumber,
                "",
                "",
                source.LastConnected,
                DateTime.MinValue,
                Presentation.Localization.GetInstrumentModelVersion(source),
                source.UserData);
        }

        public KnownInstrument From(PQInstrument pqInstrument)
        {
            // The pattern only requires a leading digit, e.g. "123ABC" passes and "A123" fails; a
            // failing serial yields a default KnownInstrument.
            bool hasValidSerialNumber = Regex.IsMatch(pqInstrument.SerialNumber, @"^[0-9]+");
            return hasValidSerialNumber ? CreateFrom(pqInstrument) : new KnownInstrument();
        }
    }
}
