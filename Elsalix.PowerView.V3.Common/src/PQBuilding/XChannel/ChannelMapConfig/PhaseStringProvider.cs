/*
 * Chooses how a phase element's name is turned into a phase string. One dealer's three-wire and
 * two-wire recordings from the listed instruments and firmware use a remapping. All other cases
 * return the phase attribute unchanged.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.ChannelMapConfig
{
    public class PhaseStringProvider
    {
        public IPhaseString GetPhaseString(FileVersion fileVersion, Dealer dealer, PhaseWiring wiring)
        {
            // Every part must hold: the dealer, then the wiring, then one of the instrument and
            // firmware cases. Instruments 4 and 5 qualify at any firmware.
            if (dealer == Dealer.ZALVIRIO &&
                (wiring == PhaseWiring.ThreeWire || wiring == PhaseWiring.TwoWire) &&
                ((fileVersion.InstrumentId == 2 && fileVersion.FirmwareId >= 11) ||
                 (fileVersion.InstrumentId == 3 && fileVersion.FirmwareId >= 11) ||
                 fileVersion.InstrumentId == 4 ||
                 fileVersion.InstrumentId == 5))
            {
                return new Korean2ThreeWireString();
            }

            return new PhaseString();
        }

        public class PhaseString : IPhaseString
        {
            public string GetPhaseString(IMeasurementMapConfigs mapConfigs,
                XPhaseElement phaseElement)
            {
                return phaseElement.GetPhaseAttribute();
            }
        }

        public class Korean2ThreeWireString : IPhaseString
        {
            /// <summary>
            /// Maps a single-phase name to a line-to-line pair name: p1 to p12, p2 to p23, p3 to
            /// p31.
            /// </summary>
            private readonly IDictionary<string, string> _replacable = new Dictionary<string, string>
            {
                {"p1", "p12"},
                {"p2", "p23"},
                {"p3", "p31"},
            };

            public string GetPhaseString(IMeasurementMapConfigs mapConfigs,
                XPhaseElement phaseElement)
            {
                var phase = phaseElement.GetPhaseAttribute();
                var qType = mapConfigs.GetElementType().GetQuantityType();
                // The remapping applies only when the quantity type's integer value is 139 or 140.
                // Replacing the whole string with its mapped value turns "p2" into "p23". For
                // those types, any phase other than p1, p2 or p3 throws KeyNotFoundException.
                if ((int) qType == 140 || (int) qType == 139) phase = phase.Replace(phase, _replacable[phase]);

                return phase;
            }
        }
    }
}
