namespace Elsalix.PowerView.Presentation.Properties {
    using System;
    
    
    internal partial class Resources {
        
        internal static string QTypeSymbolTangensInductivePositive {
            get {
                return ResourceManager.GetString("QTypeSymbolTangensInductivePositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pt.
        /// </summary>
        internal static string QTypeSymbolTangensTotal {
            get {
                return ResourceManager.GetString("QTypeSymbolTangensTotal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T.
        /// </summary>
        internal static string QTypeSymbolTemperature {
            get {
                return ResourceManager.GetString("QTypeSymbolTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TDF.
        /// </summary>
        internal static string QTypeSymbolTransformerDeratingFactor {
            get {
                return ResourceManager.GetString("QTypeSymbolTransformerDeratingFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ss.
        /// </summary>
        internal static string QTypeSymbolUnbalancedFundamentalApparentPower {
            get {
                return ResourceManager.GetString("QTypeSymbolUnbalancedFundamentalApparentPower", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolUnbalancedFundamentalApparentPowerNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolUnbalancedFundamentalApparentPowerNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ss(+).
        /// </summary>
        internal static string QTypeSymbolUnbalancedFundamentalApparentPowerPositive {
            get {
                return ResourceManager.GetString("QTypeSymbolUnbalancedFundamentalApparentPowerPositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uunder.
        /// </summary>
        internal static string QTypeSymbolUnderVoltage {
            get {
                return ResourceManager.GetString("QTypeSymbolUnderVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNK.
        /// </summary>
        internal static string QTypeSymbolUnknown {
            get {
                return ResourceManager.GetString("QTypeSymbolUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Se.
        /// </summary>
        internal static string QTypeSymbolVectorApparentPowerEffective {
            get {
                return ResourceManager.GetString("QTypeSymbolVectorApparentPowerEffective", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolVectorApparentPowerEffectiveNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolVectorApparentPowerEffectiveNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Se(+).
        /// </summary>
        internal static string QTypeSymbolVectorApparentPowerEffectivePositive {
            get {
                return ResourceManager.GetString("QTypeSymbolVectorApparentPowerEffectivePositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PF(C).
        /// </summary>
        internal static string QTypeSymbolVectorPowerFactorCapacitive {
            get {
                return ResourceManager.GetString("QTypeSymbolVectorPowerFactorCapacitive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PF(C-).
        /// </summary>
        internal static string QTypeSymbolVectorPowerFactorCapacitiveNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolVectorPowerFactorCapacitiveNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PF(C+).
        /// </summary>
        internal static string QTypeSymbolVectorPowerFactorCapacitivePositive {
            get {
                return ResourceManager.GetString("QTypeSymbolVectorPowerFactorCapacitivePositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PF(L).
        /// </summary>
        internal static string QTypeSymbolVectorPowerFactorInductive {
            get {
                return ResourceManager.GetString("QTypeSymbolVectorPowerFactorInductive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PF(L-).
        /// </summary>
        internal static string QTypeSymbolVectorPowerFactorInductiveNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolVectorPowerFactorInductiveNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PF(L+).
        /// </summary>
        internal static string QTypeSymbolVectorPowerFactorInductivePositive {
            get {
                return ResourceManager.GetString("QTypeSymbolVectorPowerFactorInductivePositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PF.
        /// </summary>
        internal static string QTypeSymbolVectorPowerFactorTotal {
            get {
                return ResourceManager.GetString("QTypeSymbolVectorPowerFactorTotal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PF(-).
        /// </summary>
        internal static string QTypeSymbolVectorPowerFactorUniversalNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolVectorPowerFactorUniversalNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PF(+).
        /// </summary>
        internal static string QTypeSymbolVectorPowerFactorUniversalPositive {
            get {
                return ResourceManager.GetString("QTypeSymbolVectorPowerFactorUniversalPositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to U.
        /// </summary>
        internal static string QTypeSymbolVoltage {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to CCU.
        /// </summary>
        internal static string QTypeSymbolVoltageCrestFactor {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageCrestFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dU%.
        /// </summary>
        internal static string QTypeSymbolVoltageDeviationPerc {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageDeviationPerc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dU%(+).
        /// </summary>
        internal static string QTypeSymbolVoltageDeviationPercMaxLimit {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageDeviationPercMaxLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dU%(-).
        /// </summary>
        internal static string QTypeSymbolVoltageDeviationPercMinLimit {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageDeviationPercMinLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Qd.
        /// </summary>
        internal static string QTypeSymbolVoltageDistortionReactivePower {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageDistortionReactivePower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Qd(-).
        /// </summary>
        internal static string QTypeSymbolVoltageDistortionReactivePowerNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageDistortionReactivePowerNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Qd(+).
        /// </summary>
        internal static string QTypeSymbolVoltageDistortionReactivePowerPositive {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageDistortionReactivePowerPositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Qd.
        /// </summary>
        internal static string QTypeSymbolVoltageDistortionReactivePowerTotal {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageDistortionReactivePowerTotal", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolVoltageHarmonic {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageHarmonic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolVoltageInterHarmonic {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageInterHarmonic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Umax.
        /// </summary>
        internal static string QTypeSymbolVoltageMaxPeak {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageMaxPeak", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Umax(m).
        /// </summary>
        internal static string QTypeSymbolVoltageMaxPeakRmsSincePeakReset {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageMaxPeakRmsSincePeakReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Umax(r).
        /// </summary>
        internal static string QTypeSymbolVoltageMaxRmsSincePeakReset {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageMaxRmsSincePeakReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Umin.
        /// </summary>
        internal static string QTypeSymbolVoltageMinPeak {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageMinPeak", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Umin(m).
        /// </summary>
        internal static string QTypeSymbolVoltageMinRmsSincePeakReset {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageMinRmsSincePeakReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dU%(-).
        /// </summary>
        internal static string QTypeSymbolVoltageNegativeDeviationPerc {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageNegativeDeviationPerc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dU%(+).
        /// </summary>
        internal static string QTypeSymbolVoltagePositiveDeviationPerc {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltagePositiveDeviationPerc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uc.
        /// </summary>
        internal static string QTypeSymbolVoltageRelatedCustomQuantity {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageRelatedCustomQuantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to kU.
        /// </summary>
        internal static string QTypeSymbolVoltageSymmetry {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageSymmetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to kU2.
        /// </summary>
        internal static string QTypeSymbolVoltageSymmetryNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageSymmetryNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to kU1.
        /// </summary>
        internal static string QTypeSymbolVoltageSymmetryPositive {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageSymmetryPositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to kU0.
        /// </summary>
        internal static string QTypeSymbolVoltageSymmetryZero {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageSymmetryZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uthd.
        /// </summary>
        internal static string QTypeSymbolVoltageTHD {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageTHD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to U2.
        /// </summary>
        internal static string QTypeSymbolVoltageUnbalanceNegativeAmplitude {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageUnbalanceNegativeAmplitude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to φU2.
        /// </summary>
        internal static string QTypeSymbolVoltageUnbalanceNegativePhase {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageUnbalanceNegativePhase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to U1.
        /// </summary>
        internal static string QTypeSymbolVoltageUnbalancePositiveAmplitude {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageUnbalancePositiveAmplitude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to φU1.
        /// </summary>
        internal static string QTypeSymbolVoltageUnbalancePositivePhase {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageUnbalancePositivePhase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to U0.
        /// </summary>
        internal static string QTypeSymbolVoltageUnbalanceZeroAmplitude {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageUnbalanceZeroAmplitude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to φU0.
        /// </summary>
        internal static string QTypeSymbolVoltageUnbalanceZeroPhase {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageUnbalanceZeroPhase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to kU.
        /// </summary>
        internal static string QTypeSymbolVoltageUnsymmetry {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageUnsymmetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to kU2.
        /// </summary>
        internal static string QTypeSymbolVoltageUnsymmetryNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageUnsymmetryNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to kU1.
        /// </summary>
        internal static string QTypeSymbolVoltageUnsymmetryPositive {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageUnsymmetryPositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to kU0.
        /// </summary>
        internal static string QTypeSymbolVoltageUnsymmetryZero {
            get {
                return ResourceManager.GetString("QTypeSymbolVoltageUnsymmetryZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ZC.
        /// </summary>
        internal static string QTypeSymbolZeroCrossing {
            get {
                return ResourceManager.GetString("QTypeSymbolZeroCrossing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I0.
        /// </summary>
        internal static string QTypeSymbolZeroCurrent {
            get {
                return ResourceManager.GetString("QTypeSymbolZeroCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3I0.
        /// </summary>
        internal static string QTypeSymbolZeroSequenceCurrent {
            get {
                return ResourceManager.GetString("QTypeSymbolZeroSequenceCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3K0.
        /// </summary>
        internal static string QTypeSymbolZeroSequenceCurrentRatio {
            get {
                return ResourceManager.GetString("QTypeSymbolZeroSequenceCurrentRatio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3U0.
        /// </summary>
        internal static string QTypeSymbolZeroSequenceVoltage {
            get {
                return ResourceManager.GetString("QTypeSymbolZeroSequenceVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3K0.
        /// </summary>
        internal static string QTypeSymbolZeroSequenceVoltageRatio {
            get {
                return ResourceManager.GetString("QTypeSymbolZeroSequenceVoltageRatio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tangens.
        /// </summary>
        internal static string QTypeTangens {
            get {
                return ResourceManager.GetString("QTypeTangens", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tangens Capacitive (-).
        /// </summary>
        internal static string QTypeTangensCapacitiveNegative {
            get {
                return ResourceManager.GetString("QTypeTangensCapacitiveNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tangens capacitive (+).
        /// </summary>
        internal static string QTypeTangensCapacitivePositive {
            get {
                return ResourceManager.GetString("QTypeTangensCapacitivePositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tangens Inductive (-).
        /// </summary>
        internal static string QTypeTangensInductiveNegative {
            get {
                return ResourceManager.GetString("QTypeTangensInductiveNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tangens inductive (+).
        /// </summary>
        internal static string QTypeTangensInductivePositive {
            get {
                return ResourceManager.GetString("QTypeTangensInductivePositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temperature.
        /// </summary>
        internal static string QTypeTemperature {
            get {
                return ResourceManager.GetString("QTypeTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Transformer Derating Factor.
        /// </summary>
        internal static string QTypeTransformerDeratingFactor {
            get {
                return ResourceManager.GetString("QTypeTransformerDeratingFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unbalanced Fundamental Apparent Power.
        /// </summary>
        internal static string QTypeUnbalancedFundamentalApparentPower {
            get {
                return ResourceManager.GetString("QTypeUnbalancedFundamentalApparentPower", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Unbalanced Fundamental Apparent Power (-).
        /// </summary>
        internal static string QTypeUnbalancedFundamentalApparentPowerNegative {
            get {
                return ResourceManager.GetString("QTypeUnbalancedFundamentalApparentPowerNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Unbalanced Fundamental Apparent Power (+).
        /// </summary>
        internal static string QTypeUnbalancedFundamentalApparentPowerPositive {
            get {
                return ResourceManager.GetString("QTypeUnbalancedFundamentalApparentPowerPositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Under Voltage.
        /// </summary>
        internal static string QTypeUnderVoltage {
            get {
                return ResourceManager.GetString("QTypeUnderVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        internal static string QTypeUnknown {
            get {
                return ResourceManager.GetString("QTypeUnknown", resourceCulture);
            }
        }
        
        internal static string QTypeVectorApparentPowerEffective {
            get {
                return ResourceManager.GetString("QTypeVectorApparentPowerEffective", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Vector Apparent Power Effective (-).
        /// </summary>
        internal static string QTypeVectorApparentPowerEffectiveNegative {
            get {
                return ResourceManager.GetString("QTypeVectorApparentPowerEffectiveNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vector apparent power effective (+).
        /// </summary>
        internal static string QTypeVectorApparentPowerEffectivePositive {
            get {
                return ResourceManager.GetString("QTypeVectorApparentPowerEffectivePositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vector Current Unsymmetry.
        /// </summary>
        internal static string QTypeVectorCurrentUnsymmetry {
            get {
                return ResourceManager.GetString("QTypeVectorCurrentUnsymmetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vector Current Unsymmetry (-).
        /// </summary>
        internal static string QTypeVectorCurrentUnsymmetryNegative {
            get {
                return ResourceManager.GetString("QTypeVectorCurrentUnsymmetryNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vector Current Unsymmetry (0).
        /// </summary>
        internal static string QTypeVectorCurrentUnsymmetryZero {
            get {
                return ResourceManager.GetString("QTypeVectorCurrentUnsymmetryZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vector Power Factor Capacitive.
        /// </summary>
        internal static string QTypeVectorPowerFactorCapacitive {
            get {
                return ResourceManager.GetString("QTypeVectorPowerFactorCapacitive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vector Power Factor Capacitive (-).
        /// </summary>
        internal static string QTypeVectorPowerFactorCapacitiveNegative {
            get {
                return ResourceManager.GetString("QTypeVectorPowerFactorCapacitiveNegative", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Vector Power Factor Capacitive (+).
        /// </summary>
        internal static string QTypeVectorPowerFactorCapacitivePositive {
            get {
                return ResourceManager.GetString("QTypeVectorPowerFactorCapacitivePositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vector Power Factor Inductive.
        /// </summary>
        internal static string QTypeVectorPowerFactorInductive {
            get {
                return ResourceManager.GetString("QTypeVectorPowerFactorInductive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vector Power Factor Inductive (-).
        /// </summary>
        internal static string QTypeVectorPowerFactorInductiveNegative {
            get {
                return ResourceManager.GetString("QTypeVectorPowerFactorInductiveNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vector Power Factor Inductive (+).
        /// </summary>
        internal static string QTypeVectorPowerFactorInductivePositive {
            get {
                return ResourceManager.GetString("QTypeVectorPowerFactorInductivePositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vector Power Factor.
        /// </summary>
        internal static string QTypeVectorPowerFactorUniversal {
            get {
                return ResourceManager.GetString("QTypeVectorPowerFactorUniversal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vector Power Factor (-).
        /// </summary>
        internal static string QTypeVectorPowerFactorUniversalNegative {
            get {
                return ResourceManager.GetString("QTypeVectorPowerFactorUniversalNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vector Power Factor (+).
        /// </summary>
        internal static string QTypeVectorPowerFactorUniversalPositive {
            get {
                return ResourceManager.GetString("QTypeVectorPowerFactorUniversalPositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vector Voltage Unsymmetry.
        /// </summary>
        internal static string QTypeVectorVoltageUnsymmetry {
            get {
                return ResourceManager.GetString("QTypeVectorVoltageUnsymmetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vector Voltage Unsymmetry (-).
        /// </summary>
        internal static string QTypeVectorVoltageUnsymmetryNegative {
            get {
                return ResourceManager.GetString("QTypeVectorVoltageUnsymmetryNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vector Voltage Unsymmetry (0).
        /// </summary>
        internal static string QTypeVectorVoltageUnsymmetryZero {
            get {
                return ResourceManager.GetString("QTypeVectorVoltageUnsymmetryZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage.
        /// </summary>
        internal static string QTypeVoltage {
            get {
                return ResourceManager.GetString("QTypeVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Crest Factor.
        /// </summary>
        internal static string QTypeVoltageCrestFactor {
            get {
                return ResourceManager.GetString("QTypeVoltageCrestFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Voltage Deviation Percentage.
        /// </summary>
        internal static string QTypeVoltageDeviationPerc {
            get {
                return ResourceManager.GetString("QTypeVoltageDeviationPerc", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Voltage Deviation Percentage Max Limit (+).
        /// </summary>
        internal static string QTypeVoltageDeviationPercMaxLimit {
            get {
                return ResourceManager.GetString("QTypeVoltageDeviationPercMaxLimit", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Voltage Deviation Percentage Min Limit (-).
        /// </summary>
        internal static string QTypeVoltageDeviationPercMinLimit {
            get {
                return ResourceManager.GetString("QTypeVoltageDeviationPercMinLimit", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Voltage Distortion Reactive Power.
        /// </summary>
        internal static string QTypeVoltageDistortionReactivePower {
            get {
                return ResourceManager.GetString("QTypeVoltageDistortionReactivePower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Distortion Reactive Power (-).
        /// </summary>
        internal static string QTypeVoltageDistortionReactivePowerNegative {
            get {
                return ResourceManager.GetString("QTypeVoltageDistortionReactivePowerNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Distortion Reactive Power (+).
        /// </summary>
        internal static string QTypeVoltageDistortionReactivePowerPositive {
            get {
                return ResourceManager.GetString("QTypeVoltageDistortionReactivePowerPositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Harmonic.
        /// </summary>
        internal static string QTypeVoltageHarmonic {
            get {
                return ResourceManager.GetString("QTypeVoltageHarmonic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage inter-Harmonic.
        /// </summary>
        internal static string QTypeVoltageInterHarmonic {
            get {
                return ResourceManager.GetString("QTypeVoltageInterHarmonic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Max Peak.
        /// </summary>
        internal static string QTypeVoltageMaxPeak {
            get {
                return ResourceManager.GetString("QTypeVoltageMaxPeak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Max Peak Rms Since Peak Reset.
        /// </summary>
        internal static string QTypeVoltageMaxPeakRmsSincePeakReset {
            get {
                return ResourceManager.GetString("QTypeVoltageMaxPeakRmsSincePeakReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Voltage Max Rms Since Peak Reset.
        /// </summary>
        internal static string QTypeVoltageMaxRmsSincePeakReset {
            get {
                return ResourceManager.GetString("QTypeVoltageMaxRmsSincePeakReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Min Peak.
        /// </summary>
        internal static string QTypeVoltageMinPeak {
            get {
                return ResourceManager.GetString("QTypeVoltageMinPeak", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Voltage Min Rms Since Peak Reset.
        /// </summary>
        internal static string QTypeVoltageMinRmsSincePeakReset {
            get {
                return ResourceManager.GetString("QTypeVoltageMinRmsSincePeakReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Negative Deviation Percentage.
        /// </summary>
        internal static string QTypeVoltageNegativeDeviationPerc {
            get {
                return ResourceManager.GetString("QTypeVoltageNegativeDeviationPerc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Positive Deviation Percentage.
        /// </summary>
        internal static string QTypeVoltagePositiveDeviationPerc {
            get {
                return ResourceManager.GetString("QTypeVoltagePositiveDeviationPerc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Related Custom Quantity.
        /// </summary>
        internal static string QTypeVoltageRelatedCustomQuantity {
            get {
                return ResourceManager.GetString("QTypeVoltageRelatedCustomQuantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Symmetry.
        /// </summary>
        internal static string QTypeVoltageSymmetry {
            get {
                return ResourceManager.GetString("QTypeVoltageSymmetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Symmetry Negative (-).
        /// </summary>
        internal static string QTypeVoltageSymmetryNegative {
            get {
                return ResourceManager.GetString("QTypeVoltageSymmetryNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Symmetry Positive (+).
        /// </summary>
        internal static string QTypeVoltageSymmetryPositive {
            get {
                return ResourceManager.GetString("QTypeVoltageSymmetryPositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Symmetry Zero (0).
        /// </summary>
        internal static string QTypeVoltageSymmetryZero {
            get {
                return ResourceManager.GetString("QTypeVoltageSymmetryZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Total Harmonic Distortion.
        /// </summary>
        internal static string QTypeVoltageTHD {
            get {
                return ResourceManager.GetString("QTypeVoltageTHD", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Voltage Unbalance Negative Amplitude.
        /// </summary>
        internal static string QTypeVoltageUnbalanceNegativeAmplitude {
            get {
                return ResourceManager.GetString("QTypeVoltageUnbalanceNegativeAmplitude", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Voltage Unbalance Negative Phase.
        /// </summary>
        internal static string QTypeVoltageUnbalanceNegativePhase {
            get {
                return ResourceManager.GetString("QTypeVoltageUnbalanceNegativePhase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Unbalance Positive Amplitude.
        /// </summary>
        internal static string QTypeVoltageUnbalancePositiveAmplitude {
            get {
                return ResourceManager.GetString("QTypeVoltageUnbalancePositiveAmplitude", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Voltage Unbalance Positive Phase.
        /// </summary>
        internal static string QTypeVoltageUnbalancePositivePhase {
            get {
                return ResourceManager.GetString("QTypeVoltageUnbalancePositivePhase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Unbalance Zero Amplitude.
        /// </summary>
        internal static string QTypeVoltageUnbalanceZeroAmplitude {
            get {
                return ResourceManager.GetString("QTypeVoltageUnbalanceZeroAmplitude", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Voltage Unbalance Zero Phase.
        /// </summary>
        internal static string QTypeVoltageUnbalanceZeroPhase {
            get {
                return ResourceManager.GetString("QTypeVoltageUnbalanceZeroPhase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Unsymmetry.
        /// </summary>
        internal static string QTypeVoltageUnsymmetry {
            get {
                return ResourceManager.GetString("QTypeVoltageUnsymmetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Unsymmetry Negative (-).
        /// </summary>
        internal static string QTypeVoltageUnsymmetryNegative {
            get {
                return ResourceManager.GetString("QTypeVoltageUnsymmetryNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Unsymmetry Positive (+).
        /// </summary>
        internal static string QTypeVoltageUnsymmetryPositive {
            get {
                return ResourceManager.GetString("QTypeVoltageUnsymmetryPositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Unsymmetry Zero (0).
        /// </summary>
        internal static string QTypeVoltageUnsymmetryZero {
            get {
                return ResourceManager.GetString("QTypeVoltageUnsymmetryZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zero crossing.
        /// </summary>
        internal static string QTypeZeroCrossing {
            get {
                return ResourceManager.GetString("QTypeZeroCrossing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zero Current.
        /// </summary>
        internal static string QTypeZeroCurrent {
            get {
                return ResourceManager.GetString("QTypeZeroCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zero Sequence Current.
        /// </summary>
        internal static string QTypeZeroSequenceCurrent {
            get {
                return ResourceManager.GetString("QTypeZeroSequenceCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zero Sequence Current Ratio.
        /// </summary>
        internal static string QTypeZeroSequenceCurrentRatio {
            get {
                return ResourceManager.GetString("QTypeZeroSequenceCurrentRatio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zero Sequence Voltage.
        /// </summary>
        internal static string QTypeZeroSequenceVoltage {
            get {
                return ResourceManager.GetString("QTypeZeroSequenceVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zero Sequence Voltage Ratio.
        /// </summary>
        internal static string QTypeZeroSequenceVoltageRatio {
            get {
                return ResourceManager.GetString("QTypeZeroSequenceVoltageRatio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capacitive.
        /// </summary>
        internal static string QualifierCapacitive {
            get {
                return ResourceManager.GetString("QualifierCapacitive", resourceCulture);
            }
        }
        
        internal static string QualifierCapacitiveName {
            get {
                return ResourceManager.GetString("QualifierCapacitiveName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inductive.
        /// </summary>
        internal static string QualifierInductive {
            get {
                return ResourceManager.GetString("QualifierInductive", resourceCulture);
            }
        }
        
        internal static string QualifierInductiveName {
            get {
                return ResourceManager.GetString("QualifierInductiveName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quantity.
        /// </summary>
        internal static string Quantity {
            get {
                return ResourceManager.GetString("Quantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick Event Info.
        /// </summary>
        internal static string QuickEventInfo {
            get {
                return ResourceManager.GetString("QuickEventInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Range.
        /// </summary>
        internal static string Range {
            get {
                return ResourceManager.GetString("Range", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record downloaded successfully..
        /// </summary>
        internal static string RecDownloadedSuccessfully {
            get {
                return ResourceManager.GetString("RecDownloadedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record to be downloaded.
        /// </summary>
        internal static string RecDownloadPending {
            get {
                return ResourceManager.GetString("RecDownloadPending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record erased.
        /// </summary>
        internal static string RecErased {
            get {
                return ResourceManager.GetString("RecErased", resourceCulture);
            }
        }
        
        internal static string RecordAddedDescription {
            get {
                return ResourceManager.GetString("RecordAddedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Record added.
        /// </summary>
        internal static string RecordAddedWarning {
            get {
                return ResourceManager.GetString("RecordAddedWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extended.
        /// </summary>
        internal static string RecordComplexityExtended {
            get {
                return ResourceManager.GetString("RecordComplexityExtended", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to N/A.
        /// </summary>
        internal static string RecordComplexityNotApplicable {
            get {
                return ResourceManager.GetString("RecordComplexityNotApplicable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Simple.
        /// </summary>
        internal static string RecordComplexitySimple {
            get {
                return ResourceManager.GetString("RecordComplexitySimple", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Standard.
        /// </summary>
        internal static string RecordComplexityStandard {
            get {
                return ResourceManager.GetString("RecordComplexityStandard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        internal static string RecordComplexityUnknown {
            get {
                return ResourceManager.GetString("RecordComplexityUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recorded Inrush.
        /// </summary>
        internal static string RecordedInrush {
            get {
                return ResourceManager.GetString("RecordedInrush", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Recorded inrush {0}.
        /// </summary>
        internal static string RecordedInrushXt {
            get {
                return ResourceManager.GetString("RecordedInrushXt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recorded Transients.
        /// </summary>
        internal static string RecordedTransients {
            get {
                return ResourceManager.GetString("RecordedTransients", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        internal static string RecorderGeneral {
            get {
                return ResourceManager.GetString("RecorderGeneral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inrush.
        /// </summary>
        internal static string RecorderInrush {
            get {
                return ResourceManager.GetString("RecorderInrush", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual.
        /// </summary>
        internal static string RecorderStartTypeManual {
            get {
                return ResourceManager.GetString("RecorderStartTypeManual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Programmed.
        /// </summary>
        internal static string RecorderStartTypeProgrammed {
            get {
                return ResourceManager.GetString("RecorderStartTypeProgrammed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Running.
        /// </summary>
        internal static string RecorderStatusRunning {
            get {
                return ResourceManager.GetString("RecorderStatusRunning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stopped.
        /// </summary>
        internal static string RecorderStatusStopped {
            get {
                return ResourceManager.GetString("RecorderStatusStopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waiting.
        /// </summary>
        internal static string RecorderStatusWaiting {
            get {
                return ResourceManager.GetString("RecorderStatusWaiting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transient.
        /// </summary>
        internal static string RecorderTransient {
            get {
                return ResourceManager.GetString("RecorderTransient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to eMeter.
        /// </summary>
        internal static string RecorderTypeEmeter {
            get {
                return ResourceManager.GetString("RecorderTypeEmeter", resourceCulture);
            }
        }
        
        internal static string RecorderTypeEN50160 {
            get {
                return ResourceManager.GetString("RecorderTypeEN50160", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General recording.
        /// </summary>
        internal static string RecorderTypeGeneral {
            get {
                return ResourceManager.GetString("RecorderTypeGeneral", resourceCulture);
            }
        }
        
        internal static string RecorderTypeGOST {
            get {
                return ResourceManager.GetString("RecorderTypeGOST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waveform.
        /// </summary>
        internal static string RecorderWaveform {
            get {
                return ResourceManager.GetString("RecorderWaveform", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Immediately.
        /// </summary>
        internal static string RecordingStartTimeImmediately {
            get {
                return ResourceManager.GetString("RecordingStartTimeImmediately", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Rounded.
        /// </summary>
        internal static string RecordingStartTimeRounded {
            get {
                return ResourceManager.GetString("RecordingStartTimeRounded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alarm table.
        /// </summary>
        internal static string RecordMainTypeAlarmTable {
            get {
                return ResourceManager.GetString("RecordMainTypeAlarmTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General recording.
        /// </summary>
        internal static string RecordMainTypeGeneralRecording {
            get {
                return ResourceManager.GetString("RecordMainTypeGeneralRecording", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to IP.
        /// </summary>
        internal static string RecordMainTypeIP {
            get {
                return ResourceManager.GetString("RecordMainTypeIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IP Voltage Events.
        /// </summary>
        internal static string RecordMainTypeIpVoltageEvents {
            get {
                return ResourceManager.GetString("RecordMainTypeIpVoltageEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Power Quality EN50160.
        /// </summary>
        internal static string RecordMainTypePowerQualityEN50160 {
            get {
                return ResourceManager.GetString("RecordMainTypePowerQualityEN50160", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power quality GOST.
        /// </summary>
        internal static string RecordMainTypePowerQualityGOST {
            get {
                return ResourceManager.GetString("RecordMainTypePowerQualityGOST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        internal static string RecordMainTypeUnknown {
            get {
                return ResourceManager.GetString("RecordMainTypeUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event table.
        /// </summary>
        internal static string RecordMainTypeVoltageEventTable {
            get {
                return ResourceManager.GetString("RecordMainTypeVoltageEventTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waveform snapshot.
        /// </summary>
        internal static string RecordMainTypeWaveformSnapshot {
            get {
                return ResourceManager.GetString("RecordMainTypeWaveformSnapshot", resourceCulture);
            }
        }
        
        internal static string RecordPrivacyNotice {
            get {
                return ResourceManager.GetString("RecordPrivacyNotice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual Start Time.
        /// </summary>
        internal static string RecordPropertiesActualStartTime {
            get {
                return ResourceManager.GetString("RecordPropertiesActualStartTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Displays time when the recording actually started. May be different than the programmed recording time - MI3100 might wait in suspended mode..
        /// </summary>
        internal static string RecordPropertiesActualStartTimeDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesActualStartTimeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual Stop Time.
        /// </summary>
        internal static string RecordPropertiesActualStopTime {
            get {
                return ResourceManager.GetString("RecordPropertiesActualStopTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Displays time when the recording actually stopped..
        /// </summary>
        internal static string RecordPropertiesActualStopTimeDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesActualStopTimeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Build Number.
        /// </summary>
        internal static string RecordPropertiesBuildNumber {
            get {
                return ResourceManager.GetString("RecordPropertiesBuildNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Displays the firmware version of the instrument that recorded the record..
        /// </summary>
        internal static string RecordPropertiesBuildNumberDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesBuildNumberDescription", resourceCulture);
            }
        }
    }
}
