/*
 * Picks the ICalculator object for a given QuantityType through one switch in GetCalculator. Every
 * listed type falls into one of four groups, and each group gets a new instance of DummyCalc,
 * SumCalc, RootMeanSquareCalcNanAsZero or MeanCalcNanAsZero. The class has no fields, so the
 * result depends only on the argument, and calls can come in any order or at the same time. Any
 * value that no case lists, including enum members added later, throws NotImplementedException
 * instead of getting a default calculator.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.Calculator;
using System;

namespace Elsalix.PowerView.V3.Common.Calculator
{

    /// <summary>
    /// Callers can hold this provider through IAverageIntervalCalculatorProvider. The class keeps
    /// no state and can be created or shared freely. Nothing is cached here, because GetCalculator
    /// builds a fresh calculator on every call.
    /// </summary>
    public class AveragePercIntervalCalculatorProvider : IAverageIntervalCalculatorProvider
    {
        /// <summary>
        /// Returns a new calculator object on every call, even for the same qType. For example, two
        /// calls with QuantityType.Voltage give two separate RootMeanSquareCalcNanAsZero instances,
        /// so any state one calculator gathers is never seen by another caller. An enum argument
        /// can't be null, so the only failure here is the default branch.
        /// </summary>
        public ICalculator GetCalculator(QuantityType qType)
        {
            // The stacked case labels share the body that follows them, because C# doesn't let one
            // non-empty section fall into the next. The order of the groups doesn't change the
            // result. The compiler rejects a duplicate label, so a QuantityType can sit in only
            // one group. To move a type to another calculator, take its label out of the old
            // group, or the build fails.
            switch (qType)
            {
                // This first group covers None, Unknown, flags, timestamps, events, signalling
                // events and alarms. They all map to DummyCalc, so they still get a calculator
                // object instead of reaching the throwing default branch.
                case QuantityType.None:
                case QuantityType.FlickerFlags:
                case QuantityType.DateTime:
                case QuantityType.Events:
                case QuantityType.SignallingEvents:
                case QuantityType.Alarms:
                case QuantityType.IpFlags:
                case QuantityType.Unknown:
                case QuantityType.Flag:
                    // A new DummyCalc for each call. Any code that runs every quantity of a record
                    // through this provider can then handle these non-measurement types without
                    // special checks before the call.
                    return new DummyCalc();
                // ZeroCrossing sits at the top of the SumCalc group, next to the energy counters,
                // not with Frequency in the RootMeanSquareCalcNanAsZero group. Moving it changes
                // which calculator callers get for that type.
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
                // ActiveEnergy, ReactiveEnergy and ApparentEnergy, the totals with no direction,
                // are in the same group as their Positive and Negative variants. So the total and
                // each directional part get the same kind of calculator.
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
                // The inverter DC energy types and MeterEnergy share this SumCalc group with the
                // grid energy types. The inverter power and inverter voltage or current types are
                // in other groups further down.
                case QuantityType.InverterActiveEnergyDcPositive:
                case QuantityType.InverterActiveEnergyDcNegative:
                case QuantityType.InverterActiveEnergyDc:
                case QuantityType.MeterEnergy:
                case QuantityType.ApparentEnergyEffectivePositive:
                case QuantityType.ApparentEnergyEffectiveNegative:
                    // A new SumCalc for each energy-type request. Example:
                    // GetCalculator(QuantityType.ActiveEnergyPositive) returns a SumCalc, while
                    // GetCalculator(QuantityType.ActivePowerPositive) goes on to the
                    // MeanCalcNanAsZero group.
                    return new SumCalc();
                // Frequency and its variants start the RootMeanSquareCalcNanAsZero group. The
                // group also covers voltages, currents, harmonics, THD, flicker, symmetry,
                // sequence components, deviation percentages and inverter voltages and currents.
                case QuantityType.Frequency:
                case QuantityType.Frequency10s:
                case QuantityType.Frequency10sDetailed:
                case QuantityType.FrequencyDeviationPositive:
                case QuantityType.FrequencyDeviationNegative:
                case QuantityType.ZeroCurrent:
                // BatteryVoltage is in this group with the line voltages. BatteryTemperature,
                // further down, is in the MeanCalcNanAsZero group, so the two battery quantities
                // get different calculators.
                case QuantityType.BatteryVoltage:
                case QuantityType.VoltageHarmonic:
                case QuantityType.CurrentHarmonic:
                case QuantityType.VoltageInterHarmonic:
                case QuantityType.CurrentInterHarmonic:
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
                // The "SincePeakReset" peak and RMS types are in this group too. They get the same
                // calculator as the plain Voltage and Current types, not one of their own.
                case QuantityType.VoltageMaxPeakRmsSincePeakReset:
                case QuantityType.CurrentMaxPeakRmsSincePeakReset:
                case QuantityType.VoltageMaxRmsSincePeakReset:
                case QuantityType.CurrentMaxRmsSincePeakReset:
                case QuantityType.VoltageMinRmsSincePeakReset:
                case QuantityType.CurrentMinRmsSincePeakReset:
                case QuantityType.VoltageTHD:
                case QuantityType.CurrentTHD:
                case QuantityType.CurrentTDD:
                // All three flicker quantities, PST1min, PST and PLT, map here. FlickerFlags is in
                // the DummyCalc group instead.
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
                // The custom quantities tied to voltage and current are in this group as well. A
                // new custom quantity type needs its own label somewhere in the switch, or it
                // reaches the throwing default branch.
                case QuantityType.VoltageRelatedCustomQuantity:
                case QuantityType.CurrentRelatedCustomQuantity:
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
                // The voltage deviation percentages are in this group.
                // VoltageDeviationPercMaxLimit and VoltageDeviationPercMinLimit are in the
                // MeanCalcNanAsZero group, so a deviation value and its limits get different
                // calculators.
                case QuantityType.VoltagePositiveDeviationPerc:
                case QuantityType.VoltageNegativeDeviationPerc:
                case QuantityType.VoltageDeviationPerc:
                case QuantityType.Frequency1MinOver10sDetailed:
                case QuantityType.Frequency15MinOver10sDetailed:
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
                // The inverter voltage and current types, RMS, DC and AC, close this group. The
                // inverter power, efficiency and ripple types are in the next group.
                case QuantityType.InverterVoltage:
                case QuantityType.InverterCurrent:
                case QuantityType.InverterVoltageRms:
                case QuantityType.InverterVoltageDc:
                case QuantityType.InverterVoltageAc:
                case QuantityType.InverterCurrentRms:
                case QuantityType.InverterCurrentDc:
                case QuantityType.InverterCurrentAc:
                    // A new RootMeanSquareCalcNanAsZero for each request in this group. Example:
                    // GetCalculator(QuantityType.VoltageTHD) and
                    // GetCalculator(QuantityType.CurrentHarmonic) each return their own instance
                    // of this type.
                    return new RootMeanSquareCalcNanAsZero();
                // The MeanCalcNanAsZero group starts here. It covers active, reactive and apparent
                // power in their fundamental, harmonic, vector and arithmetic forms, plus power
                // and displacement factors, tangens and a set of other single-value quantities.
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
                // Temperature and Capacitance are in the middle of the power types, so they get
                // the same calculator as power quantities, not as voltages.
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
                // LoadUnbalance is here, along with the FundamentalTotalLoadUnbalance types
                // further down. The voltage and current unbalance types are in the
                // RootMeanSquareCalcNanAsZero group above.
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
                // KFactor and the deviation percentage limits are in this group. So is
                // TransformerDeratingFactor further down.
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
                // BatteryTemperature, the PowerHarmonic types and the inverter power, efficiency
                // and ripple types all map here.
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
                // Error is in this group, not in the DummyCalc group with Unknown and None. So a
                // request for QuantityType.Error gets a MeanCalcNanAsZero, not a DummyCalc.
                case QuantityType.Error:
                case QuantityType.TransformerDeratingFactor:
                // The partial weighted harmonic distortion types for voltage and current are in
                // this group, while VoltageTHD and CurrentTHD map to RootMeanSquareCalcNanAsZero.
                case QuantityType.PartialWeightedHarmonicDistortionVoltage:
                case QuantityType.PartialWeightedHarmonicDistortionCurrent:
                // The ActivePowerSum and ReactivePowerSum types are in this group, not in the
                // SumCalc group. The word "Sum" in their names has no effect on which calculator
                // they get.
                case QuantityType.ActivePowerSumNegative:
                case QuantityType.ReactivePowerSumNegative:
                case QuantityType.ActivePowerSumPositive:
                case QuantityType.ReactivePowerSumPositive:
                case QuantityType.ActivePowerSum:
                case QuantityType.ReactivePowerSum:
                    // A new MeanCalcNanAsZero for each request in this group. Example:
                    // GetCalculator(QuantityType.PowerFactor) returns one, and so does
                    // GetCalculator(QuantityType.Temperature).
                    return new MeanCalcNanAsZero();
                // Any other value reaches this branch: an enum member that no case lists, or an
                // integer cast to QuantityType that matches no label. The provider then returns no
                // calculator at all.
                default:
                    // The message comes from nameof(AverageCalculatorProvider), so the exception
                    // text carries that class name, not AveragePercIntervalCalculatorProvider.
                    throw new NotImplementedException($"Quantity type in {nameof(AverageCalculatorProvider)} not supported!");
            }
        }
    }
}
