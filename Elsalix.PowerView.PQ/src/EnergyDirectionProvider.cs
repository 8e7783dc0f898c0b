/*
 * Maps a quantity type to the energy direction it stands for (Motor, Generator or None), inverting
 * the capacitive reactive cases for the PowerPV family. Capacitive negative and positive reactive
 * power and energy types are matched by name. Every other type first has its qualifier and sign
 * stripped, so power-factor and voltage-deviation kinds yield None, and the rest follow their
 * sign: positive gives Motor, negative gives Generator.
 */
using Elsalix.PowerView.Common;
namespace Elsalix.PowerView.PQ
{
    public class EnergyDirectionProvider : IEnergyDirectionProvider
    {
        /// <summary>
        /// Family fixed at construction; it affects the result only for the capacitive reactive
        /// cases.
        /// </summary>
        private readonly Family _family;

        public EnergyDirectionProvider(Family family)
        {
            _family = family;
        }

        public EnergyDirection GetEnergyDirection(QuantityType quantityType)
        {
            switch (quantityType)
            {
                case QuantityType.FundamentalReactiveEnergyCapacitiveNegative:
                case QuantityType.FundamentalReactivePowerCapacitiveNegative:
                case QuantityType.ReactivePowerCapacitiveNegative:                    
                case QuantityType.ReactivePowerCapacitiveNegativeVector:                    
                case QuantityType.ReactiveEnergyCapacitiveNegativeVector:
                    // Outside PowerPV a capacitive negative quantity counts as Generator; PowerPV
                    // swaps it to Motor, and the positive group below is swapped the same way.
                    if (_family != Family.PowerPV)
                    {
                        return EnergyDirection.Generator;
                    }

                    return EnergyDirection.Motor;
                case QuantityType.FundamentalReactiveEnergyCapacitivePositive:
                case QuantityType.FundamentalReactivePowerCapacitivePositive:
                case QuantityType.ReactivePowerCapacitivePositive:
                case QuantityType.ReactivePowerCapacitivePositiveVector:
                case QuantityType.ReactiveEnergyCapacitivePositiveVector:
                    if (_family != Family.PowerPV)
                    {
                        return EnergyDirection.Motor;
                    }

                    return EnergyDirection.Generator;
                
                default:
                    var pomquantType = PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType);
                    // Power factor and voltage deviation carry no direction whatever their sign,
                    // so they are caught before the sign lookup.
                    if (pomquantType == QuantityType.PowerFactor || pomquantType == QuantityType.PowerFactorInductive || pomquantType == QuantityType.PowerFactorCapacitive || pomquantType == QuantityType.PowerFactorUniversal || pomquantType == QuantityType.VoltageDeviationPerc)
                    {
                        return EnergyDirection.None;
                    }
                    switch (PQConversion.GetQuantitySign(quantityType))
                    {
                        case QuantitySign.Positive:
                            return EnergyDirection.Motor;
                        case QuantitySign.Negative:
                            return EnergyDirection.Generator;
                        // Any sign other than positive or negative gives None.
                        default:
                            return EnergyDirection.None;
                    }                                     
            }
        }
    }
}
