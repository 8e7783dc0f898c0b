using System;

using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Maps a transient trigger channel to its unit, trigger-mode label and quantity type.
    /// </summary>
    public class TransientTrigger
    {
        private readonly TransientTriggerChannel _channel;

        public TransientTrigger(TransientTriggerChannel channel)
        {
            _channel = channel;
        }

        /// <summary>
        /// Channels ending in N are voltage channels in Volts; the others, including N itself, are
        /// current channels in Amperes.
        /// </summary>
        public string GetUnit()
        {
            switch(_channel)
            {
                case TransientTriggerChannel.L1N:
                case TransientTriggerChannel.L2N:
                case TransientTriggerChannel.L3N:
                case TransientTriggerChannel.L4N:
                case TransientTriggerChannel.UL1N:
                case TransientTriggerChannel.UL2N:
                case TransientTriggerChannel.UL3N:
                case TransientTriggerChannel.UL4N:
                    return Localization.GetUnit(Unit.Volts);

                case TransientTriggerChannel.L1:
                case TransientTriggerChannel.N:
                case TransientTriggerChannel.L2:
                case TransientTriggerChannel.L3:
                case TransientTriggerChannel.UL1:
                case TransientTriggerChannel.UL2:
                case TransientTriggerChannel.UL3:
                case TransientTriggerChannel.UN:
                    return Localization.GetUnit(Unit.Amps);

                case TransientTriggerChannel.Disabled:
                    return Localization.GetString("EmptyRmsTableEntry");
                default:
                    // Channel values not listed here throw, unlike GetTriggerType which returns
                    // Empty.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public string GetTriggerString()
        {
            switch (_channel)
            {
                case TransientTriggerChannel.L1N:
                case TransientTriggerChannel.L2N:
                case TransientTriggerChannel.L3N:
                case TransientTriggerChannel.L4N:
                case TransientTriggerChannel.L1:
                case TransientTriggerChannel.N:
                case TransientTriggerChannel.L2:
                case TransientTriggerChannel.L3:
                    return Localization.GetString("Level");

                case TransientTriggerChannel.UL1N:
                case TransientTriggerChannel.UL2N:
                case TransientTriggerChannel.UL3N:
                case TransientTriggerChannel.UL4N:
                case TransientTriggerChannel.UL1:
                case TransientTriggerChannel.UL2:
                case TransientTriggerChannel.UL3:
                case TransientTriggerChannel.UN:
                    return Localization.GetString("PVTriggerSourceENVELOPE");

                case TransientTriggerChannel.Disabled:
                    return Localization.GetString("PVTriggerSourceMANUAL");
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public QuantityType GetTriggerType()
        {
            switch (_channel)
            {
                case TransientTriggerChannel.L1N:
                case TransientTriggerChannel.L2N:
                case TransientTriggerChannel.L3N:
                case TransientTriggerChannel.L4N:
                case TransientTriggerChannel.UL1N:
                case TransientTriggerChannel.UL2N:
                case TransientTriggerChannel.UL3N:
                case TransientTriggerChannel.UL4N:
                    return QuantityType.Voltage;

                case TransientTriggerChannel.L1:
                case TransientTriggerChannel.N:
                case TransientTriggerChannel.L2:
                case TransientTriggerChannel.L3:
                case TransientTriggerChannel.UL1:
                case TransientTriggerChannel.UL2:
                case TransientTriggerChannel.UL3:
                case TransientTriggerChannel.UN:
                    return QuantityType.Current;

                case TransientTriggerChannel.Disabled:
                    return QuantityType.None;

                // Unknown channels map to Empty instead of throwing.
                default:
                    return QuantityType.None;
            }
        }
    }
}
