namespace Elsalix.PowerView.Presentation.Properties {
    internal partial class Resources {
        
        internal static string QTypeSymbolFundamentalApparentPowerTotal {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalApparentPowerTotal", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalApparentPowerVector {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalApparentPowerVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalPowerFactorArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalPowerFactorArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalPowerFactorCapacitiveNegativeArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalPowerFactorCapacitiveNegativeArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalPowerFactorCapacitiveNegativeVector {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalPowerFactorCapacitiveNegativeVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalPowerFactorCapacitivePositiveArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalPowerFactorCapacitivePositiveArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalPowerFactorCapacitivePositiveVector {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalPowerFactorCapacitivePositiveVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalPowerFactorInductiveNegativeArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalPowerFactorInductiveNegativeArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalPowerFactorInductiveNegativeVector {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalPowerFactorInductiveNegativeVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalPowerFactorInductivePositiveArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalPowerFactorInductivePositiveArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalPowerFactorInductivePositiveVector {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalPowerFactorInductivePositiveVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalPowerFactorUniversalNegativeArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalPowerFactorUniversalNegativeArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalPowerFactorUniversalNegativeVector {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalPowerFactorUniversalNegativeVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalPowerFactorUniversalPositiveArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalPowerFactorUniversalPositiveArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalPowerFactorUniversalPositiveVector {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalPowerFactorUniversalPositiveVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalPowerFactorVector {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalPowerFactorVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactiveEnergy {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactiveEnergy", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactiveEnergyArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactiveEnergyArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactiveEnergyCapacitiveNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactiveEnergyCapacitiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactiveEnergyCapacitivePositive {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactiveEnergyCapacitivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactiveEnergyInductiveNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactiveEnergyInductiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactiveEnergyInductivePositive {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactiveEnergyInductivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactiveEnergyNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactiveEnergyNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactiveEnergyNegativeArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactiveEnergyNegativeArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactiveEnergyPositive {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactiveEnergyPositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactiveEnergyPositiveArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactiveEnergyPositiveArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactiveEnergyTotal {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactiveEnergyTotal", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactiveEnergyVector {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactiveEnergyVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactivePower {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactivePower", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactivePowerArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactivePowerArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactivePowerCapacitiveNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactivePowerCapacitiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactivePowerCapacitivePositive {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactivePowerCapacitivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactivePowerInductiveNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactivePowerInductiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactivePowerInductivePositive {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactivePowerInductivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactivePowerNegativeArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactivePowerNegativeArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactivePowerPositiveArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactivePowerPositiveArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactivePowerTotal {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactivePowerTotal", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalReactivePowerVector {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalReactivePowerVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalTotalActivePower {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalTotalActivePower", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalTotalActivePowerNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalTotalActivePowerNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalTotalActivePowerPositive {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalTotalActivePowerPositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalTotalLoadUnbalance {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalTotalLoadUnbalance", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalTotalLoadUnbalanceNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalTotalLoadUnbalanceNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolFundamentalTotalLoadUnbalancePositive {
            get {
                return ResourceManager.GetString("QTypeSymbolFundamentalTotalLoadUnbalancePositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolHarmonicActivePower {
            get {
                return ResourceManager.GetString("QTypeSymbolHarmonicActivePower", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolHarmonicActivePowerNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolHarmonicActivePowerNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolHarmonicActivePowerPositive {
            get {
                return ResourceManager.GetString("QTypeSymbolHarmonicActivePowerPositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolHarmonicDistortionReactivePower {
            get {
                return ResourceManager.GetString("QTypeSymbolHarmonicDistortionReactivePower", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolHarmonicDistortionReactivePowerNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolHarmonicDistortionReactivePowerNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolHarmonicDistortionReactivePowerPositive {
            get {
                return ResourceManager.GetString("QTypeSymbolHarmonicDistortionReactivePowerPositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolHarmonicDistortionReactivePowerTotal {
            get {
                return ResourceManager.GetString("QTypeSymbolHarmonicDistortionReactivePowerTotal", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolHarmonicPollution {
            get {
                return ResourceManager.GetString("QTypeSymbolHarmonicPollution", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolHarmonicPollutionNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolHarmonicPollutionNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolHarmonicPollutionPositive {
            get {
                return ResourceManager.GetString("QTypeSymbolHarmonicPollutionPositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterActiveEnergyDc {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterActiveEnergyDc", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterActiveEnergyDcNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterActiveEnergyDcNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterActiveEnergyDcPositive {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterActiveEnergyDcPositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterActivePower {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterActivePower", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterActivePowerDc {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterActivePowerDc", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterActivePowerDcNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterActivePowerDcNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterActivePowerDcPositive {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterActivePowerDcPositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterActivePowerNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterActivePowerNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterActivePowerPositive {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterActivePowerPositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterApparentPowerAc {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterApparentPowerAc", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterApparentPowerAcNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterApparentPowerAcNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterApparentPowerAcPositive {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterApparentPowerAcPositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterCurrentAc {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterCurrentAc", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterCurrentDc {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterCurrentDc", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterCurrentRms {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterCurrentRms", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterEfficiency {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterEfficiency", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterRippleFactor {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterRippleFactor", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterVoltageAc {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterVoltageAc", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterVoltageDc {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterVoltageDc", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolInverterVoltageRms {
            get {
                return ResourceManager.GetString("QTypeSymbolInverterVoltageRms", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolIpFlags {
            get {
                return ResourceManager.GetString("QTypeSymbolIpFlags", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolKFactor {
            get {
                return ResourceManager.GetString("QTypeSymbolKFactor", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolLineVoltage {
            get {
                return ResourceManager.GetString("QTypeSymbolLineVoltage", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolLineVoltageCrestFactor {
            get {
                return ResourceManager.GetString("QTypeSymbolLineVoltageCrestFactor", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolLineVoltageHarmonic {
            get {
                return ResourceManager.GetString("QTypeSymbolLineVoltageHarmonic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolLineVoltageMaxPeak {
            get {
                return ResourceManager.GetString("QTypeSymbolLineVoltageMaxPeak", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolLineVoltageMinPeak {
            get {
                return ResourceManager.GetString("QTypeSymbolLineVoltageMinPeak", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolLineVoltageTHD {
            get {
                return ResourceManager.GetString("QTypeSymbolLineVoltageTHD", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolLoadUnbalance {
            get {
                return ResourceManager.GetString("QTypeSymbolLoadUnbalance", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolMultipleHarmonicsAnalysis {
            get {
                return ResourceManager.GetString("QTypeSymbolMultipleHarmonicsAnalysis", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolMultipleInterHarmonicsAnalysis {
            get {
                return ResourceManager.GetString("QTypeSymbolMultipleInterHarmonicsAnalysis", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolNegativeSequenceCurrent {
            get {
                return ResourceManager.GetString("QTypeSymbolNegativeSequenceCurrent", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolNegativeSequenceCurrentRatio {
            get {
                return ResourceManager.GetString("QTypeSymbolNegativeSequenceCurrentRatio", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolNegativeSequenceVoltage {
            get {
                return ResourceManager.GetString("QTypeSymbolNegativeSequenceVoltage", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolNegativeSequenceVoltageRatio {
            get {
                return ResourceManager.GetString("QTypeSymbolNegativeSequenceVoltageRatio", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolNone {
            get {
                return ResourceManager.GetString("QTypeSymbolNone", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolOverVoltage {
            get {
                return ResourceManager.GetString("QTypeSymbolOverVoltage", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPartialWeightedHarmonicDistortionCurrent {
            get {
                return ResourceManager.GetString("QTypeSymbolPartialWeightedHarmonicDistortionCurrent", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPartialWeightedHarmonicDistortionVoltage {
            get {
                return ResourceManager.GetString("QTypeSymbolPartialWeightedHarmonicDistortionVoltage", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPositiveSequenceCurrent {
            get {
                return ResourceManager.GetString("QTypeSymbolPositiveSequenceCurrent", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPositiveSequenceVoltage {
            get {
                return ResourceManager.GetString("QTypeSymbolPositiveSequenceVoltage", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactor {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactor", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorCapacitive {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorCapacitive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorCapacitiveArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorCapacitiveArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorCapacitiveNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorCapacitiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorCapacitiveNegativeArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorCapacitiveNegativeArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorCapacitivePositive {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorCapacitivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorCapacitivePositiveArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorCapacitivePositiveArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorEffective {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorEffective", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorInductive {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorInductive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorInductiveArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorInductiveArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorInductiveNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorInductiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorInductiveNegativeArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorInductiveNegativeArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorInductivePositive {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorInductivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorInductivePositiveArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorInductivePositiveArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorTotal {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorTotal", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorUniversal {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorUniversal", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorUniversalNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorUniversalNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorUniversalNegativeArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorUniversalNegativeArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorUniversalPositive {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorUniversalPositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorUniversalPositiveArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorUniversalPositiveArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorVector {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerFactorVectorTotal {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerFactorVectorTotal", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerHarmonic {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerHarmonic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerHarmonicNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerHarmonicNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolPowerHarmonicPositive {
            get {
                return ResourceManager.GetString("QTypeSymbolPowerHarmonicPositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactiveEnergy {
            get {
                return ResourceManager.GetString("QTypeSymbolReactiveEnergy", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactiveEnergyCapacitiveNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolReactiveEnergyCapacitiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactiveEnergyCapacitiveNegativeVector {
            get {
                return ResourceManager.GetString("QTypeSymbolReactiveEnergyCapacitiveNegativeVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactiveEnergyCapacitivePositive {
            get {
                return ResourceManager.GetString("QTypeSymbolReactiveEnergyCapacitivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactiveEnergyCapacitivePositiveVector {
            get {
                return ResourceManager.GetString("QTypeSymbolReactiveEnergyCapacitivePositiveVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactiveEnergyInductiveNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolReactiveEnergyInductiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactiveEnergyInductiveNegativeVector {
            get {
                return ResourceManager.GetString("QTypeSymbolReactiveEnergyInductiveNegativeVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactiveEnergyInductivePositive {
            get {
                return ResourceManager.GetString("QTypeSymbolReactiveEnergyInductivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactiveEnergyInductivePositiveVector {
            get {
                return ResourceManager.GetString("QTypeSymbolReactiveEnergyInductivePositiveVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactiveEnergyNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolReactiveEnergyNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactiveEnergyPositive {
            get {
                return ResourceManager.GetString("QTypeSymbolReactiveEnergyPositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactiveEnergyVectorTotal {
            get {
                return ResourceManager.GetString("QTypeSymbolReactiveEnergyVectorTotal", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactivePower {
            get {
                return ResourceManager.GetString("QTypeSymbolReactivePower", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactivePowerArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolReactivePowerArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactivePowerCapacitive {
            get {
                return ResourceManager.GetString("QTypeSymbolReactivePowerCapacitive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactivePowerCapacitiveNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolReactivePowerCapacitiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactivePowerCapacitiveNegativeVector {
            get {
                return ResourceManager.GetString("QTypeSymbolReactivePowerCapacitiveNegativeVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactivePowerCapacitivePositive {
            get {
                return ResourceManager.GetString("QTypeSymbolReactivePowerCapacitivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactivePowerCapacitivePositiveVector {
            get {
                return ResourceManager.GetString("QTypeSymbolReactivePowerCapacitivePositiveVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactivePowerInductive {
            get {
                return ResourceManager.GetString("QTypeSymbolReactivePowerInductive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactivePowerInductiveNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolReactivePowerInductiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactivePowerInductiveNegativeVector {
            get {
                return ResourceManager.GetString("QTypeSymbolReactivePowerInductiveNegativeVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactivePowerInductivePositive {
            get {
                return ResourceManager.GetString("QTypeSymbolReactivePowerInductivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactivePowerInductivePositiveVector {
            get {
                return ResourceManager.GetString("QTypeSymbolReactivePowerInductivePositiveVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactivePowerNegativeArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolReactivePowerNegativeArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactivePowerPositiveArithmetic {
            get {
                return ResourceManager.GetString("QTypeSymbolReactivePowerPositiveArithmetic", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactivePowerSum {
            get {
                return ResourceManager.GetString("QTypeSymbolReactivePowerSum", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactivePowerSumNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolReactivePowerSumNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactivePowerSumPositive {
            get {
                return ResourceManager.GetString("QTypeSymbolReactivePowerSumPositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolReactivePowerVector {
            get {
                return ResourceManager.GetString("QTypeSymbolReactivePowerVector", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolSignaling {
            get {
                return ResourceManager.GetString("QTypeSymbolSignaling", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolSignaling3sOverLimitCounter {
            get {
                return ResourceManager.GetString("QTypeSymbolSignaling3sOverLimitCounter", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolSignalling3s {
            get {
                return ResourceManager.GetString("QTypeSymbolSignalling3s", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolTangens {
            get {
                return ResourceManager.GetString("QTypeSymbolTangens", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolTangensCapacitiveNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolTangensCapacitiveNegative", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolTangensCapacitivePositive {
            get {
                return ResourceManager.GetString("QTypeSymbolTangensCapacitivePositive", resourceCulture);
            }
        }
        
        internal static string QTypeSymbolTangensInductiveNegative {
            get {
                return ResourceManager.GetString("QTypeSymbolTangensInductiveNegative", resourceCulture);
            }
        }
    }
}
