/*
 * Decides for a QuantityType whether its phase type is total, purely by membership in the case
 * labels of one switch inside a static, stateless method. The labels cover frequency and battery
 * voltage, symmetry, power, power factor, energy, reactive, distortion, unbalance, sequence-ratio
 * and tangens quantities. Each sign or form variant appears as its own label. Every label leads to
 * the same true result and everything else returns false, so changing the answer for a quantity
 * means adding or removing its label.
 */
namespace Elsalix.PowerView.PQ
{
    public static class PhaseTypeProvider
    {
        /// <summary>
        /// Check whether <see cref="PhaseType"/> should be set to <see cref="PhaseType.Total"/> for a given <see cref="QuantityType"/>
        /// </summary>
        public static bool IsPhaseTypeTotal(QuantityType qType)
        {
            // Matching is on the exact enum value. Any QuantityType without its own label below,
            // including an integer cast to QuantityType that names no member, reaches the return
            // false.
            switch (qType)
            {
                // non-phase measurements
                case QuantityType.Frequency:
                // Stacked labels with no statements between them all share the single return true
                // at the end of the list, so the order of labels has no effect on the result.
                case QuantityType.Frequency10s:
                case QuantityType.Frequency10sDetailed:
                case QuantityType.BatteryVoltage:
                // system quantities (Q3709)
                case QuantityType.VoltageSymmetryPositive:
                case QuantityType.VoltageSymmetryNegative:
                case QuantityType.VoltageSymmetryZero:
                case QuantityType.CurrentSymmetryPositive:
                case QuantityType.CurrentSymmetryNegative:
                case QuantityType.CurrentSymmetryZero:
                // ApparentPowerPositive and ApparentPowerNegative are separate values from
                // ApparentPower, which has its own label further down; listing one does not cover
                // the others.
                case QuantityType.ApparentPowerPositive:
                case QuantityType.ApparentPowerNegative:
                case QuantityType.ActivePowerPositive:
                case QuantityType.ActivePowerNegative:
                case QuantityType.PowerFactorInductivePositive:
                case QuantityType.PowerFactorCapacitivePositive:
                case QuantityType.PowerFactorInductiveNegative:
                case QuantityType.PowerFactorCapacitiveNegative:
                // The universal power factor appears as positive, negative and plain values, and
                // removing any one of these labels would make only that value return false.
                case QuantityType.PowerFactorUniversalPositive:
                case QuantityType.PowerFactorUniversalNegative:
                case QuantityType.PowerFactorUniversal:
                case QuantityType.ActiveEnergyPositive:
                case QuantityType.ActiveEnergyNegative:
                case QuantityType.ReactiveEnergyInductivePositive:
                case QuantityType.ReactiveEnergyInductiveNegative:
                case QuantityType.ReactiveEnergyCapacitivePositive:
                case QuantityType.ReactiveEnergyCapacitiveNegative:
                case QuantityType.ApparentEnergyPositive:
                // A value may appear only once among these labels, because the compiler rejects a
                // duplicate case label.
                case QuantityType.ApparentEnergyNegative:
                // system (Q2700) quantities
                case QuantityType.ApparentPower:
                case QuantityType.ActivePower:
                case QuantityType.ReactivePower:
                case QuantityType.Capacitance:
                case QuantityType.FundamentalReactiveEnergy:
                case QuantityType.FundamentalReactiveEnergyPositive:
                case QuantityType.FundamentalReactiveEnergyNegative:
                case QuantityType.FundamentalReactiveEnergyCapacitivePositive:
                case QuantityType.FundamentalReactiveEnergyCapacitiveNegative:
                case QuantityType.FundamentalReactiveEnergyInductivePositive:
                case QuantityType.FundamentalReactiveEnergyInductiveNegative:
                // HarmonicPollution here and its Negative and Positive variants near the end are
                // three distinct labels, each needed for its own value.
                case QuantityType.HarmonicPollution:
                case QuantityType.CurrentDistortionReactivePower:
                case QuantityType.CurrentDistortionReactivePowerPositive:
                case QuantityType.CurrentDistortionReactivePowerNegative:
                case QuantityType.VoltageDistortionReactivePower:
                case QuantityType.VoltageDistortionReactivePowerPositive:
                case QuantityType.VoltageDistortionReactivePowerNegative:
                case QuantityType.HarmonicDistortionReactivePower:
                case QuantityType.HarmonicDistortionReactivePowerPositive:
                case QuantityType.HarmonicDistortionReactivePowerNegative:
                case QuantityType.LoadUnbalance:
                case QuantityType.ApparentPowerEffective:
                case QuantityType.ApparentPowerEffectivePositive:
                case QuantityType.ApparentPowerEffectiveNegative:
                case QuantityType.PowerFactorEffective:
                case QuantityType.DisplacementFactorEffective:
                case QuantityType.NegativeSequenceVoltageRatio:
                case QuantityType.ZeroSequenceVoltageRatio:
                case QuantityType.NegativeSequenceCurrentRatio:
                case QuantityType.ZeroSequenceCurrentRatio:
                // FundamentalActivePower, its Positive and Negative variants, and
                // FundamentalTotalActivePower further down are four distinct labels; removing one
                // changes the result only for that value.
                case QuantityType.FundamentalActivePower:
                case QuantityType.FundamentalActivePowerPositive:
                case QuantityType.FundamentalActivePowerNegative:
                case QuantityType.FundamentalApparentPower:
                case QuantityType.FundamentalApparentPowerPositive:
                case QuantityType.FundamentalApparentPowerNegative:
                case QuantityType.FundamentalApparentPowerEffective:
                case QuantityType.FundamentalApparentPowerEffectivePositive:
                case QuantityType.FundamentalApparentPowerEffectiveNegative:
                case QuantityType.UnbalancedFundamentalApparentPower:
                case QuantityType.UnbalancedFundamentalApparentPowerPositive:
                case QuantityType.UnbalancedFundamentalApparentPowerNegative:
                case QuantityType.FundamentalReactivePower:
                case QuantityType.FundamentalReactivePowerInductivePositive:
                case QuantityType.FundamentalReactivePowerInductiveNegative:
                case QuantityType.FundamentalReactivePowerCapacitivePositive:
                case QuantityType.FundamentalReactivePowerCapacitiveNegative:
                case QuantityType.HarmonicActivePower:
                case QuantityType.HarmonicActivePowerPositive:
                case QuantityType.HarmonicActivePowerNegative:
                case QuantityType.ApparentHarmonicPower:
                case QuantityType.ApparentHarmonicPowerPositive:
                case QuantityType.ApparentHarmonicPowerNegative:
                case QuantityType.ApparentReactivePower:
                case QuantityType.ApparentReactivePowerPositive:
                case QuantityType.ApparentReactivePowerNegative:
                case QuantityType.ReactivePowerInductivePositive:
                case QuantityType.ReactivePowerInductiveNegative:
                case QuantityType.ReactivePowerCapacitiveNegative:
                case QuantityType.ReactivePowerCapacitivePositive:
                // These frequency variants sit apart from the first group but behave the same as
                // Frequency, since any label anywhere in the list returns true.
                case QuantityType.Frequency1MinOver10sDetailed:
                case QuantityType.Frequency15MinOver10sDetailed:
                case QuantityType.VectorApparentPowerEffectivePositive:
                case QuantityType.VectorApparentPowerEffectiveNegative:
                case QuantityType.FundamentalPowerFactorUniversalNegativeVector:
                case QuantityType.FundamentalPowerFactorUniversalPositiveVector:
                case QuantityType.FundamentalPowerFactorUniversalArithmetic:
                case QuantityType.FundamentalPowerFactorUniversalNegativeArithmetic:
                case QuantityType.FundamentalPowerFactorUniversalPositiveArithmetic:
                // The four tangens variants and the plain Tangens label below are listed
                // separately, so each one is total on its own.
                case QuantityType.TangensInductivePositive:
                case QuantityType.TangensInductiveNegative:
                case QuantityType.TangensCapacitivePositive:
                case QuantityType.TangensCapacitiveNegative:
                case QuantityType.FundamentalTotalActivePowerPositive:
                case QuantityType.FundamentalTotalActivePowerNegative:
                case QuantityType.Tangens:
                case QuantityType.FundamentalReactivePowerNegativeArithmetic:
                case QuantityType.FundamentalReactivePowerPositiveArithmetic:
                case QuantityType.FundamentalApparentPowerPositiveVector:
                case QuantityType.FundamentalApparentPowerNegativeVector:
                case QuantityType.ApparentPowerPositiveArithmetic:
                case QuantityType.ApparentPowerNegativeArithmetic:
                case QuantityType.FundamentalTotalActivePower:
                case QuantityType.FundamentalTotalLoadUnbalanceNegative:
                case QuantityType.FundamentalTotalLoadUnbalancePositive:
                case QuantityType.HarmonicPollutionNegative:
                case QuantityType.HarmonicPollutionPositive:
                // The effective apparent energy variants are separate from ApparentEnergyPositive
                // and ApparentEnergyNegative above, and each value is checked on its own.
                case QuantityType.ApparentEnergyEffectivePositive:
                case QuantityType.ApparentEnergyEffectiveNegative:
                    // This is the single exit for every label above; to make another quantity
                    // total, add its case label to this list.
                    return true;

            }
            // Reached for every QuantityType not labelled above, so a newly added enum member is
            // not total until its label is added to the switch.
            return false;
        }
    }
}
