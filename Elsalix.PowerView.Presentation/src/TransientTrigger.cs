/*
 * Maps one transient trigger channel, fixed at construction, to three descriptions: a localized
 * unit, a localized trigger-mode label and a QuantityType. Each method is a switch over the same
 * channel values, with voltage and current channels split one way for unit and type and level and
 * envelope channels split another way for the label. The instance holds no other state, so the
 * methods can be called in any order and always give the same answer for the same channel.
 */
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
        /// <summary>
        /// Set once by the constructor and read by every method; nothing changes it afterwards.
        /// </summary>
        private readonly TransientTriggerChannel _channel;

        /// <summary>
        /// The channel is not checked here, so an unlisted value only surfaces when GetUnit or
        /// GetTriggerString is called.
        /// </summary>
        public TransientTrigger(TransientTriggerChannel channel)
        {
            _channel = channel;
        }

        /// <summary>
        /// Voltage trigger channels are in Volts, current trigger channels in Amperes.
        /// </summary>
        public string GetUnit()
        {
            // Example: TrigEnvU2 falls through the voltage cases and yields the Volts unit, while
            // TrigLevIn falls through to Amps.
            switch(_channel)
            {
                case TransientTriggerChannel.TrigLevU1:
                case TransientTriggerChannel.TrigLevU2:
                case TransientTriggerChannel.TrigLevU3:
                case TransientTriggerChannel.TrigLevUn:
                case TransientTriggerChannel.TrigEnvU1:
                case TransientTriggerChannel.TrigEnvU2:
                case TransientTriggerChannel.TrigEnvU3:
                case TransientTriggerChannel.TrigEnvUn:
                    return Localization.GetUnit(Unit.Volts);

                case TransientTriggerChannel.TrigLevI1:
                case TransientTriggerChannel.TrigLevIn:
                case TransientTriggerChannel.TrigLevI2:
                case TransientTriggerChannel.TrigLevI3:
                case TransientTriggerChannel.TrigEnvI1:
                case TransientTriggerChannel.TrigEnvI2:
                case TransientTriggerChannel.TrigEnvI3:
                case TransientTriggerChannel.TrigEnvIn:
                    return Localization.GetUnit(Unit.Amps);

                // A manual trigger has no measured quantity, so its unit cell gets the text stored
                // under the EmptyRmsTableEntry key instead of a unit.
                case TransientTriggerChannel.TrigManual:
                    return Localization.GetString("EmptyRmsTableEntry");
                default:
                    // Channel values not listed here throw, unlike GetTriggerType which returns
                    // Empty.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Groups the channels by trigger mode rather than by quantity, so voltage and current
        /// level channels share one label, as do all envelope channels.
        /// </summary>
        public string GetTriggerString()
        {
            switch (_channel)
            {
                case TransientTriggerChannel.TrigLevU1:
                case TransientTriggerChannel.TrigLevU2:
                case TransientTriggerChannel.TrigLevU3:
                case TransientTriggerChannel.TrigLevUn:
                case TransientTriggerChannel.TrigLevI1:
                case TransientTriggerChannel.TrigLevIn:
                case TransientTriggerChannel.TrigLevI2:
                case TransientTriggerChannel.TrigLevI3:
                    return Localization.GetString("Level");

                case TransientTriggerChannel.TrigEnvU1:
                case TransientTriggerChannel.TrigEnvU2:
                case TransientTriggerChannel.TrigEnvU3:
                case TransientTriggerChannel.TrigEnvUn:
                case TransientTriggerChannel.TrigEnvI1:
                case TransientTriggerChannel.TrigEnvI2:
                case TransientTriggerChannel.TrigEnvI3:
                case TransientTriggerChannel.TrigEnvIn:
                    return Localization.GetString("PVTriggerSourceENVELOPE");

                case TransientTriggerChannel.TrigManual:
                    return Localization.GetString("PVTriggerSourceMANUAL");
                // Thrown without a parameter name or message, as in GetUnit.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Uses the same voltage and current grouping as GetUnit, so for any listed channel Volts
        /// pairs with Voltage and Amps with Current.
        /// </summary>
        public QuantityType GetTriggerType()
        {
            switch (_channel)
            {
                case TransientTriggerChannel.TrigLevU1:
                case TransientTriggerChannel.TrigLevU2:
                case TransientTriggerChannel.TrigLevU3:
                case TransientTriggerChannel.TrigLevUn:
                case TransientTriggerChannel.TrigEnvU1:
                case TransientTriggerChannel.TrigEnvU2:
                case TransientTriggerChannel.TrigEnvU3:
                case TransientTriggerChannel.TrigEnvUn:
                    return QuantityType.Voltage;

                case TransientTriggerChannel.TrigLevI1:
                case TransientTriggerChannel.TrigLevIn:
                case TransientTriggerChannel.TrigLevI2:
                case TransientTriggerChannel.TrigLevI3:
                case TransientTriggerChannel.TrigEnvI1:
                case TransientTriggerChannel.TrigEnvI2:
                case TransientTriggerChannel.TrigEnvI3:
                case TransientTriggerChannel.TrigEnvIn:
                    return QuantityType.Current;

                // A manual channel and an unknown channel both give None, so the return value
                // alone cannot tell them apart.
                case TransientTriggerChannel.TrigManual:
                    return QuantityType.None;

                // Unknown channels map to Empty instead of throwing.
                default:
                    return QuantityType.None;
            }
        }
    }
}
