namespace Elsalix.PowerView.Presentation.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources {
        
        internal static string QTypeActivePowerSumPositive {
            get {
                return ResourceManager.GetString("QTypeActivePowerSumPositive", resourceCulture);
            }
        }
        
        internal static string QTypeAlarms {
            get {
                return ResourceManager.GetString("QTypeAlarms", resourceCulture);
            }
        }
        
        internal static string QTypeApparentEnergy {
            get {
                return ResourceManager.GetString("QTypeApparentEnergy", resourceCulture);
            }
        }
        
        internal static string QTypeApparentEnergyEffectiveNegative {
            get {
                return ResourceManager.GetString("QTypeApparentEnergyEffectiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeApparentEnergyEffectivePositive {
            get {
                return ResourceManager.GetString("QTypeApparentEnergyEffectivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeApparentEnergyNegative {
            get {
                return ResourceManager.GetString("QTypeApparentEnergyNegative", resourceCulture);
            }
        }
        
        internal static string QTypeApparentEnergyPositive {
            get {
                return ResourceManager.GetString("QTypeApparentEnergyPositive", resourceCulture);
            }
        }
        
        internal static string QTypeApparentHarmonicPower {
            get {
                return ResourceManager.GetString("QTypeApparentHarmonicPower", resourceCulture);
            }
        }
        
        internal static string QTypeApparentHarmonicPowerNegative {
            get {
                return ResourceManager.GetString("QTypeApparentHarmonicPowerNegative", resourceCulture);
            }
        }
        
        internal static string QTypeApparentHarmonicPowerPositive {
            get {
                return ResourceManager.GetString("QTypeApparentHarmonicPowerPositive", resourceCulture);
            }
        }
        
        internal static string QTypeApparentPower {
            get {
                return ResourceManager.GetString("QTypeApparentPower", resourceCulture);
            }
        }
        
        internal static string QTypeApparentPowerArithmetic {
            get {
                return ResourceManager.GetString("QTypeApparentPowerArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeApparentPowerEffective {
            get {
                return ResourceManager.GetString("QTypeApparentPowerEffective", resourceCulture);
            }
        }
        
        internal static string QTypeApparentPowerEffectiveNegative {
            get {
                return ResourceManager.GetString("QTypeApparentPowerEffectiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeApparentPowerEffectivePositive {
            get {
                return ResourceManager.GetString("QTypeApparentPowerEffectivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeApparentPowerNegative {
            get {
                return ResourceManager.GetString("QTypeApparentPowerNegative", resourceCulture);
            }
        }
        
        internal static string QTypeApparentPowerNegativeArithmetic {
            get {
                return ResourceManager.GetString("QTypeApparentPowerNegativeArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeApparentPowerPositive {
            get {
                return ResourceManager.GetString("QTypeApparentPowerPositive", resourceCulture);
            }
        }
        
        internal static string QTypeApparentPowerPositiveArithmetic {
            get {
                return ResourceManager.GetString("QTypeApparentPowerPositiveArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeApparentReactivePower {
            get {
                return ResourceManager.GetString("QTypeApparentReactivePower", resourceCulture);
            }
        }
        
        internal static string QTypeApparentReactivePowerNegative {
            get {
                return ResourceManager.GetString("QTypeApparentReactivePowerNegative", resourceCulture);
            }
        }
        
        internal static string QTypeApparentReactivePowerPositive {
            get {
                return ResourceManager.GetString("QTypeApparentReactivePowerPositive", resourceCulture);
            }
        }
        
        internal static string QTypeBatteryTemperature {
            get {
                return ResourceManager.GetString("QTypeBatteryTemperature", resourceCulture);
            }
        }
        
        internal static string QTypeBatteryVoltage {
            get {
                return ResourceManager.GetString("QTypeBatteryVoltage", resourceCulture);
            }
        }
        
        internal static string QTypeCapacitance {
            get {
                return ResourceManager.GetString("QTypeCapacitance", resourceCulture);
            }
        }
        
        internal static string QTypeCurrent {
            get {
                return ResourceManager.GetString("QTypeCurrent", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentCrestFactor {
            get {
                return ResourceManager.GetString("QTypeCurrentCrestFactor", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentDistortionReactivePower {
            get {
                return ResourceManager.GetString("QTypeCurrentDistortionReactivePower", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentDistortionReactivePowerNegative {
            get {
                return ResourceManager.GetString("QTypeCurrentDistortionReactivePowerNegative", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentDistortionReactivePowerPositive {
            get {
                return ResourceManager.GetString("QTypeCurrentDistortionReactivePowerPositive", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentHarmonic {
            get {
                return ResourceManager.GetString("QTypeCurrentHarmonic", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentInterHarmonic {
            get {
                return ResourceManager.GetString("QTypeCurrentInterHarmonic", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentMaxPeak {
            get {
                return ResourceManager.GetString("QTypeCurrentMaxPeak", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentMaxPeakRmsSincePeakReset {
            get {
                return ResourceManager.GetString("QTypeCurrentMaxPeakRmsSincePeakReset", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentMaxRmsSincePeakReset {
            get {
                return ResourceManager.GetString("QTypeCurrentMaxRmsSincePeakReset", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentMinPeak {
            get {
                return ResourceManager.GetString("QTypeCurrentMinPeak", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentMinRmsSincePeakReset {
            get {
                return ResourceManager.GetString("QTypeCurrentMinRmsSincePeakReset", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentRelatedCustomQuantity {
            get {
                return ResourceManager.GetString("QTypeCurrentRelatedCustomQuantity", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentSymmetry {
            get {
                return ResourceManager.GetString("QTypeCurrentSymmetry", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentSymmetryNegative {
            get {
                return ResourceManager.GetString("QTypeCurrentSymmetryNegative", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentSymmetryPositive {
            get {
                return ResourceManager.GetString("QTypeCurrentSymmetryPositive", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentSymmetryZero {
            get {
                return ResourceManager.GetString("QTypeCurrentSymmetryZero", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentTDD {
            get {
                return ResourceManager.GetString("QTypeCurrentTDD", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentTHD {
            get {
                return ResourceManager.GetString("QTypeCurrentTHD", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentUnbalanceNegativeAmplitude {
            get {
                return ResourceManager.GetString("QTypeCurrentUnbalanceNegativeAmplitude", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentUnbalanceNegativePhase {
            get {
                return ResourceManager.GetString("QTypeCurrentUnbalanceNegativePhase", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentUnbalancePositiveAmplitude {
            get {
                return ResourceManager.GetString("QTypeCurrentUnbalancePositiveAmplitude", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentUnbalancePositivePhase {
            get {
                return ResourceManager.GetString("QTypeCurrentUnbalancePositivePhase", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentUnbalanceZeroAmplitude {
            get {
                return ResourceManager.GetString("QTypeCurrentUnbalanceZeroAmplitude", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentUnbalanceZeroPhase {
            get {
                return ResourceManager.GetString("QTypeCurrentUnbalanceZeroPhase", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentUnsymmetry {
            get {
                return ResourceManager.GetString("QTypeCurrentUnsymmetry", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentUnsymmetryNegative {
            get {
                return ResourceManager.GetString("QTypeCurrentUnsymmetryNegative", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentUnsymmetryPositive {
            get {
                return ResourceManager.GetString("QTypeCurrentUnsymmetryPositive", resourceCulture);
            }
        }
        
        internal static string QTypeCurrentUnsymmetryZero {
            get {
                return ResourceManager.GetString("QTypeCurrentUnsymmetryZero", resourceCulture);
            }
        }
        
        internal static string QTypeDateTime {
            get {
                return ResourceManager.GetString("QTypeDateTime", resourceCulture);
            }
        }
        
        internal static string QTypeDeltaVoltage {
            get {
                return ResourceManager.GetString("QTypeDeltaVoltage", resourceCulture);
            }
        }
        
        internal static string QTypeDisplacementFactor {
            get {
                return ResourceManager.GetString("QTypeDisplacementFactor", resourceCulture);
            }
        }
        
        internal static string QTypeDisplacementFactorCapacitive {
            get {
                return ResourceManager.GetString("QTypeDisplacementFactorCapacitive", resourceCulture);
            }
        }
        
        internal static string QTypeDisplacementFactorCapacitiveNegative {
            get {
                return ResourceManager.GetString("QTypeDisplacementFactorCapacitiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeDisplacementFactorCapacitivePositive {
            get {
                return ResourceManager.GetString("QTypeDisplacementFactorCapacitivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeDisplacementFactorEffective {
            get {
                return ResourceManager.GetString("QTypeDisplacementFactorEffective", resourceCulture);
            }
        }
        
        internal static string QTypeDisplacementFactorInductive {
            get {
                return ResourceManager.GetString("QTypeDisplacementFactorInductive", resourceCulture);
            }
        }
        
        internal static string QTypeDisplacementFactorInductiveNegative {
            get {
                return ResourceManager.GetString("QTypeDisplacementFactorInductiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeDisplacementFactorInductivePositive {
            get {
                return ResourceManager.GetString("QTypeDisplacementFactorInductivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeDisplacementFactorUniversal {
            get {
                return ResourceManager.GetString("QTypeDisplacementFactorUniversal", resourceCulture);
            }
        }
        
        internal static string QTypeDisplacementFactorUniversalNegative {
            get {
                return ResourceManager.GetString("QTypeDisplacementFactorUniversalNegative", resourceCulture);
            }
        }
        
        internal static string QTypeDisplacementFactorUniversalPositive {
            get {
                return ResourceManager.GetString("QTypeDisplacementFactorUniversalPositive", resourceCulture);
            }
        }
        
        internal static string QTypeError {
            get {
                return ResourceManager.GetString("QTypeError", resourceCulture);
            }
        }
        
        internal static string QTypeEvents {
            get {
                return ResourceManager.GetString("QTypeEvents", resourceCulture);
            }
        }
        
        internal static string QTypeFlag {
            get {
                return ResourceManager.GetString("QTypeFlag", resourceCulture);
            }
        }
        
        internal static string QTypeFlickerFlags {
            get {
                return ResourceManager.GetString("QTypeFlickerFlags", resourceCulture);
            }
        }
        
        internal static string QTypeFlickerPLT {
            get {
                return ResourceManager.GetString("QTypeFlickerPLT", resourceCulture);
            }
        }
        
        internal static string QTypeFlickerPST {
            get {
                return ResourceManager.GetString("QTypeFlickerPST", resourceCulture);
            }
        }
        
        internal static string QTypeFlickerPST1min {
            get {
                return ResourceManager.GetString("QTypeFlickerPST1min", resourceCulture);
            }
        }
        
        internal static string QTypeFrequency {
            get {
                return ResourceManager.GetString("QTypeFrequency", resourceCulture);
            }
        }
        
        internal static string QTypeFrequency10s {
            get {
                return ResourceManager.GetString("QTypeFrequency10s", resourceCulture);
            }
        }
        
        internal static string QTypeFrequency10sDetailed {
            get {
                return ResourceManager.GetString("QTypeFrequency10sDetailed", resourceCulture);
            }
        }
        
        internal static string QTypeFrequency15MinOver10sDetailed {
            get {
                return ResourceManager.GetString("QTypeFrequency15MinOver10sDetailed", resourceCulture);
            }
        }
        
        internal static string QTypeFrequency1MinOver10sDetailed {
            get {
                return ResourceManager.GetString("QTypeFrequency1MinOver10sDetailed", resourceCulture);
            }
        }
        
        internal static string QTypeFrequencyDeviationNegative {
            get {
                return ResourceManager.GetString("QTypeFrequencyDeviationNegative", resourceCulture);
            }
        }
        
        internal static string QTypeFrequencyDeviationPositive {
            get {
                return ResourceManager.GetString("QTypeFrequencyDeviationPositive", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalActivePower {
            get {
                return ResourceManager.GetString("QTypeFundamentalActivePower", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalActivePowerNegative {
            get {
                return ResourceManager.GetString("QTypeFundamentalActivePowerNegative", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalActivePowerPositive {
            get {
                return ResourceManager.GetString("QTypeFundamentalActivePowerPositive", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalApparentPower {
            get {
                return ResourceManager.GetString("QTypeFundamentalApparentPower", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalApparentPowerArithmetic {
            get {
                return ResourceManager.GetString("QTypeFundamentalApparentPowerArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalApparentPowerEffective {
            get {
                return ResourceManager.GetString("QTypeFundamentalApparentPowerEffective", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalApparentPowerEffectiveNegative {
            get {
                return ResourceManager.GetString("QTypeFundamentalApparentPowerEffectiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalApparentPowerEffectivePositive {
            get {
                return ResourceManager.GetString("QTypeFundamentalApparentPowerEffectivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalApparentPowerEffectiveTotal {
            get {
                return ResourceManager.GetString("QTypeFundamentalApparentPowerEffectiveTotal", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalApparentPowerNegative {
            get {
                return ResourceManager.GetString("QTypeFundamentalApparentPowerNegative", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalApparentPowerNegativeArithmetic {
            get {
                return ResourceManager.GetString("QTypeFundamentalApparentPowerNegativeArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalApparentPowerNegativeVector {
            get {
                return ResourceManager.GetString("QTypeFundamentalApparentPowerNegativeVector", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalApparentPowerPositive {
            get {
                return ResourceManager.GetString("QTypeFundamentalApparentPowerPositive", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalApparentPowerPositiveArithmetic {
            get {
                return ResourceManager.GetString("QTypeFundamentalApparentPowerPositiveArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalApparentPowerPositiveVector {
            get {
                return ResourceManager.GetString("QTypeFundamentalApparentPowerPositiveVector", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalApparentPowerVector {
            get {
                return ResourceManager.GetString("QTypeFundamentalApparentPowerVector", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalPowerFactorArithmetic {
            get {
                return ResourceManager.GetString("QTypeFundamentalPowerFactorArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalPowerFactorCapacitiveNegativeArithmetic {
            get {
                return ResourceManager.GetString("QTypeFundamentalPowerFactorCapacitiveNegativeArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalPowerFactorCapacitiveNegativeVector {
            get {
                return ResourceManager.GetString("QTypeFundamentalPowerFactorCapacitiveNegativeVector", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalPowerFactorCapacitivePositiveArithmetic {
            get {
                return ResourceManager.GetString("QTypeFundamentalPowerFactorCapacitivePositiveArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalPowerFactorCapacitivePositiveVector {
            get {
                return ResourceManager.GetString("QTypeFundamentalPowerFactorCapacitivePositiveVector", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalPowerFactorInductiveNegativeArithmetic {
            get {
                return ResourceManager.GetString("QTypeFundamentalPowerFactorInductiveNegativeArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalPowerFactorInductiveNegativeVector {
            get {
                return ResourceManager.GetString("QTypeFundamentalPowerFactorInductiveNegativeVector", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalPowerFactorInductivePositiveArithmetic {
            get {
                return ResourceManager.GetString("QTypeFundamentalPowerFactorInductivePositiveArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalPowerFactorInductivePositiveVector {
            get {
                return ResourceManager.GetString("QTypeFundamentalPowerFactorInductivePositiveVector", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalPowerFactorUniversalArithmetic {
            get {
                return ResourceManager.GetString("QTypeFundamentalPowerFactorUniversalArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalPowerFactorUniversalNegativeArithmetic {
            get {
                return ResourceManager.GetString("QTypeFundamentalPowerFactorUniversalNegativeArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalPowerFactorUniversalNegativeVector {
            get {
                return ResourceManager.GetString("QTypeFundamentalPowerFactorUniversalNegativeVector", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalPowerFactorUniversalPositiveArithmetic {
            get {
                return ResourceManager.GetString("QTypeFundamentalPowerFactorUniversalPositiveArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalPowerFactorUniversalPositiveVector {
            get {
                return ResourceManager.GetString("QTypeFundamentalPowerFactorUniversalPositiveVector", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalPowerFactorUniversalVector {
            get {
                return ResourceManager.GetString("QTypeFundamentalPowerFactorUniversalVector", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalPowerFactorVector {
            get {
                return ResourceManager.GetString("QTypeFundamentalPowerFactorVector", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactiveEnergy {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactiveEnergy", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactiveEnergyArithmetic {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactiveEnergyArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactiveEnergyCapacitiveNegative {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactiveEnergyCapacitiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactiveEnergyCapacitivePositive {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactiveEnergyCapacitivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactiveEnergyInductiveNegative {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactiveEnergyInductiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactiveEnergyInductivePositive {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactiveEnergyInductivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactiveEnergyNegative {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactiveEnergyNegative", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactiveEnergyNegativeArithmetic {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactiveEnergyNegativeArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactiveEnergyPositive {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactiveEnergyPositive", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactiveEnergyPositiveArithmetic {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactiveEnergyPositiveArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactivePower {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactivePower", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactivePowerArithmetic {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactivePowerArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactivePowerCapacitiveNegative {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactivePowerCapacitiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactivePowerCapacitivePositive {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactivePowerCapacitivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactivePowerInductiveNegative {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactivePowerInductiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactivePowerInductivePositive {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactivePowerInductivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactivePowerNegativeArithmetic {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactivePowerNegativeArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactivePowerPositiveArithmetic {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactivePowerPositiveArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalReactivePowerVector {
            get {
                return ResourceManager.GetString("QTypeFundamentalReactivePowerVector", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalTotalActivePower {
            get {
                return ResourceManager.GetString("QTypeFundamentalTotalActivePower", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalTotalActivePowerNegative {
            get {
                return ResourceManager.GetString("QTypeFundamentalTotalActivePowerNegative", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalTotalActivePowerPositive {
            get {
                return ResourceManager.GetString("QTypeFundamentalTotalActivePowerPositive", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalTotalLoadUnbalance {
            get {
                return ResourceManager.GetString("QTypeFundamentalTotalLoadUnbalance", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalTotalLoadUnbalanceNegative {
            get {
                return ResourceManager.GetString("QTypeFundamentalTotalLoadUnbalanceNegative", resourceCulture);
            }
        }
        
        internal static string QTypeFundamentalTotalLoadUnbalancePositive {
            get {
                return ResourceManager.GetString("QTypeFundamentalTotalLoadUnbalancePositive", resourceCulture);
            }
        }
        
        internal static string QTypeHarmonicActivePower {
            get {
                return ResourceManager.GetString("QTypeHarmonicActivePower", resourceCulture);
            }
        }
        
        internal static string QTypeHarmonicActivePowerNegative {
            get {
                return ResourceManager.GetString("QTypeHarmonicActivePowerNegative", resourceCulture);
            }
        }
        
        internal static string QTypeHarmonicActivePowerPositive {
            get {
                return ResourceManager.GetString("QTypeHarmonicActivePowerPositive", resourceCulture);
            }
        }
        
        internal static string QTypeHarmonicDistortionReactivePower {
            get {
                return ResourceManager.GetString("QTypeHarmonicDistortionReactivePower", resourceCulture);
            }
        }
        
        internal static string QTypeHarmonicDistortionReactivePowerNegative {
            get {
                return ResourceManager.GetString("QTypeHarmonicDistortionReactivePowerNegative", resourceCulture);
            }
        }
        
        internal static string QTypeHarmonicDistortionReactivePowerPositive {
            get {
                return ResourceManager.GetString("QTypeHarmonicDistortionReactivePowerPositive", resourceCulture);
            }
        }
        
        internal static string QTypeHarmonicPollution {
            get {
                return ResourceManager.GetString("QTypeHarmonicPollution", resourceCulture);
            }
        }
        
        internal static string QTypeHarmonicPollutionNegative {
            get {
                return ResourceManager.GetString("QTypeHarmonicPollutionNegative", resourceCulture);
            }
        }
        
        internal static string QTypeHarmonicPollutionPositive {
            get {
                return ResourceManager.GetString("QTypeHarmonicPollutionPositive", resourceCulture);
            }
        }
        
        internal static string QTypeInverterActiveEnergyDc {
            get {
                return ResourceManager.GetString("QTypeInverterActiveEnergyDc", resourceCulture);
            }
        }
        
        internal static string QTypeInverterActiveEnergyDcNegative {
            get {
                return ResourceManager.GetString("QTypeInverterActiveEnergyDcNegative", resourceCulture);
            }
        }
        
        internal static string QTypeInverterActiveEnergyDcPositive {
            get {
                return ResourceManager.GetString("QTypeInverterActiveEnergyDcPositive", resourceCulture);
            }
        }
        
        internal static string QTypeInverterActivePower {
            get {
                return ResourceManager.GetString("QTypeInverterActivePower", resourceCulture);
            }
        }
        
        internal static string QTypeInverterActivePowerDc {
            get {
                return ResourceManager.GetString("QTypeInverterActivePowerDc", resourceCulture);
            }
        }
        
        internal static string QTypeInverterActivePowerDcNegative {
            get {
                return ResourceManager.GetString("QTypeInverterActivePowerDcNegative", resourceCulture);
            }
        }
        
        internal static string QTypeInverterActivePowerDcPositive {
            get {
                return ResourceManager.GetString("QTypeInverterActivePowerDcPositive", resourceCulture);
            }
        }
        
        internal static string QTypeInverterActivePowerNegative {
            get {
                return ResourceManager.GetString("QTypeInverterActivePowerNegative", resourceCulture);
            }
        }
        
        internal static string QTypeInverterActivePowerPositive {
            get {
                return ResourceManager.GetString("QTypeInverterActivePowerPositive", resourceCulture);
            }
        }
        
        internal static string QTypeInverterApparentPowerAc {
            get {
                return ResourceManager.GetString("QTypeInverterApparentPowerAc", resourceCulture);
            }
        }
        
        internal static string QTypeInverterApparentPowerAcNegative {
            get {
                return ResourceManager.GetString("QTypeInverterApparentPowerAcNegative", resourceCulture);
            }
        }
        
        internal static string QTypeInverterApparentPowerAcPositive {
            get {
                return ResourceManager.GetString("QTypeInverterApparentPowerAcPositive", resourceCulture);
            }
        }
        
        internal static string QTypeInverterCurrent {
            get {
                return ResourceManager.GetString("QTypeInverterCurrent", resourceCulture);
            }
        }
        
        internal static string QTypeInverterCurrentAc {
            get {
                return ResourceManager.GetString("QTypeInverterCurrentAc", resourceCulture);
            }
        }
        
        internal static string QTypeInverterCurrentDc {
            get {
                return ResourceManager.GetString("QTypeInverterCurrentDc", resourceCulture);
            }
        }
        
        internal static string QTypeInverterCurrentRms {
            get {
                return ResourceManager.GetString("QTypeInverterCurrentRms", resourceCulture);
            }
        }
        
        internal static string QTypeInverterEfficiency {
            get {
                return ResourceManager.GetString("QTypeInverterEfficiency", resourceCulture);
            }
        }
        
        internal static string QTypeInverterRippleFactor {
            get {
                return ResourceManager.GetString("QTypeInverterRippleFactor", resourceCulture);
            }
        }
        
        internal static string QTypeInverterVoltage {
            get {
                return ResourceManager.GetString("QTypeInverterVoltage", resourceCulture);
            }
        }
        
        internal static string QTypeInverterVoltageAc {
            get {
                return ResourceManager.GetString("QTypeInverterVoltageAc", resourceCulture);
            }
        }
        
        internal static string QTypeInverterVoltageDc {
            get {
                return ResourceManager.GetString("QTypeInverterVoltageDc", resourceCulture);
            }
        }
        
        internal static string QTypeInverterVoltageRms {
            get {
                return ResourceManager.GetString("QTypeInverterVoltageRms", resourceCulture);
            }
        }
        
        internal static string QTypeIpFlags {
            get {
                return ResourceManager.GetString("QTypeIpFlags", resourceCulture);
            }
        }
        
        internal static string QTypeKFactor {
            get {
                return ResourceManager.GetString("QTypeKFactor", resourceCulture);
            }
        }
        
        internal static string QTypeLoadUnbalance {
            get {
                return ResourceManager.GetString("QTypeLoadUnbalance", resourceCulture);
            }
        }
        
        internal static string QTypeMeterEnergy {
            get {
                return ResourceManager.GetString("QTypeMeterEnergy", resourceCulture);
            }
        }
        
        internal static string QTypeMultipleHarmonicsAnalysis {
            get {
                return ResourceManager.GetString("QTypeMultipleHarmonicsAnalysis", resourceCulture);
            }
        }
        
        internal static string QTypeMultipleInterHarmonicsAnalysis {
            get {
                return ResourceManager.GetString("QTypeMultipleInterHarmonicsAnalysis", resourceCulture);
            }
        }
        
        internal static string QTypeNegativeSequenceCurrent {
            get {
                return ResourceManager.GetString("QTypeNegativeSequenceCurrent", resourceCulture);
            }
        }
        
        internal static string QTypeNegativeSequenceCurrentRatio {
            get {
                return ResourceManager.GetString("QTypeNegativeSequenceCurrentRatio", resourceCulture);
            }
        }
        
        internal static string QTypeNegativeSequenceVoltage {
            get {
                return ResourceManager.GetString("QTypeNegativeSequenceVoltage", resourceCulture);
            }
        }
    }
}
