/*
 * Maps each QuantityType value to a newly created ICalculator: a RootMeanSquareCalc, a MeanCalc, a
 * SumCalc or a DummyCalc. The choice is a fixed table in one switch, with one exception: for the
 * energy-like group, a flag passed to the constructor decides between SumCalc and MeanCalc. The
 * flag is readonly, so one provider instance answers the same way for its whole life, and two
 * instances built with different flags can exist side by side. Any value the switch does not list
 * makes GetCalculator throw NotImplementedException instead of falling back to some default
 * calculator.
 */
namespace Elsalix.PowerView.V3.Common.Calculator
{
    using System;

    using Elsalix.PowerView.PQ;
    using Elsalix.PowerView.PQ.Calculator;

    /// <summary>
    /// Implements IAverageIntervalCalculatorProvider, so it can be passed wherever that interface
    /// is expected, as can DummyIntervalCalculatorProvider, which answers every type with
    /// DummyCalc. Its only state is one flag, and it creates nothing until GetCalculator is called.
    /// </summary>
    public class AverageOnIntervalCalculatorProvider : IAverageIntervalCalculatorProvider
    {
        /// <summary>
        /// Affects only the energy group in the switch: true yields SumCalc and false yields
        /// MeanCalc. It has no effect on any other quantity type. It is set once in the constructor
        /// and never changed, so every call on the same instance gives the same kind of calculator
        /// for a given type.
        /// </summary>
        private readonly bool _energiesAsSum;

        /// <summary>
        /// Both flag values are accepted, and nothing is validated. Example: new
        /// AverageOnIntervalCalculatorProvider(true).GetCalculator(QuantityType.ActiveEnergy)
        /// returns a SumCalc, while the same call on an instance built with false returns a
        /// MeanCalc.
        /// </summary>
        public AverageOnIntervalCalculatorProvider(bool energiesAsSum)
        {
            this._energiesAsSum = energiesAsSum;
        }

