using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Enumeration
{
    /// <summary>
    /// General record XML element type
    /// </summary>
    /// <seealso cref="Elsalix.PowerView.Common.EnumerationBase{Elsalix.PowerView.V3.Common.Enumeration.GeneralRecordXmlElementType}" />
    public abstract class GeneralRecordXmlElementType : EnumerationBase<GeneralRecordXmlElementType>
    {
        /// <summary>
        /// Gets the type of the quantity.
        /// </summary>
        /// <returns>Quantity type.</returns>
        public abstract QuantityType GetQuantityType();

        /// <summary>
        /// The constructor is private, so only the nested classes below can derive from this type.
        /// The set of element types is therefore fixed to the static fields declared here. Each
        /// instance pairs a numeric code with an element display name.
        /// </summary>
        private GeneralRecordXmlElementType(int value, string displayName) : base(value, displayName)
        {
        }

        /// <summary>Voltage.</summary>
        public static readonly GeneralRecordXmlElementType Voltage = new VoltagesEnum();

        /// <summary>Current.</summary>
        public static readonly GeneralRecordXmlElementType Current = new CurrentsEnum();

        /// <summary>Voltage harmonic.</summary>
        public static readonly GeneralRecordXmlElementType VoltageHarmonic = new HarmonicsUEnum();

        /// <summary>Current harmonic.</summary>
        public static readonly GeneralRecordXmlElementType CurrentHarmonic = new HarmonicsIEnum();

        /// <summary>
        /// Reads power harmonics fed in the positive direction. It uses code 125 with element
        /// "POWER_HARMONICS_P".
        /// </summary>
        public static readonly GeneralRecordXmlElementType PowerHarmonicPositive = new PowerHarmonicsPositiveEnum();
        /// <summary>
        /// The negative-direction counterpart of the field above. It uses code 126 with element
        /// "POWER_HARMONICS_M".
        /// </summary>
        public static readonly GeneralRecordXmlElementType PowerHarmonicNegative = new PowerHarmonicsNegativeEnum();

        /// <summary>Voltage inter harmonic.</summary>
        public static readonly GeneralRecordXmlElementType VoltageInterHarmonic = new InterHarmonicsUEnum();

        /// <summary>Current inter harmonic.</summary>
        public static readonly GeneralRecordXmlElementType CurrentInterHarmonic = new InterHarmonicsIEnum();

        /// <summary>Voltage asymmetry negative.</summary>
        public static readonly GeneralRecordXmlElementType VoltageAsymmetryNegative = new VoltageAsymmetryNegativeEnum();

        /// <summary>Voltage asymmetry zero.</summary>
        public static readonly GeneralRecordXmlElementType VoltageAsymmetryZero = new VoltageAsymmetryZeroEnum();

        /// <summary>Current asymmetry negative.</summary>
        public static readonly GeneralRecordXmlElementType CurrentAsymmetryNegative = new CurrentAsymmetryNegativeEnum();

        /// <summary>Current asymmetry zero.</summary>
        public static readonly GeneralRecordXmlElementType CurrentAsymmetryZero = new CurrentAsymmetryZeroEnum();

        /// <summary>Flicker pst.</summary>
        public static readonly GeneralRecordXmlElementType FlickerPst = new FlickerPstEnum();

        /// <summary>Flicker Plt.</summary>
        public static readonly GeneralRecordXmlElementType FlickerPlt = new FlickerPltEnum();

        /// <summary>Flicker pst1min.</summary>
        public static readonly GeneralRecordXmlElementType FlickerPst1Min = new FlickerPst1MinEnum();

        /// <summary>Voltage crest factor.</summary>
        public static readonly GeneralRecordXmlElementType VoltageCrestFactor = new VoltageCrestEnum();

        /// <summary>Current crest factor.</summary>
        public static readonly GeneralRecordXmlElementType CurrentCrestFactor = new CurrentCrestEnum();

        /// <summary>Voltage thd.</summary>
        public static readonly GeneralRecordXmlElementType VoltageThd = new VoltageThdEnum();

        /// <summary>Current thd.</summary>
        public static readonly GeneralRecordXmlElementType CurrentThd = new CurrentThdEnum();

        /// <summary>Active power positive.</summary>
        public static readonly GeneralRecordXmlElementType ActivePowerPositive = new ActivePowerPositiveEnum();

        /// <summary>Active power negative.</summary>
        public static readonly GeneralRecordXmlElementType ActivePowerNegative = new ActivePowerNegativeEnum();

        /// <summary>Fundamental active power positive.</summary>
        public static readonly GeneralRecordXmlElementType FundamentalActivePowerPositive = new FundamentalActivePowerPositiveEnum();

        /// <summary>Fundamental active power negative.</summary>
        public static readonly GeneralRecordXmlElementType FundamentalActivePowerNegative = new FundamentalActivePowerNegativeEnum();

        /// <summary>Harmonic active power positive.</summary>
        public static readonly GeneralRecordXmlElementType HarmonicActivePowerPositive = new HarmonicActivePowerPositiveEnum();

        /// <summary>Harmonic active power negative.</summary>
        public static readonly GeneralRecordXmlElementType HarmonicActivePowerNegative = new HarmonicActivePowerNegativeEnum();

        /// <summary>Reactive power capacitive.</summary>
        public static readonly GeneralRecordXmlElementType ReactivePowerCapacitiveNegative = new ReactivePowerCapacitiveNegativeEnum();

        /// <summary>
        /// Positive-direction capacitive reactive power, code 24. It shares the element name "Qcp"
        /// with the fundamental variant, code 29.
        /// </summary>
        public static readonly GeneralRecordXmlElementType ReactivePowerCapacitivePositive = new ReactivePowerCapacitivePositiveEnum();

        /// <summary>Reactive power inductive.</summary>
        public static readonly GeneralRecordXmlElementType ReactivePowerInductiveNegative = new ReactivePowerInductiveNegativeEnum();

        /// <summary>
        /// Positive-direction inductive reactive power, code 26. It shares the element name "Qip"
        /// with the fundamental variant, code 31.
        /// </summary>
        public static readonly GeneralRecordXmlElementType ReactivePowerInductivePositive = new ReactivePowerInductivePositiveEnum();

        /// <summary>Fundamental reactive power capacitive.</summary>
        public static readonly GeneralRecordXmlElementType FundamentalReactivePowerCapacitiveNegative = new FundamentalReactivePowerCapacitiveNegativeEnum();

        /// <summary>Fundamental reactive power capacitive.</summary>
        public static readonly GeneralRecordXmlElementType FundamentalReactivePowerCapacitivePositive = new FundamentalReactivePowerCapacitivePositiveEnum();

        /// <summary>Fundamental reactive power inductive.</summary>
        public static readonly GeneralRecordXmlElementType FundamentalReactivePowerInductiveNegative = new FundamentalReactivePowerInductiveNegativeEnum();

        /// <summary>Fundamental reactive power inductive.</summary>
        public static readonly GeneralRecordXmlElementType FundamentalReactivePowerInductivePositive = new FundamentalReactivePowerInductivePositiveEnum();

        /// <summary>Current distortion reactive power.</summary>
        public static readonly GeneralRecordXmlElementType CurrentDistortionReactivePowerNegative = new CurrentDistortionReactivePowerNegativeEnum();

        /// <summary>
        /// Positive-direction current distortion reactive power, code 33. Both signs use the
        /// element name "Di".
        /// </summary>
        public static readonly GeneralRecordXmlElementType CurrentDistortionReactivePowerPositive = new CurrentDistortionReactivePowerPositiveEnum();

        /// <summary>Harmonic distortion reactive power.</summary>
        public static readonly GeneralRecordXmlElementType HarmonicDistortionReactivePowerNegative = new HarmonicDistortionReactivePowerNegativeEnum();

        /// <summary>
        /// Positive-direction harmonic distortion reactive power, code 35. Both signs use the
        /// element name "Dh".
        /// </summary>
        public static readonly GeneralRecordXmlElementType HarmonicDistortionReactivePowerPositive = new HarmonicDistortionReactivePowerPositiveEnum();

        /// <summary>Voltage distortion reactive power.</summary>
        public static readonly GeneralRecordXmlElementType VoltageDistortionReactivePowerNegative = new VoltageDistortionReactivePowerNegativeEnum();

        /// <summary>
        /// Positive-direction voltage distortion reactive power, code 37. Both signs use the
        /// element name "Dv".
        /// </summary>
        public static readonly GeneralRecordXmlElementType VoltageDistortionReactivePowerPositive = new VoltageDistortionReactivePowerPositiveEnum();

        /// <summary>Apparent power effective positive.</summary>
        public static readonly GeneralRecordXmlElementType ApparentPowerEffectivePositive = new ApparentPowerEffectivePositiveEnum();

        /// <summary>Apparent power effective negative.</summary>
        public static readonly GeneralRecordXmlElementType ApparentPowerEffectiveNegative = new ApparentPowerEffectiveNegativeEnum();

        /// <summary>
        /// Vector apparent power in the positive direction, code 84. Both signs use the element
        /// name "Sv".
        /// </summary>
        public static readonly GeneralRecordXmlElementType VectorApparentPowerEffectivePositive = new VectorApparentPowerEffectivePositiveEnum();

        /// <summary>
        /// Vector apparent power in the negative direction, code 83. Its code is one lower than the
        /// positive variant's, which is the reverse of the neighbouring pairs.
        /// </summary>
        public static readonly GeneralRecordXmlElementType VectorApparentPowerEffectiveNegative = new VectorApparentPowerEffectiveNegativeEnum();

        /// <summary>Apparent power negative.</summary>
        public static readonly GeneralRecordXmlElementType ApparentPowerNegative = new ApparentPowerNegativeEnum();

        /// <summary>Apparent power positive.</summary>
        public static readonly GeneralRecordXmlElementType ApparentPowerPositive = new ApparentPowerPositiveEnum();

        /// <summary>Unbalanced fundamental power negative.</summary>
        public static readonly GeneralRecordXmlElementType UnbalancedFundamentalApparentPowerNegative = new UnbalancedFundamentalApparentPowerNegativeEnum();

        /// <summary>Fundamental apparent power effective negative.</summary>
        public static readonly GeneralRecordXmlElementType FundamentalApparentPowerEffectiveNegative = new FundamentalApparentPowerEffectiveNegativeEnum();

        /// <summary>Fundamental apparent power effective positive.</summary>
        public static readonly GeneralRecordXmlElementType FundamentalApparentPowerEffectivePositive = new FundamentalApparentPowerEffectivePositiveEnum();

        /// <summary>fundamental apparent power negative.</summary>
        public static readonly GeneralRecordXmlElementType FundamentalApparentPowerNegative = new FundamentalApparentPowerNegativeEnum();

        /// <summary>fundamental apparent power positive.</summary>
        public static readonly GeneralRecordXmlElementType FundamentalApparentPowerPositive = new FundamentalApparentPowerPositiveEnum();

        /// <summary>Unbalanced fundamental power positive.</summary>
        public static readonly GeneralRecordXmlElementType UnbalancedFundamentalApparentPowerPositive = new UnbalancedFundamentalApparentPowerPositiveEnum();

        /// <summary>Apparent power harmonic negative.</summary>
        public static readonly GeneralRecordXmlElementType ApparentHarmonicNegative = new ApparentHarmonicNegativeEnum();

        /// <summary>Apparent power harmonic positive.</summary>
        public static readonly GeneralRecordXmlElementType ApparentHarmonicPositive = new ApparentHarmonicPositiveEnum();

        /// <summary>Apparent reactive Negative.</summary>
        public static readonly GeneralRecordXmlElementType ApparentReactiveNegative = new ApparentReactiveNegativeEnum();

        /// <summary>Apparent reactive Positive.</summary>
        public static readonly GeneralRecordXmlElementType ApparentReactivePositive = new ApparentReactivePositiveEnum();

        /// <summary>Power factor inductive positive.</summary>
        public static readonly GeneralRecordXmlElementType PowerFactorInductivePositive = new PowerFactorInductivePositiveEnum();

        /// <summary>Power factor capacitive negative.</summary>
        public static readonly GeneralRecordXmlElementType PowerFactorCapacitiveNegative = new PowerFactorCapacitiveNegativeEnum();

        /// <summary>Power factor capacitive positive.</summary>
        public static readonly GeneralRecordXmlElementType PowerFactorCapacitivePositive = new PowerFactorCapacitivePositiveEnum();

        /// <summary>Power factor inductive negative.</summary>
        public static readonly GeneralRecordXmlElementType PowerFactorInductiveNegative = new PowerFactorInductiveNegativeEnum();

        /// <summary>
        /// Vector power factor, inductive and positive, code 85. It reuses the element name "PFip"
        /// from the scalar variant, code 52.
        /// </summary>
        public static readonly GeneralRecordXmlElementType VectorPowerFactorInductivePositive = new VectorPowerFactorInductivePositiveEnum();

        /// <summary>
        /// Vector power factor, capacitive and negative, code 86. It reuses the element name "PFcm"
        /// from the scalar variant, code 53.
        /// </summary>
        public static readonly GeneralRecordXmlElementType VectorPowerFactorCapacitiveNegative = new VectorPowerFactorCapacitiveNegativeEnum();

        /// <summary>
        /// Vector power factor, capacitive and positive, code 87. It reuses the element name "PFcp"
        /// from the scalar variant, code 54.
        /// </summary>
        public static readonly GeneralRecordXmlElementType VectorPowerFactorCapacitivePositive = new VectorPowerFactorCapacitivePositiveEnum();

        /// <summary>
        /// Vector power factor, inductive and negative. Its code is 139, not 88 like the rest of
        /// its group, so it cannot be found by counting on from code 87.
        /// </summary>
        public static readonly GeneralRecordXmlElementType VectorPowerFactorInductiveNegative = new VectorPowerFactorInductiveNegativeEnum();

        /// <summary>Displacement power factor capacitive negative.</summary>
        public static readonly GeneralRecordXmlElementType DisplacementFactorCapacitiveNegative = new DisplacementFactorCapacitiveNegativeEnum();

        /// <summary>Displacement power factor capacitive positive.</summary>
        public static readonly GeneralRecordXmlElementType DisplacementFactorCapacitivePositive = new DisplacementFactorCapacitivePositiveEnum();

        /// <summary>Displacement power factor inductive negative.</summary>
        public static readonly GeneralRecordXmlElementType DisplacementFactorInductiveNegative = new DisplacementFactorInductiveNegativeEnum();

        /// <summary>Displacement power factor inductive positive.</summary>
        public static readonly GeneralRecordXmlElementType DisplacementFactorInductivePositive = new DisplacementFactorInductivePositiveEnum();

        /// <summary>Active energy negative.</summary>
        public static readonly GeneralRecordXmlElementType ActiveEnergyNegative = new ActiveEnergyNegativeEnum();

        /// <summary>Active energy positive.</summary>
        public static readonly GeneralRecordXmlElementType ActiveEnergyPositive = new ActiveEnergyPositiveEnum();

        /// <summary>Generated reactive fundamental power.</summary>
        public static readonly GeneralRecordXmlElementType GeneratedReactiveFundamentalEnergy = new FundamentalReactiveEnergyNegativeEnum();

        /// <summary>Consumed reactive fundamental power.</summary>
        public static readonly GeneralRecordXmlElementType ConsumedReactiveFundamentalEnergy = new FundamentalReactiveEnergyPositive();

        /// <summary>Under voltage.</summary>
        public static readonly GeneralRecordXmlElementType UnderVoltage = new UnderVoltageEnum();

        /// <summary>Over voltage.</summary>
        public static readonly GeneralRecordXmlElementType OverVoltage = new OverVoltageEnum();

        /// <summary>Temperature.</summary>
        public static readonly GeneralRecordXmlElementType Temperature = new TemperatureEnum();

        /// <summary>Battery temperature.</summary>
        public static readonly GeneralRecordXmlElementType BatteryTemperature = new BatteryTemperatureEnum();

        /// <summary>Battery voltage.</summary>
        public static readonly GeneralRecordXmlElementType BatteryVoltage = new BatteryVoltageEnum();

        /// <summary>Negative sequence voltage.</summary>
        public static readonly GeneralRecordXmlElementType NegativeSequenceVoltage = new NegativeSequenceVoltageEnum();

        /// <summary>Negative sequence current.</summary>
        public static readonly GeneralRecordXmlElementType NegativeSequenceCurrent = new NegativeSequenceCurrentEnum();

        /// <summary>Zero sequence voltage.</summary>
        public static readonly GeneralRecordXmlElementType ZeroSequenceVoltage = new ZeroSequenceVoltageEnum();

        /// <summary>Zero sequence current.</summary>
        public static readonly GeneralRecordXmlElementType ZeroSequenceCurrent = new ZeroSequenceCurrentEnum();

        /// <summary>positive sequence voltage.</summary>
        public static readonly GeneralRecordXmlElementType PositiveSequenceVoltage = new PositiveSequenceVoltageEnum();

        /// <summary>positive sequence current.</summary>
        public static readonly GeneralRecordXmlElementType PositiveSequenceCurrent = new PositiveSequenceCurrentEnum();

        /// <summary>Frequency 200ms.</summary>
        public static readonly GeneralRecordXmlElementType Frequency200Ms = new Frequency200MsEnum();

        /// <summary>Frequency 10s.</summary>
        public static readonly GeneralRecordXmlElementType Frequency10S = new Frequency10sEnum();

        /// <summary>Frequency 10s non aggregated.</summary>
        public static readonly GeneralRecordXmlElementType Frequency10SNonAggregated = new Frequency10SNonAgregatedEnum();

        /// <summary>Signalling1.</summary>
        public static readonly GeneralRecordXmlElementType Signalling1 = new Signalling1Enum();

        /// <summary>Signalling2.</summary>
        public static readonly GeneralRecordXmlElementType Signalling2 = new Signalling2Enum();

        /// <summary>Signalling1 3s.</summary>
        public static readonly GeneralRecordXmlElementType Signalling1_3s = new Signalling1_3sEnum();

        /// <summary>Signalling2 3s.</summary>
        public static readonly GeneralRecordXmlElementType Signalling2_3s = new Signalling2_3sEnum();

        /// <summary>Zerocrossings.</summary>
        public static readonly GeneralRecordXmlElementType ZeroCrossings = new ZeroCrossingsEnum();

        /// <summary>k factor.</summary>
        public static readonly GeneralRecordXmlElementType KFactor = new KFactorEnum();

        /// <summary>
        /// Arithmetic reactive power in the negative direction, code 88. The positive variant on
        /// the next line uses code 117, so the two codes of this pair are not adjacent.
        /// </summary>
        public static readonly GeneralRecordXmlElementType ReactivePowerNegativeArithmetic = new ReactivePowerNegativeArithmeticEnum();
        /// <summary>
        /// Arithmetic reactive power in the positive direction, code 117. It shares the element
        /// name "Qa" with code 88.
        /// </summary>
        public static readonly GeneralRecordXmlElementType ReactivePowerPositiveArithmetic = new ReactivePowerPositiveArithmeticEnum();

        /// <summary>
        /// Arithmetic apparent power in the negative direction, code 89. The positive variant uses
        /// code 118. Both use the element name "Sa".
        /// </summary>
        public static readonly GeneralRecordXmlElementType ApparentPowerNegativeArithmetic = new ApparentPowerNegativeArithmeticEnum();
        /// <summary>
        /// Arithmetic apparent power in the positive direction, code 118.
        /// </summary>
        public static readonly GeneralRecordXmlElementType ApparentPowerPositiveArithmetic = new ApparentPowerPositiveArithmeticEnum();

        /// <summary>
        /// These four arithmetic power factors use codes 90 to 93, with element names carrying the
        /// "_a" suffix. The constructor code, not the order of these fields, decides the code.
        /// </summary>
        public static readonly GeneralRecordXmlElementType PowerFactorInductivePositiveArithmetic = new PowerFactorInductivePositiveArithmericEnum();
        public static readonly GeneralRecordXmlElementType PowerFactorCapacitivePositiveArithmetic = new PowerFactorCapacitivePositiveArithmericEnum();
        public static readonly GeneralRecordXmlElementType PowerFactorInductiveNegativeArithmetic = new PowerFactorInductiveNegativeArithmericEnum();
        public static readonly GeneralRecordXmlElementType PowerFactorCapacitiveNegativeArithmetic = new PowerFactorCapacitiveNegativeArithmericEnum();

        /// <summary>
        /// Total fundamental active power, codes 94 and 95. The "_fund" suffix keeps these names
        /// apart from the plain "Pp" and "Pm" elements.
        /// </summary>
        public static readonly GeneralRecordXmlElementType FundamentalTotalActivePowerPositive = new FundamentalTotalActivePowerPositiveEnum();
        public static readonly GeneralRecordXmlElementType FundamentalTotalActivePowerNegative = new FundamentalTotalActivePowerNegativeEnum();

        /// <summary>
        /// Vector reactive power. Inductive positive is code 96 and capacitive positive is code 98.
        /// </summary>
        public static readonly GeneralRecordXmlElementType ReactivePowerInductivePositiveVector = new ReactivePowerInductivePositiveVectorEnum();
        public static readonly GeneralRecordXmlElementType ReactivePowerCapacitivePositiveVector = new ReactivePowerCapacitivePositiveVectorEnum();

        /// <summary>
        /// Vector reactive power. Inductive negative is code 97 and capacitive negative is code 99,
        /// so the codes interleave with the pair above.
        /// </summary>
        public static readonly GeneralRecordXmlElementType ReactivePowerInductiveNegativeVector = new ReactivePowerInductiveNegativeVectorEnum();
        public static readonly GeneralRecordXmlElementType ReactivePowerCapacitiveNegativeVector = new ReactivePowerCapacitiveNegativeVectorEnum();

        /// <summary>
        /// Arithmetic fundamental reactive power, codes 100 (negative) and 101 (positive). Both use
        /// the element name "QaFund".
        /// </summary>
        public static readonly GeneralRecordXmlElementType FundamentalReactivePowerNegativeArithmetic = new FundamentalReactivePowerNegativeArithmeticEnum();
        public static readonly GeneralRecordXmlElementType FundamentalReactivePowerPositiveArithmetic = new FundamentalReactivePowerPositiveArithmeticEnum();

        /// <summary>
        /// Vector fundamental apparent power, codes 103 (negative) and 102 (positive). Both use the
        /// element name "SvFund".
        /// </summary>
        public static readonly GeneralRecordXmlElementType FundamentalApparentPowerNegativeVector = new FundamentalApparentPowerNegativeVectorEnum();
        public static readonly GeneralRecordXmlElementType FundamentalApparentPowerPositiveVector = new FundamentalApparentPowerPositiveVectorEnum();

        /// <summary>
        /// Arithmetic fundamental apparent power. Negative is code 119 and positive is code 104, so
        /// this pair is split far apart. Both use the element name "SaFund".
        /// </summary>
        public static readonly GeneralRecordXmlElementType FundamentalApparentPowerNegativeArithmetic = new FundamentalApparentPowerNegativeArithmeticEnum();
        public static readonly GeneralRecordXmlElementType FundamentalApparentPowerPositiveArithmetic = new FundamentalApparentPowerPositiveArithmeticEnum();

        /// <summary>
        /// Vector fundamental power factors use codes 105 to 108, named with the "_vFund" suffix.
        /// </summary>
        public static readonly GeneralRecordXmlElementType FundamentalPowerFactorInductivePositiveVector = new FundamentalPowerFactorInductivePositiveVectorEnum();
        public static readonly GeneralRecordXmlElementType FundamentalPowerFactorInductiveNegativeVector = new FundamentalPowerFactorInductiveNegativeVectorEnum();
        public static readonly GeneralRecordXmlElementType FundamentalPowerFactorCapacitivePositiveVector = new FundamentalPowerFactorCapacitivePositiveVectorEnum();
        public static readonly GeneralRecordXmlElementType FundamentalPowerFactorCapacitiveNegativeVector = new FundamentalPowerFactorCapacitiveNegativeVectorEnum();

        /// <summary>
        /// Arithmetic fundamental power factors use codes 109 to 112, named with the "_aFund"
        /// suffix.
        /// </summary>
        public static readonly GeneralRecordXmlElementType FundamentalPowerFactorInductivePositiveArithmetic = new FundamentalPowerFactorInductivePositiveArithmeticEnum();
        public static readonly GeneralRecordXmlElementType FundamentalPowerFactorInductiveNegativeArithmetic = new FundamentalPowerFactorInductiveNegativeArithmeticEnum();
        public static readonly GeneralRecordXmlElementType FundamentalPowerFactorCapacitivePositiveArithmetic = new FundamentalPowerFactorCapacitivePositiveArithmeticEnum();
        public static readonly GeneralRecordXmlElementType FundamentalPowerFactorCapacitiveNegativeArithmetic = new FundamentalPowerFactorCapacitiveNegativeArithmeticEnum();

        /// <summary>
        /// Fundamental tangent values use codes 113 to 116, with element names beginning "tgF".
        /// </summary>
        public static readonly GeneralRecordXmlElementType FundamentalTangentInductiveNegative = new FundamentalTangentInductiveNegativeEnum();
        public static readonly GeneralRecordXmlElementType FundamentalTangentCapacitivePositive = new FundamentalTangentCapacitivePositiveEnum();
        public static readonly GeneralRecordXmlElementType FundamentalTangentCapacitiveNegative = new FundamentalTangentCapacitiveNegativeEnum();
        public static readonly GeneralRecordXmlElementType FundamentalTangentInductivePositive = new FundamentalTangentInductivePositiveEnum();

        /// <summary>
        /// Load unbalance and harmonic pollution use codes 120 to 123. Each sign pair shares one
        /// element name, "LU" or "HP".
        /// </summary>
        public static readonly GeneralRecordXmlElementType FundamentalLoadUnbalanceNegative = new FundamentalLoadUnbalanceNegativeEnum();
        public static readonly GeneralRecordXmlElementType FundamentalLoadUnbalancePositive = new FundamentalLoadUnbalancePositiveEnum();
        public static readonly GeneralRecordXmlElementType HarmonicPollutionNegative = new HarmonicPollutionNegativeEnum();
        public static readonly GeneralRecordXmlElementType HarmonicPollutionPositive = new HarmonicPollutionPositiveEnum();

        /// <summary>
        /// Inverter voltages use codes 127 to 129.
        /// </summary>
        public static readonly GeneralRecordXmlElementType InverterVoltageRms = new InverterVoltageRmsEnum();
        public static readonly GeneralRecordXmlElementType InverterVoltageDc = new InverterVoltageDcEnum();
        public static readonly GeneralRecordXmlElementType InverterVoltageAc = new InverterVoltageAcEnum();

        /// <summary>
        /// Inverter currents use codes 130 to 132.
        /// </summary>
        public static readonly GeneralRecordXmlElementType InverterCurrentRms = new InverterCurrentRmsEnum();
        public static readonly GeneralRecordXmlElementType InverterCurrentDc = new InverterCurrentDcEnum();
        public static readonly GeneralRecordXmlElementType InverterCurrentAc = new InverterCurrentAcEnum();

        /// <summary>
        /// Inverter active power. Positive is code 133 but negative is code 144. These reuse the
        /// element names "Pp" and "Pm", which are also used by the grid active power elements.
        /// </summary>
        public static readonly GeneralRecordXmlElementType InverterActivePowerPositive = new InverterActivePowerPositiveEnum();
        public static readonly GeneralRecordXmlElementType InverterActivePowerNegative = new InverterActivePowerNegativeEnum();

        /// <summary>
        /// Inverter DC active power, codes 142 (positive) and 143 (negative).
        /// </summary>
        public static readonly GeneralRecordXmlElementType InverterActivePowerDcPositive = new InverterActivePowerDcPositiveEnum();
        public static readonly GeneralRecordXmlElementType InverterActivePowerDcNegative = new InverterActivePowerDcNegativeEnum();

        /// <summary>
        /// Inverter AC apparent power, codes 134 (positive) and 135 (negative).
        /// </summary>
        public static readonly GeneralRecordXmlElementType InverterApparentPowerAcPositive = new InverterApparentPowerAcPositiveEnum();
        public static readonly GeneralRecordXmlElementType InverterApparentPowerAcNegative = new InverterApparentPowerAcNegativeEnum();

        /// <summary>
        /// Inverter efficiency, code 136.
        /// </summary>
        public static readonly GeneralRecordXmlElementType InverterEfficiency = new InverterEfficiencyEnum();

        /// <summary>
        /// Inverter DC active energy, codes 137 (positive) and 138 (negative). These reuse the
        /// element names "EPp" and "EPm" from the grid active energy elements, codes 62 and 61.
        /// </summary>
        public static readonly GeneralRecordXmlElementType InverterActiveEnergyDcPositive = new InverterActiveEnergyDcPositiveEnum();
        public static readonly GeneralRecordXmlElementType InverterActiveEnergyDcNegative = new InverterActiveEnergyDcNegativeEnum();

        /// <summary>
        /// Inverter ripple factor, code 145. This is the highest code in this type.
        /// </summary>
        public static readonly GeneralRecordXmlElementType InverterRippleFactor = new InverterRippleFactorEnum();

        #region Elements

        /// <summary>
        /// Phase voltages, code 0. This maps to the scalar voltage quantity, unlike battery
        /// voltage, which maps to plain Voltage.
        /// </summary>
        private sealed class VoltagesEnum : GeneralRecordXmlElementType
        {
            public VoltagesEnum() : base(0, "VOLTAGES")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.Voltage;
            }
        }

        /// <summary>
        /// Enum class for channel currents
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class CurrentsEnum : GeneralRecordXmlElementType
        {
            public CurrentsEnum() : base(1, "CURRENTS")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.Current;
            }
        }

        /// <summary>
        /// Enum class for channel harmonic u.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class HarmonicsUEnum : GeneralRecordXmlElementType
        {
            public HarmonicsUEnum() : base(2, "HARMONICS_U")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.VoltageHarmonic;
            }
        }

        /// <summary>
        /// Enum class for channel harmonic i.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class HarmonicsIEnum : GeneralRecordXmlElementType
        {
            public HarmonicsIEnum() : base(3, "HARMONICS_I")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.CurrentHarmonic;
            }
        }

        /// <summary>
        /// Enum class for InterHarmonicsU
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class InterHarmonicsUEnum : GeneralRecordXmlElementType
        {
            public InterHarmonicsUEnum() : base(4, "INTER_HARMONICS_U")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.VoltageInterHarmonic;
            }
        }

        /// <summary>
        /// Enum class for InterHarmonicsI
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class InterHarmonicsIEnum : GeneralRecordXmlElementType
        {
            public InterHarmonicsIEnum() : base(5, "INTER_HARMONICS_I")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.CurrentInterHarmonic;
            }
        }
        /// <summary>
        /// Enum class for VoltageAsymmetryNegativeType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class VoltageAsymmetryNegativeEnum : GeneralRecordXmlElementType
        {
            public VoltageAsymmetryNegativeEnum() : base(7, "um")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.VoltageUnsymmetryNegative;
            }
        }

        /// <summary>
        /// Enum class for VoltageAsymmetryZeroType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class VoltageAsymmetryZeroEnum : GeneralRecordXmlElementType
        {
            public VoltageAsymmetryZeroEnum() : base(8, "u0")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.VoltageUnsymmetryZero;
            }
        }
        /// <summary>
        /// Enum class for CurrentAsymmetryNegativeType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class CurrentAsymmetryNegativeEnum : GeneralRecordXmlElementType
        {
            public CurrentAsymmetryNegativeEnum() : base(9, "im")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.CurrentUnsymmetryNegative;
            }
        }
        /// <summary>
        /// Enum class for CurrentAsymmetryZeroType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class CurrentAsymmetryZeroEnum : GeneralRecordXmlElementType
        {
            public CurrentAsymmetryZeroEnum() : base(10, "i0")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.CurrentUnsymmetryZero;
            }
        }
        /// <summary>
        /// Enum class for FlickerPstType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class FlickerPstEnum : GeneralRecordXmlElementType
        {
            public FlickerPstEnum() : base(11, "Pst")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FlickerPST;
            }
        }
        /// <summary>
        /// Enum class for FlickerPltType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class FlickerPltEnum : GeneralRecordXmlElementType
        {
            public FlickerPltEnum() : base(12, "Plt")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FlickerPLT;
            }
        }
        /// <summary>
        /// Enum class for FlickerPst1MinType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class FlickerPst1MinEnum : GeneralRecordXmlElementType
        {
            public FlickerPst1MinEnum() : base(13, "Pst1m")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FlickerPST1min;
            }
        }
        /// <summary>
        /// Enum class for VoltageCresttype
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class VoltageCrestEnum : GeneralRecordXmlElementType
        {
            /// <summary>
            /// Code 14 and the current crest factor, code 15, share the element name "cf". Only the
            /// code tells them apart.
            /// </summary>
            public VoltageCrestEnum() : base(14, "cf")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.VoltageCrestFactor;
            }
        }

        /// <summary>
        /// Enum class for Current crest factor
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class CurrentCrestEnum : GeneralRecordXmlElementType
        {
            public CurrentCrestEnum() : base(15, "cf")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.CurrentCrestFactor;
            }
        }
        /// <summary>
        /// Enum class for voltage thd.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class VoltageThdEnum : GeneralRecordXmlElementType
        {
            /// <summary>
            /// Code 16 and the current thd, code 17, share the element name "thd". Only the code
            /// tells them apart.
            /// </summary>
            public VoltageThdEnum() : base(16, "thd")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.VoltageTHD;
            }
        }

        /// <summary>
        /// Enum class for Current thd.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class CurrentThdEnum : GeneralRecordXmlElementType
        {
            public CurrentThdEnum() : base(17, "thd")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.CurrentTHD;
            }
        }
        /// <summary>
        /// Enum class for ActivePowerPositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ActivePowerPositiveEnum : GeneralRecordXmlElementType
        {
            /// <summary>
            /// The element name "Pp" is also used by codes 20, 22 and 133. Anything that resolves
            /// an element by display name alone cannot tell these apart.
            /// </summary>
            public ActivePowerPositiveEnum() : base(18, "Pp")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ActivePowerPositive;
            }
        }

        /// <summary>
        /// Enum class for ActivePowerNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ActivePowerNegativeEnum : GeneralRecordXmlElementType
        {
            /// <summary>
            /// The element name "Pm" is also used by codes 21, 23 and 144.
            /// </summary>
            public ActivePowerNegativeEnum() : base(19, "Pm")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ActivePowerNegative;
            }
        }
        /// <summary>
        /// Enum class for FundamentalActivePowerPositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class FundamentalActivePowerPositiveEnum : GeneralRecordXmlElementType
        {
            public FundamentalActivePowerPositiveEnum() : base(20, "Pp")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalActivePowerPositive;
            }
        }
        /// <summary>
        /// Enum class for FundamentalActivePowerNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class FundamentalActivePowerNegativeEnum : GeneralRecordXmlElementType
        {
            public FundamentalActivePowerNegativeEnum() : base(21, "Pm")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalActivePowerNegative;
            }
        }
        /// <summary>
        /// Enum class for HarmonicActivePowerPositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class HarmonicActivePowerPositiveEnum : GeneralRecordXmlElementType
        {
            public HarmonicActivePowerPositiveEnum() : base(22, "Pp")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.HarmonicActivePowerPositive;
            }
        }
        /// <summary>
        /// Enum class for HarmonicActivePowerNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class HarmonicActivePowerNegativeEnum : GeneralRecordXmlElementType
        {
            public HarmonicActivePowerNegativeEnum() : base(23, "Pm")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.HarmonicActivePowerNegative;
            }
        }

        /// <summary>
        /// Enum class for ReactivePowerCapacitivePositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ReactivePowerCapacitivePositiveEnum : GeneralRecordXmlElementType
        {
            public ReactivePowerCapacitivePositiveEnum() : base(24, "Qcp")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ReactivePowerCapacitivePositive;
            }
        }

        /// <summary>
        /// Enum class for ReactivePowerCapacitiveNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ReactivePowerCapacitiveNegativeEnum : GeneralRecordXmlElementType
        {
            public ReactivePowerCapacitiveNegativeEnum() : base(25, "Qcm")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ReactivePowerCapacitiveNegative;
            }
        }
        /// <summary>
        /// Enum class for ReactivePowerInductivePositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ReactivePowerInductivePositiveEnum : GeneralRecordXmlElementType
        {
            public ReactivePowerInductivePositiveEnum() : base(26, "Qip")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ReactivePowerInductivePositive;
            }
        }

        /// <summary>
        /// Enum class for ReactivePowerInductiveNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ReactivePowerInductiveNegativeEnum : GeneralRecordXmlElementType
        {
            public ReactivePowerInductiveNegativeEnum() : base(27, "Qim")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ReactivePowerInductiveNegative;
            }
        }

        /// <summary>
        /// Enum class for FundamentalReactivePowerCapacitiveNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class FundamentalReactivePowerCapacitiveNegativeEnum : GeneralRecordXmlElementType
        {
            /// <summary>
            /// The element name "Qcm" is also used by code 25, the non-fundamental variant.
            /// </summary>
            public FundamentalReactivePowerCapacitiveNegativeEnum() : base(28, "Qcm")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalReactivePowerCapacitiveNegative;
            }
        }
        /// <summary>
        /// Enum class for FundamentalReactivePowerCapacitivePositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class FundamentalReactivePowerCapacitivePositiveEnum : GeneralRecordXmlElementType
        {
            public FundamentalReactivePowerCapacitivePositiveEnum() : base(29, "Qcp")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalReactivePowerCapacitivePositive;
            }
        }
        /// <summary>
        /// Enum class for FundamentalReactivePowerInductiveNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class FundamentalReactivePowerInductiveNegativeEnum : GeneralRecordXmlElementType
        {
            public FundamentalReactivePowerInductiveNegativeEnum() : base(30, "Qim")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalReactivePowerInductiveNegative;
            }
        }

        /// <summary>
        /// Enum class for FundamentalReactivePowerInductivePositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class FundamentalReactivePowerInductivePositiveEnum : GeneralRecordXmlElementType
        {
            public FundamentalReactivePowerInductivePositiveEnum() : base(31, "Qip")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalReactivePowerInductivePositive;
            }
        }

        /// <summary>
        /// Enum class for CurrentDistortionReactivePowerNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class CurrentDistortionReactivePowerNegativeEnum : GeneralRecordXmlElementType
        {
            public CurrentDistortionReactivePowerNegativeEnum() : base(32, "Di")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.CurrentDistortionReactivePowerNegative;
            }
        }
        /// <summary>
        /// Enum class for CurrentDistortionReactivePowerPositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class CurrentDistortionReactivePowerPositiveEnum : GeneralRecordXmlElementType
        {
            public CurrentDistortionReactivePowerPositiveEnum() : base(33, "Di")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.CurrentDistortionReactivePowerPositive;
            }
        }
        /// <summary>
        /// Enum class for HarmonicDistortionReactivePowerNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class HarmonicDistortionReactivePowerNegativeEnum : GeneralRecordXmlElementType
        {
            public HarmonicDistortionReactivePowerNegativeEnum() : base(34, "Dh")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.HarmonicDistortionReactivePowerNegative;
            }
        }
        /// <summary>
        /// Enum class for HarmonicDistortionReactivePowerPositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class HarmonicDistortionReactivePowerPositiveEnum : GeneralRecordXmlElementType
        {
            public HarmonicDistortionReactivePowerPositiveEnum() : base(35, "Dh")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.HarmonicDistortionReactivePowerPositive;
            }
        }
        /// <summary>
        /// Enum class for VoltageDistortionReactivePowerNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class VoltageDistortionReactivePowerNegativeEnum : GeneralRecordXmlElementType
        {
            public VoltageDistortionReactivePowerNegativeEnum() : base(36, "Dv")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.VoltageDistortionReactivePowerNegative;
            }
        }
        /// <summary>
        /// Enum class for VoltageDistortionReactivePowerPositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class VoltageDistortionReactivePowerPositiveEnum : GeneralRecordXmlElementType
        {
            public VoltageDistortionReactivePowerPositiveEnum() : base(37, "Dv")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.VoltageDistortionReactivePowerPositive;
            }
        }
        /// <summary>
        /// Enum class for ApparantPowerEffectivePositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ApparentPowerEffectivePositiveEnum : GeneralRecordXmlElementType
        {
            /// <summary>
            /// The element name "Se" is used by codes 38, 39, 43 and 44, across both effective and
            /// fundamental effective apparent power.
            /// </summary>
            public ApparentPowerEffectivePositiveEnum() : base(38, "Se")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ApparentPowerEffectivePositive;
            }
        }
        /// <summary>
        /// Enum class for ApparantPowerEffectiveNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ApparentPowerEffectiveNegativeEnum : GeneralRecordXmlElementType
        {
            public ApparentPowerEffectiveNegativeEnum() : base(39, "Se")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ApparentPowerEffectiveNegative;
            }
        }
        /// <summary>
        /// Enum class for ApparentPowerNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ApparentPowerNegativeEnum : GeneralRecordXmlElementType
        {
            /// <summary>
            /// The element name "S" is used by codes 40, 41, 45 and 46.
            /// </summary>
            public ApparentPowerNegativeEnum() : base(40, "S")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ApparentPowerNegative;
            }
        }
        /// <summary>
        /// Enum class for ApparentPowerPositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ApparentPowerPositiveEnum : GeneralRecordXmlElementType
        {
            public ApparentPowerPositiveEnum() : base(41, "S")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ApparentPowerPositive;
            }
        }
        /// <summary>
        /// Enum class for UnbalancedFundamentalApparentPowerNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class UnbalancedFundamentalApparentPowerNegativeEnum : GeneralRecordXmlElementType
        {
            public UnbalancedFundamentalApparentPowerNegativeEnum() : base(42, "Su")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.UnbalancedFundamentalApparentPowerNegative;
            }
        }
        /// <summary>
        /// Enum class for FundamentalApparentPowerEffectiveNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class FundamentalApparentPowerEffectiveNegativeEnum : GeneralRecordXmlElementType
        {
            public FundamentalApparentPowerEffectiveNegativeEnum() : base(43, "Se")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalApparentPowerEffectiveNegative;
            }
        }

        /// <summary>
        /// Enum class for FundamentalApparentPowerEffectivePositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class FundamentalApparentPowerEffectivePositiveEnum : GeneralRecordXmlElementType
        {
            public FundamentalApparentPowerEffectivePositiveEnum() : base(44, "Se")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalApparentPowerEffectivePositive;
            }
        }

        /// <summary>
        /// Enum class for FundamentalApparentPowerNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class FundamentalApparentPowerNegativeEnum : GeneralRecordXmlElementType
        {
            public FundamentalApparentPowerNegativeEnum() : base(45, "S")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalApparentPowerNegative;
            }
        }
        /// <summary>
        /// Enum class for FundamentalApparentPowerPositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class FundamentalApparentPowerPositiveEnum : GeneralRecordXmlElementType
        {
            public FundamentalApparentPowerPositiveEnum() : base(46, "S")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalApparentPowerPositive;
            }
        }
        /// <summary>
        /// Enum class for UnbalancedFundamentalApparentPowerPositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class UnbalancedFundamentalApparentPowerPositiveEnum : GeneralRecordXmlElementType
        {
            public UnbalancedFundamentalApparentPowerPositiveEnum() : base(47, "Su")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.UnbalancedFundamentalApparentPowerPositive;
            }
        }
        /// <summary>
        /// Enum class for ApparentHarmonicNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ApparentHarmonicNegativeEnum : GeneralRecordXmlElementType
        {
            public ApparentHarmonicNegativeEnum() : base(48, "Sh")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ApparentHarmonicPowerNegative;
            }
        }
        /// <summary>
        /// Enum class for ApparentHarmonicPositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ApparentHarmonicPositiveEnum : GeneralRecordXmlElementType
        {
            public ApparentHarmonicPositiveEnum() : base(49, "Sh")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ApparentHarmonicPowerPositive;
            }
        }

        /// <summary>
        /// Enum class for ApparentReactiveNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ApparentReactiveNegativeEnum : GeneralRecordXmlElementType
        {
            public ApparentReactiveNegativeEnum() : base(50, "Sn")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ApparentReactivePowerNegative;
            }
        }
        /// <summary>
        /// Enum class for ApparentReactivePositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ApparentReactivePositiveEnum : GeneralRecordXmlElementType
        {
            public ApparentReactivePositiveEnum() : base(51, "Sn")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ApparentReactivePowerPositive;
            }
        }

        /// <summary>
        /// Enum class for PowerFactorInductivePositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class PowerFactorInductivePositiveEnum : GeneralRecordXmlElementType
        {
            public PowerFactorInductivePositiveEnum() : base(52, "PFip")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.PowerFactorInductivePositive;
            }
        }
        /// <summary>
        /// Enum class for PowerFactorCapacitiveNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class PowerFactorCapacitiveNegativeEnum : GeneralRecordXmlElementType
        {
            public PowerFactorCapacitiveNegativeEnum() : base(53, "PFcm")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.PowerFactorCapacitiveNegative;
            }
        }
        /// <summary>
        /// Enum class for PowerFactorCapacitivePositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class PowerFactorCapacitivePositiveEnum : GeneralRecordXmlElementType
        {
            public PowerFactorCapacitivePositiveEnum() : base(54, "PFcp")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.PowerFactorCapacitivePositive;
            }
        }
        /// <summary>
        /// Enum class for PowerFactorInductiveNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class PowerFactorInductiveNegativeEnum : GeneralRecordXmlElementType
        {
            public PowerFactorInductiveNegativeEnum() : base(55, "PFim")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.PowerFactorInductiveNegative;
            }
        }
        /// <summary>
        /// Enum class for DisplacementPowerFactorCapacitiveNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class DisplacementFactorCapacitiveNegativeEnum : GeneralRecordXmlElementType
        {
            public DisplacementFactorCapacitiveNegativeEnum() : base(56, "DPFcm")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.DisplacementFactorCapacitiveNegative;
            }
        }
        /// <summary>
        /// Enum class for DisplacementPowerFactorCapacitivePositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class DisplacementFactorCapacitivePositiveEnum : GeneralRecordXmlElementType
        {
            public DisplacementFactorCapacitivePositiveEnum() : base(57, "DPFcp")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.DisplacementFactorCapacitivePositive;
            }
        }
        /// <summary>
        /// Enum class for DisplacementPowerFactorInductiveNegative.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class DisplacementFactorInductiveNegativeEnum : GeneralRecordXmlElementType
        {
            public DisplacementFactorInductiveNegativeEnum() : base(58, "DPFim")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.DisplacementFactorInductiveNegative;
            }
        }
        /// <summary>
        /// Enum class for DisplacementPowerFactorInductivePositive.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class DisplacementFactorInductivePositiveEnum : GeneralRecordXmlElementType
        {
            public DisplacementFactorInductivePositiveEnum() : base(59, "DPFip")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.DisplacementFactorInductivePositive;
            }
        }
        /// <summary>
        /// Enum class for Frequency200MsType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class Frequency200MsEnum : GeneralRecordXmlElementType
        {
            /// <summary>
            /// Code 141 lies far outside the 60s range of the other frequency elements. Codes 141,
            /// 60 and 76 all report QuantityType.Frequency, so the quantity type alone does not
            /// identify which frequency element is meant.
            /// </summary>
            public Frequency200MsEnum() : base(141, "f_200ms")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.Frequency;
            }
        }
        /// <summary>
        /// Enum class for Frequency10sType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class Frequency10sEnum : GeneralRecordXmlElementType
        {
            public Frequency10sEnum() : base(60, "f_10s")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.Frequency;
            }
        }
        /// <summary>
        /// Enum class for ActiveEnergyNegativeType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ActiveEnergyNegativeEnum : GeneralRecordXmlElementType
        {
            public ActiveEnergyNegativeEnum() : base(61, "EPm")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ActiveEnergyNegative;
            }
        }
        /// <summary>
        /// Enum class for ActiveEnergyPositiveType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ActiveEnergyPositiveEnum : GeneralRecordXmlElementType
        {
            public ActiveEnergyPositiveEnum() : base(62, "EPp")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ActiveEnergyPositive;
            }
        }
        /// <summary>
        /// Enum class for FundamentalReactiveEnergyNegativeType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class FundamentalReactiveEnergyNegativeEnum : GeneralRecordXmlElementType
        {
            public FundamentalReactiveEnergyNegativeEnum() : base(63, "EQm")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalReactiveEnergyNegative;
            }
        }
        /// <summary>
        /// Enum class for FundamentalReactiveEnergyPositive
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class FundamentalReactiveEnergyPositive : GeneralRecordXmlElementType
        {
            public FundamentalReactiveEnergyPositive() : base(64, "EQp")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalReactiveEnergyPositive;
            }
        }

        /// <summary>
        /// Enum class for UnderVoltageType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class UnderVoltageEnum : GeneralRecordXmlElementType
        {
            public UnderVoltageEnum() : base(65, "under")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.VoltageNegativeDeviationPerc;
            }
        }
        /// <summary>
        /// Enum class for OverVoltageType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class OverVoltageEnum : GeneralRecordXmlElementType
        {
            public OverVoltageEnum() : base(66, "over")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.VoltagePositiveDeviationPerc;
            }
        }
        /// <summary>
        /// Enum class for TemperatureType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class TemperatureEnum : GeneralRecordXmlElementType
        {
            public TemperatureEnum() : base(67, "temperature")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.Temperature;
            }
        }
        /// <summary>
        /// Enum class for NegativeSequenceVoltageType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class NegativeSequenceVoltageEnum : GeneralRecordXmlElementType
        {
            /// <summary>
            /// The element name "Um" differs from the asymmetry element "um", code 7, only by
            /// letter case.
            /// </summary>
            public NegativeSequenceVoltageEnum() : base(68, "Um")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.NegativeSequenceVoltage;
            }
        }
        /// <summary>
        /// Enum class for NegativeSequenceCurrentType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class NegativeSequenceCurrentEnum : GeneralRecordXmlElementType
        {
            /// <summary>
            /// The element name "Im" differs from the asymmetry element "im", code 9, only by
            /// letter case.
            /// </summary>
            public NegativeSequenceCurrentEnum() : base(69, "Im")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.NegativeSequenceCurrent;
            }
        }
        /// <summary>
        /// Enum class for ZeroSequenceVoltageType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ZeroSequenceVoltageEnum : GeneralRecordXmlElementType
        {
            public ZeroSequenceVoltageEnum() : base(70, "Uo")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ZeroSequenceVoltage;
            }
        }
        /// <summary>
        /// Enum class for ZeroSequenceCurrentType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ZeroSequenceCurrentEnum : GeneralRecordXmlElementType
        {
            public ZeroSequenceCurrentEnum() : base(71, "Io")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ZeroSequenceCurrent;
            }
        }
        /// <summary>
        /// Enum class for PositiveSequenceVoltageType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class PositiveSequenceVoltageEnum : GeneralRecordXmlElementType
        {
            public PositiveSequenceVoltageEnum() : base(72, "Up")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.PositiveSequenceVoltage;
            }
        }
        /// <summary>
        /// Enum class for PositiveSequenceCurrentType
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class PositiveSequenceCurrentEnum : GeneralRecordXmlElementType
        {
            public PositiveSequenceCurrentEnum() : base(73, "Ip")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.PositiveSequenceCurrent;
            }
        }
        /// <summary>
        /// Enum class for Signalling1Type
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class Signalling1Enum : GeneralRecordXmlElementType
        {
            /// <summary>
            /// Codes 74 and 75 both map to QuantityType.Signaling. Only the code or element name
            /// separates the two channels.
            /// </summary>
            public Signalling1Enum() : base(74, "SIGNAL1")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.Signaling;
            }
        }
        /// <summary>
        /// Enum class for Signalling2Type
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class Signalling2Enum : GeneralRecordXmlElementType
        {
            public Signalling2Enum() : base(75, "SIGNAL2")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.Signaling;
            }
        }

        /// <summary>
        /// Enum class for non aggregated 10s frequency.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class Frequency10SNonAgregatedEnum : GeneralRecordXmlElementType
        {
            public Frequency10SNonAgregatedEnum() : base(76, "freq10s")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.Frequency;
            }
        }

        /// <summary>
        /// Enum class for Zerocrossings type.
        /// </summary>
        /// <seealso cref="GeneralRecordXmlElementType" />
        private sealed class ZeroCrossingsEnum : GeneralRecordXmlElementType
        {
            public ZeroCrossingsEnum() : base(77, "zero_crossings")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ZeroCrossing;
            }
        }

        /// <summary>
        /// Enum class for Signaling1 3s aggregation.
        /// </summary>
        private sealed class Signalling1_3sEnum : GeneralRecordXmlElementType
        {
            /// <summary>
            /// This reuses the element name "SIGNAL1" from code 74. The 3s quantity type and code
            /// 80 are what distinguish it.
            /// </summary>
            public Signalling1_3sEnum() : base(80, "SIGNAL1")
            {
            }

            /// <summary>
            /// Both 3 s signalling channels, codes 80 and 81, report this same quantity type.
            /// </summary>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.Signalling3s;
            }
        }

        /// <summary>
        /// Enum class for Signaling2_3s aggregation.
        /// </summary>
        private sealed class Signalling2_3sEnum : GeneralRecordXmlElementType
        {
            /// <summary>
            /// This reuses the element name "SIGNAL2" from code 75. Code 81 is what distinguishes
            /// it.
            /// </summary>
            public Signalling2_3sEnum() : base(81, "SIGNAL2")
            {
            }

            public override QuantityType GetQuantityType()
            {
                return QuantityType.Signalling3s;
            }
        }

        /// <summary>
        /// Enum class for K factor.
        /// </summary>
        private sealed class KFactorEnum : GeneralRecordXmlElementType
        {
            public KFactorEnum() : base(82, "k")
            {
            }

            /// <summary>
            /// The K factor, code 82.
            /// </summary>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.KFactor;
            }
        }
        /// <summary>
        /// Enum class for VectorApparentPowerEffective.
        /// </summary>
        private sealed class VectorApparentPowerEffectiveNegativeEnum : GeneralRecordXmlElementType
        {
            public VectorApparentPowerEffectiveNegativeEnum() : base(83, "Sv")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.VectorApparentPowerEffectiveNegative;
            }
        }

        /// <summary>
        /// Enum class for VectorApparentPowerEffective.
        /// </summary>
        private sealed class VectorApparentPowerEffectivePositiveEnum : GeneralRecordXmlElementType
        {
            public VectorApparentPowerEffectivePositiveEnum() : base(84, "Sv")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.VectorApparentPowerEffectivePositive;
            }
        }

        /// <summary>
        /// Enum class for VectorPowerFactorInductivePositive.
        /// </summary>
        private sealed class VectorPowerFactorInductivePositiveEnum : GeneralRecordXmlElementType
        {
            public VectorPowerFactorInductivePositiveEnum() : base(85, "PFip")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.VectorPowerFactorInductivePositive;
            }
        }

        /// <summary>
        /// Enum class for VectorPowerFactorCapacitiveNegative.
        /// </summary>
        private sealed class VectorPowerFactorCapacitiveNegativeEnum : GeneralRecordXmlElementType
        {
            public VectorPowerFactorCapacitiveNegativeEnum() : base(86, "PFcm")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.VectorPowerFactorCapacitiveNegative;
            }
        }

        /// <summary>
        /// Enum class for VectorPowerFactorCapacitivePositive.
        /// </summary>
        private sealed class VectorPowerFactorCapacitivePositiveEnum : GeneralRecordXmlElementType
        {
            public VectorPowerFactorCapacitivePositiveEnum() : base(87, "PFcp")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.VectorPowerFactorCapacitivePositive;
            }
        }

        /// <summary>
        /// Enum class for VectorPowerFactorInductiveNegative.
        /// </summary>
        private sealed class VectorPowerFactorInductiveNegativeEnum : GeneralRecordXmlElementType
        {
            /// <summary>
            /// Code 139 breaks the 85 to 87 run of the other vector power factors.
            /// </summary>
            public VectorPowerFactorInductiveNegativeEnum() : base(139, "PFim")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.VectorPowerFactorInductiveNegative;
            }
        }

        /// <summary>
        /// Enum class for ReactivePowerNegativeArithmeticEnum.
        /// </summary>
        private sealed class ReactivePowerNegativeArithmeticEnum : GeneralRecordXmlElementType
        {
            public ReactivePowerNegativeArithmeticEnum() : base(88, "Qa")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ReactivePowerNegativeArithmetic;
            }
        }

        /// <summary>
        /// Enum class for ApparentPowerNegativeArithmeticEnum.
        /// </summary>
        private sealed class ApparentPowerNegativeArithmeticEnum : GeneralRecordXmlElementType
        {
            public ApparentPowerNegativeArithmeticEnum() : base(89, "Sa")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ApparentPowerNegativeArithmetic;
            }
        }


        /// <summary>
        /// Enum class for power factor inductive positive with aritmetic averaging.
        /// </summary>
        private sealed class PowerFactorInductivePositiveArithmericEnum : GeneralRecordXmlElementType
        {
            public PowerFactorInductivePositiveArithmericEnum() : base(90, "PFip_a")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.PowerFactorInductivePositiveArithmetic;
            }
        }

        /// <summary>
        /// Enum class for PowerFactorInductiveNegative with aritmetic averaging.
        /// </summary>
        private sealed class PowerFactorInductiveNegativeArithmericEnum : GeneralRecordXmlElementType
        {
            public PowerFactorInductiveNegativeArithmericEnum() : base(91, "PFim_a")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.PowerFactorInductiveNegativeArithmetic;
            }
        }

        /// <summary>
        /// Enum class for PowerFactorCapacitivePositive with aritmetic averaging.
        /// </summary>
        private sealed class PowerFactorCapacitivePositiveArithmericEnum : GeneralRecordXmlElementType
        {
            public PowerFactorCapacitivePositiveArithmericEnum() : base(92, "PFcp_a")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.PowerFactorCapacitivePositiveArithmetic;
            }
        }

        /// <summary>
        /// Enum class for PowerFactorCapacitiveNegative with aritmetic averaging.
        /// </summary>
        private sealed class PowerFactorCapacitiveNegativeArithmericEnum : GeneralRecordXmlElementType
        {
            public PowerFactorCapacitiveNegativeArithmericEnum() : base(93, "PFcm_a")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.PowerFactorCapacitiveNegativeArithmetic;
            }
        }

        /// <summary>
        /// Enum class for FundamentalTotalActivePowerPositive.
        /// </summary>
        private sealed class FundamentalTotalActivePowerPositiveEnum : GeneralRecordXmlElementType
        {
            public FundamentalTotalActivePowerPositiveEnum() : base(94, "Pp_fund")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalTotalActivePowerPositive;
            }
        }
        /// <summary>
        /// Enum class for FundamentalTotalActivePowerNegative.
        /// </summary>
        private sealed class FundamentalTotalActivePowerNegativeEnum : GeneralRecordXmlElementType
        {
            public FundamentalTotalActivePowerNegativeEnum() : base(95, "Pm_fund")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalTotalActivePowerNegative;
            }
        }

        /// <summary>
        /// Enum class for ReactivePowerInductivePositiveVector.
        /// </summary>
        private sealed class ReactivePowerInductivePositiveVectorEnum : GeneralRecordXmlElementType
        {
            public ReactivePowerInductivePositiveVectorEnum() : base(96, "Qip_v")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ReactivePowerInductivePositiveVector;
            }
        }

        /// <summary>
        /// Enum class for ReactivePowerCapacitivePositiveVector.
        /// </summary>
        private sealed class ReactivePowerCapacitivePositiveVectorEnum : GeneralRecordXmlElementType
        {
            public ReactivePowerCapacitivePositiveVectorEnum() : base(98, "Qcp_v")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ReactivePowerCapacitivePositiveVector;
            }
        }

        /// <summary>
        /// Enum class for ReactivePowerInductiveNegativeVector.
        /// </summary>
        private sealed class ReactivePowerInductiveNegativeVectorEnum : GeneralRecordXmlElementType
        {
            public ReactivePowerInductiveNegativeVectorEnum() : base(97, "Qim_v")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ReactivePowerInductiveNegativeVector;
            }
        }

        /// <summary>
        /// Enum class for ReactivePowerCapacitiveNegativeVector.
        /// </summary>
        private sealed class ReactivePowerCapacitiveNegativeVectorEnum : GeneralRecordXmlElementType
        {
            public ReactivePowerCapacitiveNegativeVectorEnum() : base(99, "Qcm_v")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ReactivePowerCapacitiveNegativeVector;
            }
        }

        /// <summary>
        /// Enum class for FundamentalReactivePowerNegativeArithmeticEnum.
        /// </summary>
        private sealed class FundamentalReactivePowerNegativeArithmeticEnum : GeneralRecordXmlElementType
        {
            public FundamentalReactivePowerNegativeArithmeticEnum() : base(100, "QaFund")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalReactivePowerNegativeArithmetic;
            }
        }

        /// <summary>
        /// Enum class for FundamentalReactivePowerPositiveArithmeticEnum.
        /// </summary>
        private sealed class FundamentalReactivePowerPositiveArithmeticEnum : GeneralRecordXmlElementType
        {
            public FundamentalReactivePowerPositiveArithmeticEnum() : base(101, "QaFund")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalReactivePowerPositiveArithmetic;
            }
        }


        /// <summary>
        /// Enum class for FundamentalApparentPowerPositiveVectorEnum.
        /// </summary>
        private sealed class FundamentalApparentPowerPositiveVectorEnum : GeneralRecordXmlElementType
        {
            public FundamentalApparentPowerPositiveVectorEnum() : base(102, "SvFund")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalApparentPowerPositiveVector;
            }
        }

        /// <summary>
        /// Enum class for FundamentalApparentPowerNegativeVectorEnum.
        /// </summary>
        private sealed class FundamentalApparentPowerNegativeVectorEnum : GeneralRecordXmlElementType
        {
            public FundamentalApparentPowerNegativeVectorEnum() : base(103, "SvFund")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalApparentPowerNegativeVector;
            }
        }


        /// <summary>
        /// Enum class for FundamentalApparentPowerPositiveArithmetic.
        /// </summary>
        private sealed class FundamentalApparentPowerPositiveArithmeticEnum : GeneralRecordXmlElementType
        {
            public FundamentalApparentPowerPositiveArithmeticEnum() : base(104, "SaFund")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalApparentPowerPositiveArithmetic;
            }
        }

        /// <summary>
        /// Enum class for FundamentalPowerFactorInductivePositiveVectorEnum.
        /// </summary>
        private sealed class FundamentalPowerFactorInductivePositiveVectorEnum : GeneralRecordXmlElementType
        {
            public FundamentalPowerFactorInductivePositiveVectorEnum() : base(105, "PFip_vFund")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalPowerFactorInductivePositiveVector;
            }
        }

        /// <summary>
        /// Enum class for FundamentalPowerFactorInductiveNegativeVectorEnum.
        /// </summary>
        private sealed class FundamentalPowerFactorInductiveNegativeVectorEnum : GeneralRecordXmlElementType
        {
            public FundamentalPowerFactorInductiveNegativeVectorEnum() : base(106, "PFim_vFund")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalPowerFactorInductiveNegativeVector;
            }
        }

        /// <summary>
        /// Enum class for FundamentalPowerFactorCapacitivePositiveVectorEnum.
        /// </summary>
        private sealed class FundamentalPowerFactorCapacitivePositiveVectorEnum : GeneralRecordXmlElementType
        {
            public FundamentalPowerFactorCapacitivePositiveVectorEnum() : base(107, "PFcp_vFund")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalPowerFactorCapacitivePositiveVector;
            }
        }

        /// <summary>
        /// Enum class for FundamentalPowerFactorCapacitiveNegativeVectorEnum.
        /// </summary>
        private sealed class FundamentalPowerFactorCapacitiveNegativeVectorEnum : GeneralRecordXmlElementType
        {
            public FundamentalPowerFactorCapacitiveNegativeVectorEnum() : base(108, "PFcm_vFund")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalPowerFactorCapacitiveNegativeVector;
            }
        }

        /// <summary>
        /// Enum class for FundamentalPowerFactorInductivePositiveArithmetic.
        /// </summary>
        private sealed class FundamentalPowerFactorInductivePositiveArithmeticEnum : GeneralRecordXmlElementType
        {
            public FundamentalPowerFactorInductivePositiveArithmeticEnum() : base(109, "PFip_aFund")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalPowerFactorInductivePositiveArithmetic;
            }
        }

        /// <summary>
        /// Enum class for FundamentalPowerFactorInductiveNegativeArithmetic.
        /// </summary>
        private sealed class FundamentalPowerFactorInductiveNegativeArithmeticEnum : GeneralRecordXmlElementType
        {
            public FundamentalPowerFactorInductiveNegativeArithmeticEnum() : base(110, "PFim_aFund")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalPowerFactorInductiveNegativeArithmetic;
            }
        }

        /// <summary>
        /// Enum class for FundamentalPowerFactorCapacitivePositiveArithmetic.
        /// </summary>
        private sealed class FundamentalPowerFactorCapacitivePositiveArithmeticEnum : GeneralRecordXmlElementType
        {
            public FundamentalPowerFactorCapacitivePositiveArithmeticEnum() : base(111, "PFcp_aFund")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalPowerFactorCapacitivePositiveArithmetic;
            }
        }

        /// <summary>
        /// Enum class for FundamentalPowerFactorCapacitiveNegativeArithmetic.
        /// </summary>
        private sealed class FundamentalPowerFactorCapacitiveNegativeArithmeticEnum : GeneralRecordXmlElementType
        {
            public FundamentalPowerFactorCapacitiveNegativeArithmeticEnum() : base(112, "PFcm_aFund")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalPowerFactorCapacitiveNegativeArithmetic;
            }
        }

        /// <summary>
        /// Enum class for FundamentalTangentInductivePositive.
        /// </summary>
        private sealed class FundamentalTangentInductivePositiveEnum : GeneralRecordXmlElementType
        {
            public FundamentalTangentInductivePositiveEnum() : base(113, "tgFip")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.TangensInductivePositive;
            }
        }

        /// <summary>
        /// Enum class for FundamentalTangentInductiveNegative.
        /// </summary>
        private sealed class FundamentalTangentInductiveNegativeEnum : GeneralRecordXmlElementType
        {
            public FundamentalTangentInductiveNegativeEnum() : base(114, "tgFim")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.TangensInductiveNegative;
            }
        }

        /// <summary>
        /// Enum class for FundamentalTangentCapacitivePositive.
        /// </summary>
        private sealed class FundamentalTangentCapacitivePositiveEnum : GeneralRecordXmlElementType
        {
            public FundamentalTangentCapacitivePositiveEnum() : base(115, "tgFcp")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.TangensCapacitivePositive;
            }
        }

        /// <summary>
        /// Enum class for FundamentalTangentCapacitiveNegative.
        /// </summary>
        private sealed class FundamentalTangentCapacitiveNegativeEnum : GeneralRecordXmlElementType
        {
            public FundamentalTangentCapacitiveNegativeEnum() : base(116, "tgFcm")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.TangensCapacitiveNegative;
            }
        }

        /// <summary>
        /// Enum class for ReactivePowerPositiveArithmeticEnum.
        /// </summary>
        private sealed class ReactivePowerPositiveArithmeticEnum : GeneralRecordXmlElementType
        {
            public ReactivePowerPositiveArithmeticEnum() : base(117, "Qa")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ReactivePowerPositiveArithmetic;
            }
        }

        /// <summary>
        /// Enum class for ApparentPowerPositiveArithmeticEnum.
        /// </summary>
        private sealed class ApparentPowerPositiveArithmeticEnum : GeneralRecordXmlElementType
        {
            public ApparentPowerPositiveArithmeticEnum() : base(118, "Sa")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.ApparentPowerPositiveArithmetic;
            }
        }


        /// <summary>
        /// Enum class for FundamentalApparentPowerNegativeArithmeticEnum.
        /// </summary>
        private sealed class FundamentalApparentPowerNegativeArithmeticEnum : GeneralRecordXmlElementType
        {
            public FundamentalApparentPowerNegativeArithmeticEnum() : base(119, "SaFund")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalApparentPowerNegativeArithmetic;
            }
        }

        /// <summary>
        /// Enum class for FundamentalLoadUnbalanceNegativeEnum.
        /// </summary>
        private sealed class FundamentalLoadUnbalanceNegativeEnum : GeneralRecordXmlElementType
        {
            public FundamentalLoadUnbalanceNegativeEnum() : base(120, "LU")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalTotalLoadUnbalanceNegative;
            }
        }

        /// <summary>
        /// Enum class for FundamentalLoadUnbalancePositiveEnum.
        /// </summary>
        private sealed class FundamentalLoadUnbalancePositiveEnum : GeneralRecordXmlElementType
        {
            public FundamentalLoadUnbalancePositiveEnum() : base(121, "LU")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.FundamentalTotalLoadUnbalancePositive;
            }
        }

        /// <summary>
        /// Enum class for HarmonicPollutionNegativeEnum.
        /// </summary>
        private sealed class HarmonicPollutionNegativeEnum : GeneralRecordXmlElementType
        {
            public HarmonicPollutionNegativeEnum() : base(122, "HP")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.HarmonicPollutionNegative;
            }
        }

        /// <summary>
        /// Enum class for HarmonicPollutionPositiveEnum.
        /// </summary>
        private sealed class HarmonicPollutionPositiveEnum : GeneralRecordXmlElementType
        {
            public HarmonicPollutionPositiveEnum() : base(123, "HP")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.HarmonicPollutionPositive;
            }
        }

        /// <summary>
        /// Enum class for BatteryTemperatureEnum.
        /// </summary>
        private sealed class BatteryTemperatureEnum : GeneralRecordXmlElementType
        {
            /// <summary>
            /// Battery temperature uses code 140, not the next free code after 124, which is used
            /// by battery voltage.
            /// </summary>
            public BatteryTemperatureEnum() : base(140, "tempBattery")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.BatteryTemperature;
            }
        }

        /// <summary>
        /// Enum class for BatteryVoltageEnum.
        /// </summary>
        private sealed class BatteryVoltageEnum : GeneralRecordXmlElementType
        {
            public BatteryVoltageEnum() : base(124, "voltBattery")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                // Battery voltage maps to the general Voltage quantity, not to VoltageScalar as
                // phase voltages do.
                return QuantityType.Voltage;
            }
        }

        /// <summary>
        /// Power harmonics fed in the positive direction, code 125.
        /// </summary>
        private sealed class PowerHarmonicsPositiveEnum : GeneralRecordXmlElementType
        {
            public PowerHarmonicsPositiveEnum() : base(125, "POWER_HARMONICS_P")
            {
            }

            /// <summary>
            /// Maps to the positive power harmonic quantity.
            /// </summary>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.PowerHarmonicPositive;
            }
        }

        /// <summary>
        /// Power harmonics in the negative direction, code 126.
        /// </summary>
        private sealed class PowerHarmonicsNegativeEnum : GeneralRecordXmlElementType
        {
            public PowerHarmonicsNegativeEnum() : base(126, "POWER_HARMONICS_M")
            {
            }

            /// <summary>
            /// Maps to the negative power harmonic quantity.
            /// </summary>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.PowerHarmonicNegative;
            }
        }

        /// <summary>
        /// Enum class for InverterVoltageRmsEnum.
        /// </summary>
        private sealed class InverterVoltageRmsEnum : GeneralRecordXmlElementType
        {
            public InverterVoltageRmsEnum() : base(127, "Urms")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.InverterVoltageRms;
            }
        }

        /// <summary>
        /// Enum class for InverterVoltageDcEnum.
        /// </summary>
        private sealed class InverterVoltageDcEnum : GeneralRecordXmlElementType
        {
            public InverterVoltageDcEnum() : base(128, "Udc")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.InverterVoltageDc;
            }
        }

        /// <summary>
        /// Enum class for InverterVoltageAcEnum.
        /// </summary>
        private sealed class InverterVoltageAcEnum : GeneralRecordXmlElementType
        {
            public InverterVoltageAcEnum() : base(129, "Uac")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.InverterVoltageAc;
            }
        }

        /// <summary>
        /// Enum class for InverterCurrentRmsEnum.
        /// </summary>
        private sealed class InverterCurrentRmsEnum : GeneralRecordXmlElementType
        {
            public InverterCurrentRmsEnum() : base(130, "Irms")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.InverterCurrentRms;
            }
        }

        /// <summary>
        /// Enum class for InverterCurrentDcEnum.
        /// </summary>
        private sealed class InverterCurrentDcEnum : GeneralRecordXmlElementType
        {
            public InverterCurrentDcEnum() : base(131, "Idc")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.InverterCurrentDc;
            }
        }

        /// <summary>
        /// Enum class for InverterCurrentAcEnum.
        /// </summary>
        private sealed class InverterCurrentAcEnum : GeneralRecordXmlElementType
        {
            public InverterCurrentAcEnum() : base(132, "Iac")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.InverterCurrentAc;
            }
        }

        /// <summary>
        /// Enum class for InverterActivePowerPositiveEnum.
        /// </summary>
        private sealed class InverterActivePowerPositiveEnum : GeneralRecordXmlElementType
        {
            public InverterActivePowerPositiveEnum() : base(133, "Pp")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.InverterActivePowerPositive;
            }
        }

        /// <summary>
        /// Enum class for InverterActivePowerNegativeEnum.
        /// </summary>
        private sealed class InverterActivePowerNegativeEnum : GeneralRecordXmlElementType
        {
            /// <summary>
            /// Code 144 is used here, while the positive counterpart is code 133.
            /// </summary>
            public InverterActivePowerNegativeEnum() : base(144, "Pm")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.InverterActivePowerNegative;
            }
        }


        /// <summary>
        /// Enum class for InverterActivePowerDcPositiveEnum.
        /// </summary>
        private sealed class InverterActivePowerDcPositiveEnum : GeneralRecordXmlElementType
        {
            public InverterActivePowerDcPositiveEnum() : base(142, "Pdcp")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.InverterActivePowerDcPositive;
            }
        }

        /// <summary>
        /// Enum class for InverterActivePowerDcNegativeEnum.
        /// </summary>
        private sealed class InverterActivePowerDcNegativeEnum : GeneralRecordXmlElementType
        {
            public InverterActivePowerDcNegativeEnum() : base(143, "Pdcm")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.InverterActivePowerDcNegative;
            }
        }

        /// <summary>
        /// Enum class for InverterApparentPowerAcPositiveEnum.
        /// </summary>
        private sealed class InverterApparentPowerAcPositiveEnum : GeneralRecordXmlElementType
        {
            public InverterApparentPowerAcPositiveEnum() : base(134, "Sacp")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.InverterApparentPowerAcPositive;
            }
        }

        /// <summary>
        /// Enum class for InverterApparentPowerAcNegativeEnum.
        /// </summary>
        private sealed class InverterApparentPowerAcNegativeEnum : GeneralRecordXmlElementType
        {
            public InverterApparentPowerAcNegativeEnum() : base(135, "Sacm")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.InverterApparentPowerAcNegative;
            }
        }

        /// <summary>
        /// Enum class for InverterEfficiencyEnum.
        /// </summary>
        private sealed class InverterEfficiencyEnum : GeneralRecordXmlElementType
        {
            public InverterEfficiencyEnum() : base(136, "efficiency")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.InverterEfficiency;
            }
        }


        /// <summary>
        /// Enum class for InverterActiveEnergyDcPositiveEnum.
        /// </summary>
        private sealed class InverterActiveEnergyDcPositiveEnum : GeneralRecordXmlElementType
        {
            public InverterActiveEnergyDcPositiveEnum() : base(137, "EPp")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.InverterActiveEnergyDcPositive;
            }
        }

        /// <summary>
        /// Enum class for InverterActiveEnergyDcNegativeEnum.
        /// </summary>
        private sealed class InverterActiveEnergyDcNegativeEnum : GeneralRecordXmlElementType
        {
            public InverterActiveEnergyDcNegativeEnum() : base(138, "EPm")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.InverterActiveEnergyDcNegative;
            }
        }

        /// <summary>
        /// Enum class for InverterRippleFactorEnum.
        /// </summary>
        private sealed class InverterRippleFactorEnum : GeneralRecordXmlElementType
        {
            public InverterRippleFactorEnum() : base(145, "rf")
            {
            }

            /// <summary>
            /// Gets the type of the quantity.
            /// </summary>
            /// <returns>Quantity type.</returns>
            public override QuantityType GetQuantityType()
            {
                return QuantityType.InverterRippleFactor;
            }
        }


        #endregion
    }
}
