/*
 * Picks, for each QuantityType, which ICalculator combines that quantity's readings when intervals
 * are merged. The constructor stores one flag. GetCalculator runs a single switch that puts every
 * listed type into one of five groups: no arithmetic, energy-style accumulation, root-mean-square,
 * plain mean, or mean with missing values counted as zero. Only the energy group reads the flag,
 * and it uses the flag to choose between SumCalc and MeanCalc. The provider keeps no other state,
 * so GetCalculator can be called any number of times and in any order without one call affecting
 * another, and types outside the lists end in an exception.
 */
using System;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.Calculator;

namespace Elsalix.PowerView.V3.Common.Calculator
{
    /// <summary>
    /// Maps each quantity type to the rule used to merge its readings into a longer averaging
    /// interval; every call returns a new calculator instance.
    /// </summary>
    public class AverageIntervalCalculatorProvider : IAverageIntervalCalculatorProvider
    {
        /// <summary>
        /// Fixed at construction, so one provider instance always treats energies the same way;
        /// build another provider to switch between summing and averaging.
        /// </summary>
        private readonly bool _shouldUseSumOverAvg;

        /// <summary>
        /// When shouldSumEnergies is true, energy readings are added up across the merged
        /// intervals; when false they are averaged like a plain factor.
        /// </summary>
        public AverageIntervalCalculatorProvider(bool shouldSumEnergies)
        {
            // The flag is read only inside GetCalculator's energy group; every other group returns
            // the same calculator class whatever was passed here. With false, ActiveEnergy gets a
            // MeanCalc, the same class Temperature gets.
            _shouldUseSumOverAvg = shouldSumEnergies;
        }