        /// <summary>
        /// Creates a new calculator on every call, even for a repeated qType, so each caller gets
        /// its own instance and no two returned calculators are the same object. The result depends
        /// only on qType and the stored flag. Throws NotImplementedException for any value that has
        /// no case label.
        /// </summary>
        public ICalculator GetCalculator(QuantityType qType)
        {
            // C# rejects the same constant in two case labels of one switch, so each QuantityType
            // value can sit in exactly one group. To move a type to another calculator, delete its
            // label from the current group first, or the build fails. Groups are formed by
            // stacking labels, so supporting a new value needs only one added label above the
            // right return.
            switch (qType)
            {
                // This is the first of two groups that return RootMeanSquareCalc; the other starts
                // at Frequency. Which of the two a type sits in does not change the result. This
                // group holds the multiple-harmonics analyses, voltage and current levels, peaks,
                // crest factors, THD/TDD, custom quantities and inverter voltages and currents.
                case QuantityType.MultipleHarmonicsAnalysis:
                case QuantityType.MultipleInterHarmonicsAnalysis:
                case QuantityType.Voltage:
                case QuantityType.Current:
                case QuantityType.VoltageCrestFactor:
                case QuantityType.CurrentCrestFactor:
                case QuantityType.VoltageMaxPeak:
                case QuantityType.CurrentMaxPeak:
                case QuantityType.VoltageMinPeak:
                case QuantityType.CurrentMinPeak:
                case QuantityType.VoltageMaxPeakRmsSincePeakReset:
                case QuantityType.CurrentMaxPeakRmsSincePeakReset:
                case QuantityType.VoltageMaxRmsSincePeakReset:
                case QuantityType.CurrentMaxRmsSincePeakReset:
                case QuantityType.VoltageMinRmsSincePeakReset:
                case QuantityType.CurrentMinRmsSincePeakReset:
                case QuantityType.VoltageTHD:
                case QuantityType.CurrentTHD:
                case QuantityType.CurrentTDD:
                case QuantityType.VoltageRelatedCustomQuantity:
                case QuantityType.CurrentRelatedCustomQuantity:
                // Inverter voltages and currents, including the DC and AC forms, share the
                // RootMeanSquareCalc of the grid voltages and currents above; no branch treats DC
                // differently.
                case QuantityType.InverterVoltage:
                case QuantityType.InverterCurrent:
                case QuantityType.InverterVoltageRms:
                case QuantityType.InverterVoltageDc:
                case QuantityType.InverterVoltageAc:
                case QuantityType.InverterCurrentRms:
                case QuantityType.InverterCurrentDc:
                case QuantityType.InverterCurrentAc:
                    return new RootMeanSquareCalc();

                // The largest group, returning MeanCalc. It holds powers, power and displacement
                // factors, tangens and load unbalance, and also quantities that are not powers,
                // such as Temperature, Capacitance, KFactor, TransformerDeratingFactor and the
                // partial weighted harmonic distortions. MeanCalc is also what the energy group
                // returns when the flag is false, so with that setting powers and energies get the
                // same calculator type.
                case QuantityType.ApparentPowerPositive:
                case QuantityType.ApparentPowerNegative:
                case QuantityType.ActivePowerPositive:
                case QuantityType.ActivePowerNegative:
                case QuantityType.PowerFactorInductivePositive:
                case QuantityType.PowerFactorCapacitivePositive:
                case QuantityType.PowerFactorInductiveNegative:
                case QuantityType.PowerFactorCapacitiveNegative:
                case QuantityType.PowerFactorUniversalPositive:
                case QuantityType.PowerFactorUniversalNegative:
                case QuantityType.PowerFactorUniversal:
                case QuantityType.DisplacementFactor:
                case QuantityType.DisplacementFactorInductive:
                case QuantityType.DisplacementFactorInductivePositive:
                case QuantityType.DisplacementFactorInductiveNegative:
                case QuantityType.DisplacementFactorCapacitive:
                case QuantityType.DisplacementFactorCapacitivePositive:
                case QuantityType.DisplacementFactorCapacitiveNegative:
                case QuantityType.DisplacementFactorUniversal:
                case QuantityType.DisplacementFactorUniversalNegative:
                case QuantityType.DisplacementFactorUniversalPositive:
                case QuantityType.ApparentPower:
                case QuantityType.ActivePower:
                case QuantityType.ReactivePower:
                case QuantityType.PowerFactorCapacitive:
                case QuantityType.PowerFactorInductive:
                case QuantityType.VectorPowerFactorCapacitive:
                case QuantityType.VectorPowerFactorInductive:
                case QuantityType.PowerFactor:
                case QuantityType.PowerFactorVector:
                case QuantityType.Temperature:
                case QuantityType.Capacitance:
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
                case QuantityType.ReactivePowerInductive:
                case QuantityType.ReactivePowerInductivePositive:
                case QuantityType.ReactivePowerInductiveNegative:
                case QuantityType.ReactivePowerCapacitive:
                case QuantityType.ReactivePowerCapacitiveNegative:
                case QuantityType.ReactivePowerCapacitivePositive:
                case QuantityType.VoltageDeviationPercMaxLimit:
                case QuantityType.VoltageDeviationPercMinLimit:
                case QuantityType.KFactor:
                case QuantityType.VectorApparentPowerEffectivePositive:
                case QuantityType.VectorApparentPowerEffectiveNegative:
                case QuantityType.VectorPowerFactorUniversalPositive:
                case QuantityType.VectorPowerFactorUniversalNegative:
                case QuantityType.VectorPowerFactorUniversal:
                case QuantityType.VectorPowerFactorInductivePositive:
                case QuantityType.VectorPowerFactorCapacitivePositive:
                case QuantityType.VectorPowerFactorInductiveNegative:
                case QuantityType.VectorPowerFactorCapacitiveNegative:
                // Arithmetic and Vector forms of each power and power factor sit together in this
                // group, so the suffix does not affect which calculator is chosen.
                case QuantityType.PowerFactorInductivePositiveArithmetic:
                case QuantityType.PowerFactorInductiveNegativeArithmetic:
                case QuantityType.PowerFactorUniversalNegativeArithmetic:
                case QuantityType.PowerFactorCapacitivePositiveArithmetic:
                case QuantityType.PowerFactorCapacitiveNegativeArithmetic:
                case QuantityType.PowerFactorUniversalPositiveArithmetic:
                case QuantityType.PowerFactorUniversalArithmetic:
                case QuantityType.ReactivePowerInductivePositiveVector:
                case QuantityType.ReactivePowerInductiveNegativeVector:
                case QuantityType.ReactivePowerCapacitivePositiveVector:
                case QuantityType.ReactivePowerCapacitiveNegativeVector:
                case QuantityType.FundamentalPowerFactorInductivePositiveVector:
                case QuantityType.FundamentalPowerFactorInductiveNegativeVector:
                case QuantityType.FundamentalPowerFactorCapacitivePositiveVector:
                case QuantityType.FundamentalPowerFactorCapacitiveNegativeVector:
                case QuantityType.FundamentalPowerFactorInductivePositiveArithmetic:
                case QuantityType.FundamentalPowerFactorInductiveNegativeArithmetic:
                case QuantityType.FundamentalPowerFactorCapacitivePositiveArithmetic:
                case QuantityType.FundamentalPowerFactorCapacitiveNegativeArithmetic:
                case QuantityType.FundamentalPowerFactorUniversalVector:
                case QuantityType.FundamentalPowerFactorUniversalNegativeVector:
                case QuantityType.FundamentalPowerFactorUniversalPositiveVector:
                case QuantityType.FundamentalPowerFactorUniversalArithmetic:
                case QuantityType.FundamentalPowerFactorUniversalNegativeArithmetic:
                case QuantityType.FundamentalPowerFactorUniversalPositiveArithmetic:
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
                case QuantityType.ReactivePowerPositiveArithmetic:
                case QuantityType.ApparentPowerPositiveArithmetic:
                case QuantityType.FundamentalApparentPowerNegativeArithmetic:
                case QuantityType.FundamentalApparentPowerPositiveArithmetic:
                case QuantityType.ReactivePowerNegativeArithmetic:
                case QuantityType.ApparentPowerNegativeArithmetic:
                case QuantityType.VectorApparentPowerEffective:
                case QuantityType.FundamentalReactivePowerArithmetic:
                case QuantityType.ApparentPowerArithmetic:
                case QuantityType.ReactivePowerArithmetic:
                case QuantityType.PowerFactorArithmetic:
                case QuantityType.PowerFactorCapacitiveArithmetic:
                case QuantityType.PowerFactorInductiveArithmetic:
                case QuantityType.FundamentalTotalActivePower:
                case QuantityType.ReactivePowerVector:
                case QuantityType.FundamentalApparentPowerVector:
                case QuantityType.FundamentalApparentPowerArithmetic:
                case QuantityType.FundamentalPowerFactorVector:
                case QuantityType.FundamentalPowerFactorArithmetic:
                case QuantityType.FundamentalReactivePowerVector:
                case QuantityType.FundamentalTotalLoadUnbalance:
                case QuantityType.FundamentalTotalLoadUnbalanceNegative:
                case QuantityType.FundamentalTotalLoadUnbalancePositive:
                // BatteryTemperature goes to MeanCalc here, while BatteryVoltage is in the second
                // RootMeanSquareCalc group below, so the two battery readings get different
                // calculators.
                case QuantityType.BatteryTemperature:
                case QuantityType.PowerHarmonicPositive:
                case QuantityType.PowerHarmonicNegative:
                case QuantityType.PowerHarmonic:
                case QuantityType.InverterActivePower:
                case QuantityType.InverterActivePowerDc:
                case QuantityType.InverterApparentPowerAc:
                case QuantityType.InverterActivePowerPositive:
                case QuantityType.InverterActivePowerNegative:
                case QuantityType.InverterActivePowerDcPositive:
                case QuantityType.InverterActivePowerDcNegative:
                case QuantityType.InverterApparentPowerAcPositive:
                case QuantityType.InverterApparentPowerAcNegative:
                case QuantityType.InverterEfficiency:
                case QuantityType.InverterRippleFactor:
                case QuantityType.Error:
                case QuantityType.TransformerDeratingFactor:
                case QuantityType.PartialWeightedHarmonicDistortionVoltage:
                case QuantityType.PartialWeightedHarmonicDistortionCurrent:
                // These Sum-named power types still get MeanCalc. The word Sum in their names does
                // not route them to SumCalc, which only the energy group can return, and only when
                // the flag is true.
                case QuantityType.ActivePowerSumNegative:
                case QuantityType.ReactivePowerSumNegative:
                case QuantityType.ActivePowerSumPositive:
                case QuantityType.ReactivePowerSumPositive:
                case QuantityType.ActivePowerSum:
                case QuantityType.ReactivePowerSum:
                    return new MeanCalc();

                // This is the second RootMeanSquareCalc group: frequencies, single harmonic and
                // interharmonic levels, deviation percentages, flicker, sequence components,
                // symmetry and unbalance values, signalling and harmonic pollution. Its result is
                // the same as the first group's, so merging or splitting the two groups changes
                // nothing at run time.
                case QuantityType.Frequency:
                case QuantityType.Frequency10s:
                case QuantityType.Frequency10sDetailed:
                case QuantityType.FrequencyDeviationPositive:
                case QuantityType.FrequencyDeviationNegative:
                case QuantityType.ZeroCurrent:
                case QuantityType.BatteryVoltage:
                // The single harmonic and interharmonic types are here, while the
                // MultipleHarmonicsAnalysis and MultipleInterHarmonicsAnalysis types are in the
                // first group; both reach RootMeanSquareCalc.
                case QuantityType.VoltageHarmonic:
                case QuantityType.CurrentHarmonic:
                case QuantityType.VoltageInterHarmonic:
                case QuantityType.CurrentInterHarmonic:
                // VoltageDeviationPerc and its positive and negative forms use RootMeanSquareCalc,
                // but VoltageDeviationPercMaxLimit and VoltageDeviationPercMinLimit are in the
                // MeanCalc group above, so these related types get different calculators.
                case QuantityType.VoltageDeviationPerc:
                case QuantityType.VoltagePositiveDeviationPerc:
                case QuantityType.VoltageNegativeDeviationPerc:
                case QuantityType.Frequency1MinOver10sDetailed:
                case QuantityType.Frequency15MinOver10sDetailed:
                // FlickerPST1min, FlickerPST and FlickerPLT get RootMeanSquareCalc, while
                // FlickerFlags is given DummyCalc further down.
                case QuantityType.FlickerPST1min:
                case QuantityType.FlickerPST:
                case QuantityType.FlickerPLT:
                case QuantityType.VoltageSymmetryPositive:
                case QuantityType.VoltageSymmetryNegative:
                case QuantityType.VoltageSymmetryZero:
                case QuantityType.CurrentSymmetryPositive:
                case QuantityType.CurrentSymmetryNegative:
                case QuantityType.CurrentSymmetryZero:
                case QuantityType.VoltageUnsymmetryNegative:
                case QuantityType.VoltageUnsymmetryZero:
                case QuantityType.CurrentUnsymmetryNegative:
                case QuantityType.CurrentUnsymmetryZero:
                case QuantityType.VoltageUnsymmetry:
                case QuantityType.CurrentUnsymmetry:
                case QuantityType.VoltageSymmetry:
                case QuantityType.CurrentSymmetry:
                // Signaling3sOverLimitCounter is in this group, so it gets RootMeanSquareCalc and
                // is not summed even when energiesAsSum is true; only the group starting at
                // ZeroCrossing reacts to the flag.
                case QuantityType.Signaling:
                case QuantityType.Signaling3sOverLimitCounter:
                case QuantityType.VoltageUnsymmetryPositive:
                case QuantityType.CurrentUnsymmetryPositive:
                case QuantityType.HarmonicPollution:
                case QuantityType.NegativeSequenceVoltageRatio:
                case QuantityType.ZeroSequenceVoltageRatio:
                case QuantityType.NegativeSequenceCurrentRatio:
                case QuantityType.ZeroSequenceCurrentRatio:
                case QuantityType.NegativeSequenceVoltage:
                case QuantityType.NegativeSequenceCurrent:
                case QuantityType.ZeroSequenceVoltage:
                case QuantityType.ZeroSequenceCurrent:
                case QuantityType.PositiveSequenceVoltage:
                case QuantityType.PositiveSequenceCurrent:
                case QuantityType.DeltaVoltage:
                case QuantityType.Signalling3s:
                case QuantityType.VoltageUnbalancePositivePhase:
                case QuantityType.VoltageUnbalanceNegativePhase:
                case QuantityType.VoltageUnbalanceZeroPhase:
                case QuantityType.CurrentUnbalancePositivePhase:
                case QuantityType.CurrentUnbalanceNegativePhase:
                case QuantityType.CurrentUnbalanceZeroPhase:
                case QuantityType.VoltageUnbalancePositiveAmplitude:
                case QuantityType.VoltageUnbalanceNegativeAmplitude:
                case QuantityType.VoltageUnbalanceZeroAmplitude:
                case QuantityType.CurrentUnbalancePositiveAmplitude:            
                case QuantityType.CurrentUnbalanceNegativeAmplitude:
                case QuantityType.CurrentUnbalanceZeroAmplitude:
                case QuantityType.HarmonicPollutionNegative:
                case QuantityType.HarmonicPollutionPositive:
                    return new RootMeanSquareCalc();

                // This group is controlled by _energiesAsSum. ZeroCrossing, MeterEnergy and the
                // inverter DC energies share it with the active, reactive and apparent energies,
                // so they too switch between SumCalc and MeanCalc with the flag. Example: a
                // provider built with false returns MeanCalc for ReactiveEnergyVector, the same as
                // for ReactivePower.
                case QuantityType.ZeroCrossing:
                case QuantityType.ActiveEnergyPositive:
                case QuantityType.ActiveEnergyNegative:
                case QuantityType.ReactiveEnergyInductivePositive:
                case QuantityType.ReactiveEnergyInductiveNegative:
                case QuantityType.ReactiveEnergyCapacitivePositive:
                case QuantityType.ReactiveEnergyCapacitiveNegative:
                case QuantityType.ApparentEnergyPositive:
                case QuantityType.ApparentEnergyNegative:
                case QuantityType.ReactiveEnergy:
                case QuantityType.ApparentEnergy:
                case QuantityType.ActiveEnergy:
                case QuantityType.FundamentalReactiveEnergy:
                case QuantityType.FundamentalReactiveEnergyPositive:
                case QuantityType.FundamentalReactiveEnergyNegative:
                case QuantityType.FundamentalReactiveEnergyCapacitivePositive:
                case QuantityType.FundamentalReactiveEnergyCapacitiveNegative:
                case QuantityType.FundamentalReactiveEnergyInductivePositive:
                case QuantityType.FundamentalReactiveEnergyInductiveNegative:
                case QuantityType.ReactiveEnergyInductivePositiveVector:
                case QuantityType.ReactiveEnergyInductiveNegativeVector:
                case QuantityType.ReactiveEnergyCapacitivePositiveVector:
                case QuantityType.ReactiveEnergyCapacitiveNegativeVector:
                case QuantityType.ReactiveEnergyVector:
                case QuantityType.FundamentalReactiveEnergyPositiveArithmetic:
                case QuantityType.FundamentalReactiveEnergyNegativeArithmetic:
                case QuantityType.FundamentalReactiveEnergyArithmetic:
                case QuantityType.InverterActiveEnergyDcPositive:
                case QuantityType.InverterActiveEnergyDcNegative:
                case QuantityType.InverterActiveEnergyDc:
                case QuantityType.MeterEnergy:
                case QuantityType.ApparentEnergyEffectivePositive:
                case QuantityType.ApparentEnergyEffectiveNegative:
                    // Because of the else branch, this group behaves exactly like the MeanCalc
                    // group when the flag is false. Placing a type here instead of there therefore
                    // matters only for providers built with true.
                    if (this._energiesAsSum)
                    { return new SumCalc(); }
                    else 
                    { return new MeanCalc(); }
                // These types get DummyCalc instead of the exception: None, Unknown, DateTime, the
                // flag types, events, signalling events and alarms. Listing them here means
                // GetCalculator returns for them; removing one sends it to the default branch,
                // which throws.
                case QuantityType.None:
                case QuantityType.FlickerFlags:
                case QuantityType.DateTime:
                case QuantityType.Events:
                case QuantityType.SignallingEvents:
                case QuantityType.Alarms:
                case QuantityType.IpFlags:
                case QuantityType.Unknown:
                case QuantityType.Flag:
                    return new DummyCalc();
                // This branch is reached by any value without a case label, including an integer
                // cast to QuantityType that matches no named member. The message says
                // AverageCalculatorProvider rather than this class's name, so search for both
                // names when tracing where it was thrown.
                default:
                    throw new NotImplementedException("Quantity type in AverageCalculatorProvider not supported!");
            }
        }
    }
}