        /// <summary>
        /// Throws NotImplementedException for any quantity type not listed below, so a newly added
        /// QuantityType value must be placed in one of these groups before it can be averaged.
        /// </summary>
        public ICalculator GetCalculator(QuantityType qType)
        {
            // C# rejects a switch that repeats a case label, so each QuantityType can sit in at
            // most one group, and moving a type means deleting it from its old list. Labels with
            // no statements between them share the next return, and the comments and blank lines
            // inside a list do not end that shared section.
            switch (qType)
            {
                #region DUMMY CALC

                // These types hold flags, timestamps or event markers rather than measured
                // magnitudes, so they get a calculator that does no arithmetic on them.
                case QuantityType.None:
                // None and Unknown are routed here rather than to default, so they yield a
                // calculator instead of throwing; dropping their labels would make GetCalculator
                // throw for them.
                case QuantityType.FlickerFlags:
                case QuantityType.DateTime:
                case QuantityType.Events:
                case QuantityType.SignallingEvents:
                case QuantityType.Alarms:
                case QuantityType.IpFlags:
                case QuantityType.Unknown:
                case QuantityType.Flag:
                    // Each call for a dummy type builds its own new instance; nothing is cached
                    // between calls.
                    return new DummyCalc();

                #endregion

                #region SUM CALC
                // Energies accumulate over time, so merging two 10-minute energies of 5 and 7
                // gives 12 for the 20-minute interval when summing, or 6 when averaging.
                case QuantityType.ZeroCrossing:
                // The energy group runs from ZeroCrossing down to ApparentEnergyEffectiveNegative;
                // an energy type added to any other list would ignore the constructor flag.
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
                // Inverter DC energies follow the flag here, while inverter DC powers further down
                // always get MeanCalcNanAsZero and inverter DC voltages and currents get
                // RootMeanSquareCalc.
                case QuantityType.InverterActiveEnergyDcPositive:
                case QuantityType.InverterActiveEnergyDcNegative:
                case QuantityType.InverterActiveEnergyDc:
                // No energy type appears in the root-mean-square, plain-mean or NaN-as-zero lists,
                // so every energy's calculator depends on the constructor flag.
                case QuantityType.MeterEnergy:
                case QuantityType.ApparentEnergyEffectivePositive:
                case QuantityType.ApparentEnergyEffectiveNegative:
                    // Zero crossings are counted here as well, so the same flag decides whether
                    // their counts are added or averaged.
                    if (_shouldUseSumOverAvg)
                    {
                        // Flag true gives the sum calculator, which no other group in this switch
                        // returns.
                        return new SumCalc();
                    }
                    // Flag false gives MeanCalc, the same class the plain-mean group returns, not
                    // the MeanCalcNanAsZero that powers receive, so energies and powers get
                    // different calculators even when both are averaged.
                    return new MeanCalc();
                #endregion

                #region RMS_CALC
                // Voltage- and current-like magnitudes are combined by root-mean-square: readings
                // of 3 and 4 give sqrt((9 + 16) / 2), about 3.54, rather than the plain mean 3.5.
                case QuantityType.Frequency:     
                // Every frequency variant ends at the RootMeanSquareCalc return below.
                case QuantityType.Frequency10s:
                case QuantityType.Frequency10sDetailed:  
                case QuantityType.FrequencyDeviationPositive:  
                case QuantityType.FrequencyDeviationNegative:  
                case QuantityType.Frequency_deviation:
                case QuantityType.ZeroCurrent:
                // BatteryVoltage is merged by root-mean-square here, whereas BatteryTemperature is
                // in the plain-mean group.
                case QuantityType.BatteryVoltage:

                // Harmonic and interharmonic magnitudes use the same root-mean-square rule as the
                // fundamental voltage and current.
                case QuantityType.VoltageHarmonic:
                // Only the voltage and current harmonics and interharmonics land here;
                // PowerHarmonic and its positive and negative forms are in the NaN-as-zero group.
                case QuantityType.CurrentHarmonic: 
                case QuantityType.VoltageInterHarmonic: 
                case QuantityType.CurrentInterHarmonic: 
                case QuantityType.MultipleHarmonicsAnalysis: 
                case QuantityType.MultipleInterHarmonicsAnalysis:

                // Peaks, crest factors, distortion, flicker, symmetry and sequence values are all
                // merged by root-mean-square too, even where the name suggests a maximum or
                // minimum.
                case QuantityType.Voltage: 
                // The plain Voltage and Current labels continue the same shared case section, so
                // every label from Frequency through InverterCurrentAc returns the one calculator
                // at the end of this region.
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
                // THD and TDD are merged here, while PartialWeightedHarmonicDistortionVoltage and
                // PartialWeightedHarmonicDistortionCurrent sit in the NaN-as-zero group, so the
                // distortion measures do not all share a calculator.
                case QuantityType.VoltageTHD: 
                case QuantityType.CurrentTHD: 
                case QuantityType.CurrentTDD: 
                case QuantityType.FlickerPST1min:
                case QuantityType.FlickerPST:
                case QuantityType.FlickerPLT:  
                // Symmetry and unsymmetry values for every sequence, for both voltage and current,
                // go to RootMeanSquareCalc, as do the sequence ratios and sequence magnitudes
                // listed below.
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
                // Both related custom quantity types are in this group, and neither appears
                // anywhere else in the switch.
                case QuantityType.VoltageRelatedCustomQuantity:
                case QuantityType.CurrentRelatedCustomQuantity:
                // Signaling and Signalling3s are both listed here under these spellings and both
                // get RootMeanSquareCalc, while SignallingEvents is in the dummy group.
                case QuantityType.Signaling:            
                case QuantityType.Signaling3sOverLimitCounter:
                case QuantityType.VoltageUnsymmetryPositive:
                case QuantityType.CurrentUnsymmetryPositive:
                // HarmonicPollution is here together with its negative and positive forms listed
                // further down.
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
                // The voltage deviation percentages are merged here, but
                // VoltageDeviationPercMaxLimit and VoltageDeviationPercMinLimit are in the
                // NaN-as-zero group, so a deviation and its limits get different calculators.
                case QuantityType.VoltagePositiveDeviationPerc:
                case QuantityType.VoltageNegativeDeviationPerc:
                case QuantityType.VoltageDeviationPerc:
                // Frequency1MinOver10sDetailed and Frequency15MinOver10sDetailed share the
                // calculator of Frequency10sDetailed above.
                case QuantityType.Frequency1MinOver10sDetailed:
                case QuantityType.Frequency15MinOver10sDetailed:
                case QuantityType.DeltaVoltage:
                case QuantityType.Signalling3s:
                // Unbalance phases and amplitudes for voltage and current are all here, whereas
                // LoadUnbalance and the FundamentalTotalLoadUnbalance types use the plain mean.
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
                // Inverter voltages and currents in every listed form are here; inverter powers,
                // energies, efficiency and ripple factor each belong to a different group.
                case QuantityType.InverterVoltage:
                case QuantityType.InverterCurrent:
                case QuantityType.InverterVoltageRms:
                case QuantityType.InverterVoltageDc:
                case QuantityType.InverterVoltageAc:
                case QuantityType.InverterCurrentRms:
                case QuantityType.InverterCurrentDc:
                case QuantityType.InverterCurrentAc:

                    // This is the largest group, and it ignores the constructor flag; a new
                    // instance is returned on each call.
                    return new RootMeanSquareCalc();
                #endregion

                #region MEAN CALC
                // Displacement factors, tangents, temperatures and other ratios use a plain
                // arithmetic mean: 0.9 and 0.7 give 0.8.
                case QuantityType.DisplacementFactor: 
                // DisplacementFactorEffective is not in this list. It gets MeanCalcNanAsZero with
                // the power factors, so only these ten displacement factor types use MeanCalc.
                case QuantityType.DisplacementFactorInductive: 
                case QuantityType.DisplacementFactorInductivePositive: 
                case QuantityType.DisplacementFactorInductiveNegative: 
                case QuantityType.DisplacementFactorCapacitive:
                case QuantityType.DisplacementFactorCapacitivePositive: 
                case QuantityType.DisplacementFactorCapacitiveNegative:   
                case QuantityType.DisplacementFactorUniversal:   
                case QuantityType.DisplacementFactorUniversalNegative:   
                case QuantityType.DisplacementFactorUniversalPositive:
                // Temperature and the other non-electrical readings in this group share the plain
                // mean with the factors above.
                case QuantityType.Temperature:  
                // Capacitance, LoadUnbalance and KFactor also take MeanCalc, so none of them
                // follows the constructor flag.
                case QuantityType.Capacitance:          
                case QuantityType.LoadUnbalance:        
                case QuantityType.KFactor:              
                // All five Tangens types are in this group and nowhere else in the switch.
                case QuantityType.TangensInductivePositive:
                case QuantityType.TangensInductiveNegative:
                case QuantityType.TangensCapacitivePositive:
                case QuantityType.TangensCapacitiveNegative:
                case QuantityType.Tangens:
                // FundamentalTotalLoadUnbalance and its signed forms use MeanCalc, whereas
                // FundamentalTotalActivePower and its signed forms use MeanCalcNanAsZero.
                case QuantityType.FundamentalTotalLoadUnbalance:
                case QuantityType.FundamentalTotalLoadUnbalanceNegative:
                case QuantityType.FundamentalTotalLoadUnbalancePositive:
                case QuantityType.BatteryTemperature:
                // InverterEfficiency and InverterRippleFactor are the only inverter types that
                // receive MeanCalc.
                case QuantityType.InverterEfficiency:
                case QuantityType.InverterRippleFactor:
                case QuantityType.TransformerDeratingFactor:
                    // This is the same class the energy group returns when summing is off, and a
                    // fresh instance is built on each call.
                    return new MeanCalc();

                #endregion

                #region MEAN CALC WITH NAN AS ZERO
                // Powers and power factors use a mean that counts a missing (NaN) reading as zero,
                // so 10, NaN and 20 average to 10 rather than 15 and one gap never turns the whole
                // result into NaN.
                case QuantityType.ApparentPowerPositive:
                // Each type from here down to ReactivePowerSum returns MeanCalcNanAsZero, whatever
                // the constructor flag holds.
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
                // The unsigned ApparentPower, ActivePower and ReactivePower share this group with
                // their signed forms, so choosing a sign never changes the calculator.
                case QuantityType.ApparentPower: 
                case QuantityType.ActivePower:        
                case QuantityType.ReactivePower:       
                case QuantityType.PowerFactorCapacitive: 
                case QuantityType.PowerFactorInductive:
                case QuantityType.VectorPowerFactorCapacitive: 
                case QuantityType.VectorPowerFactorInductive: 
                case QuantityType.PowerFactor:     
                case QuantityType.PowerFactorVector: 
                // Distortion reactive powers for current, voltage and harmonics are all here, in
                // total, positive and negative form.
                case QuantityType.CurrentDistortionReactivePower: 
                case QuantityType.CurrentDistortionReactivePowerPositive: 
                case QuantityType.CurrentDistortionReactivePowerNegative: 
                case QuantityType.VoltageDistortionReactivePower: 
                case QuantityType.VoltageDistortionReactivePowerPositive: 
                case QuantityType.VoltageDistortionReactivePowerNegative: 
                case QuantityType.HarmonicDistortionReactivePower: 
                case QuantityType.HarmonicDistortionReactivePowerPositive: 
                case QuantityType.HarmonicDistortionReactivePowerNegative: 
                // Effective apparent powers and PowerFactorEffective are here, while
                // ApparentEnergyEffectivePositive and ApparentEnergyEffectiveNegative are in the
                // energy group, so the flag reaches only the effective energies.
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
                // The voltage deviation limits and the Error type are grouped with the powers and
                // follow the same NaN-as-zero mean.
                case QuantityType.VoltageDeviationPercMaxLimit:
                case QuantityType.VoltageDeviationPercMinLimit:
                // Each Vector and Arithmetic variant below has its own label, because a case label
                // matches one exact enum value; a new variant is not picked up by its name and
                // needs its own line.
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
                // FundamentalTotalActivePowerPositive and FundamentalTotalActivePowerNegative are
                // here, and the unsigned FundamentalTotalActivePower further down is in this group
                // as well.
                case QuantityType.FundamentalTotalActivePowerPositive:
                case QuantityType.FundamentalTotalActivePowerNegative:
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
                // The PowerHarmonic types are kept apart from the VoltageHarmonic and
                // CurrentHarmonic types in the root-mean-square group.
                case QuantityType.PowerHarmonicPositive: 
                case QuantityType.PowerHarmonicNegative: 
                case QuantityType.PowerHarmonic:
                // Inverter power types, AC and DC, signed or unsigned, all use this calculator.
                case QuantityType.InverterActivePower:
                case QuantityType.InverterActivePowerDc:
                case QuantityType.InverterApparentPowerAc:
                case QuantityType.InverterActivePowerPositive:
                case QuantityType.InverterActivePowerNegative:
                case QuantityType.InverterActivePowerDcPositive:
                case QuantityType.InverterActivePowerDcNegative:
                case QuantityType.InverterApparentPowerAcPositive:
                case QuantityType.InverterApparentPowerAcNegative:
                case QuantityType.Error:
                case QuantityType.PartialWeightedHarmonicDistortionVoltage:
                case QuantityType.PartialWeightedHarmonicDistortionCurrent:
                // The Sum-named power types are averaged with MeanCalcNanAsZero, not added, and
                // the constructor flag does not change that; only the energy group can be switched
                // to SumCalc.
                case QuantityType.ActivePowerSumNegative:
                case QuantityType.ReactivePowerSumNegative:
                case QuantityType.ActivePowerSumPositive:
                case QuantityType.ReactivePowerSumPositive:
                case QuantityType.ActivePowerSum:
                case QuantityType.ReactivePowerSum:
                    // One new MeanCalcNanAsZero is built per call and returned as ICalculator,
                    // like every other branch.
                    return new MeanCalcNanAsZero();
                #endregion


                // Reached only by types in none of the groups above; the message names the
                // unsupported type.
                default:
                    // An integer cast to QuantityType that matches no defined member also lands
                    // here, and the interpolation then prints the number instead of a name. The
                    // exception is not caught in this method, so callers must either handle it or
                    // pass only types that are listed.
                    throw new NotImplementedException($"{qType} in AverageCalculatorProvider not supported!");
            }
        }

    }
}
