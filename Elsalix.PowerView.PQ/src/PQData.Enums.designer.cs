namespace Elsalix.PowerView.PQ {
    
    
    /// <summary>
    /// Represents the different values that can be assigned to unit values.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public enum Unit {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Seconds,
        
        /// <remarks/>
        Cycles,
        
        /// <remarks/>
        UTCDateTime,
        
        /// <remarks/>
        Volts,
        
        /// <remarks/>
        Amps,
        
        /// <remarks/>
        AmpsPerVolt,
        
        /// <remarks/>
        Watts,
        
        /// <remarks/>
        VoltAmps,
        
        /// <remarks/>
        VoltAmpsReactive,
        
        /// <remarks/>
        Ohms,
        
        /// <remarks/>
        Siemens,
        
        /// <remarks/>
        Joules,
        
        /// <remarks/>
        Hertz,
        
        /// <remarks/>
        VoltsPerAmp,
        
        /// <remarks/>
        Celsius,
        
        /// <remarks/>
        Decibels,
        
        /// <remarks/>
        Percent,
        
        /// <remarks/>
        WattHours,
        
        /// <remarks/>
        VAHours,
        
        /// <remarks/>
        VArHours,
        
        /// <remarks/>
        Bytes,
        
        /// <remarks/>
        Degrees,
        
        /// <remarks/>
        Farad,
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        Minutes,
        
        /// <remarks/>
        Hours,
        
        /// <remarks/>
        Days,
        
        /// <remarks/>
        Base,
        
        /// <remarks/>
        Fahrenheit,
        
        /// <remarks/>
        Impulse,
        
        /// <remarks/>
        AmpHour,

        /// <remarks/>
        PERMILLE,
        /// <remarks/>
        PerU,
        /// <remarks/>
        TimeString,
        /// <remarks/>
        Pieces,
    }
    
    /// <summary>
    ///Identifies the different wiring configurations.
    ///Only ThreeWire or FourWire is needed.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public enum WiringConfiguration {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        ThreeWire,
        
        /// <remarks/>
        FourWire,

        /// <remarks/>
        AUTO,
        /// <remarks/>
        Dephase,
        /// <remarks/>
        Medium,
        /// <remarks/>
        OneWire,
        /// <remarks/>
        Phase1Wire,
        /// <remarks/>
        Phase2Wire,
        /// <remarks/>
        Phase3wire,
        /// <remarks/>
        SinglePhaseTwoWire,
        /// <remarks/>
        SplitPhaseThreeWire,
        /// <remarks/>
        Star3N,
        /// <remarks/>
        ThreePhaseThreeWireType1,
        /// <remarks/>
        Voltage3N,
        /// <remarks/>
        Wye,
    }
    
    /// <summary>
    ///Represents the bitflags of the edges that are set in Trigger settings.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    [global::System.FlagsAttribute()]
    public enum TriggerDirection {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Rise,
        
        /// <remarks/>
        Fall,
        
        /// <remarks/>
        Both,
    }
    
    /// <summary>
    ///Represents the different Quantity Types currently defined. This should be the data definition
    ///of a MEASURE tag in the .PQ file.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public enum QuantityType {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Frequency,
        
        /// <remarks/>
        Frequency10s,
        
        /// <remarks/>
        Frequency10sDetailed,
        
        /// <remarks/>
        FrequencyDeviationPositive,
        
        /// <remarks/>
        FrequencyDeviationNegative,
        
        /// <remarks/>
        ZeroCurrent,
        
        /// <remarks/>
        BatteryVoltage,
        
        /// <remarks/>
        VoltageHarmonic,
        
        /// <remarks/>
        CurrentHarmonic,
        
        /// <remarks/>
        VoltageInterHarmonic,
        
        /// <remarks/>
        CurrentInterHarmonic,
        
        /// <remarks/>
        MultipleHarmonicsAnalysis,
        
        /// <remarks/>
        MultipleInterHarmonicsAnalysis,
        
        /// <remarks/>
        Voltage,
        
        /// <remarks/>
        Current,
        
        /// <remarks/>
        VoltageCrestFactor,
        
        /// <remarks/>
        CurrentCrestFactor,
        
        /// <remarks/>
        VoltageMaxPeak,
        
        /// <remarks/>
        CurrentMaxPeak,
        
        /// <remarks/>
        VoltageMinPeak,
        
        /// <remarks/>
        CurrentMinPeak,
        
        /// <remarks/>
        VoltageMaxPeakRmsSincePeakReset,
        
        /// <remarks/>
        CurrentMaxPeakRmsSincePeakReset,
        
        /// <remarks/>
        VoltageMaxRmsSincePeakReset,
        
        /// <remarks/>
        CurrentMaxRmsSincePeakReset,
        
        /// <remarks/>
        VoltageMinRmsSincePeakReset,
        
        /// <remarks/>
        CurrentMinRmsSincePeakReset,
        
        /// <remarks/>
        VoltageTHD,
        
        /// <remarks/>
        CurrentTHD,
        
        /// <remarks/>
        CurrentTDD,
        
        /// <remarks/>
        FlickerPST1min,
        
        /// <remarks/>
        FlickerPST,
        
        /// <remarks/>
        FlickerPLT,
        
        /// <remarks/>
        FlickerFlags,
        
        /// <remarks/>
        VoltageSymmetryPositive,
        
        /// <remarks/>
        VoltageSymmetryNegative,
        
        /// <remarks/>
        VoltageSymmetryZero,
        
        /// <remarks/>
        CurrentSymmetryPositive,
        
        /// <remarks/>
        CurrentSymmetryNegative,
        
        /// <remarks/>
        CurrentSymmetryZero,
        
        /// <remarks/>
        VoltageUnsymmetryNegative,
        
        /// <remarks/>
        VoltageUnsymmetryZero,
        
        /// <remarks/>
        CurrentUnsymmetryNegative,
        
        /// <remarks/>
        CurrentUnsymmetryZero,
        
        /// <remarks/>
        ApparentPowerPositive,
        
        /// <remarks/>
        ApparentPowerNegative,
        
        /// <remarks/>
        ActivePowerPositive,
        
        /// <remarks/>
        ActivePowerNegative,
        
        /// <remarks/>
        PowerFactorInductivePositive,
        
        /// <remarks/>
        PowerFactorCapacitivePositive,
        
        /// <remarks/>
        PowerFactorInductiveNegative,
        
        /// <remarks/>
        PowerFactorCapacitiveNegative,
        
        /// <remarks/>
        PowerFactorUniversalPositive,
        
        /// <remarks/>
        PowerFactorUniversalNegative,
        
        /// <remarks/>
        PowerFactorUniversal,
        
        /// <remarks/>
        ZeroCrossing,
        
        /// <remarks/>
        DisplacementFactor,
        
        /// <remarks/>
        DisplacementFactorInductive,
        
        /// <remarks/>
        DisplacementFactorInductivePositive,
        
        /// <remarks/>
        DisplacementFactorInductiveNegative,
        
        /// <remarks/>
        DisplacementFactorCapacitive,
        
        /// <remarks/>
        DisplacementFactorCapacitivePositive,
        
        /// <remarks/>
        DisplacementFactorCapacitiveNegative,
        
        /// <remarks/>
        DisplacementFactorUniversal,
        
        /// <remarks/>
        DisplacementFactorUniversalNegative,
        
        /// <remarks/>
        DisplacementFactorUniversalPositive,
        
        /// <remarks/>
        ActiveEnergyPositive,
        
        /// <remarks/>
        ActiveEnergyNegative,
        
        /// <remarks/>
        ReactiveEnergyInductivePositive,
        
        /// <remarks/>
        ReactiveEnergyInductiveNegative,
        
        /// <remarks/>
        ReactiveEnergyCapacitivePositive,
        
        /// <remarks/>
        ReactiveEnergyCapacitiveNegative,
        
        /// <remarks/>
        ApparentEnergyPositive,
        
        /// <remarks/>
        ApparentEnergyNegative,
        
        /// <remarks/>
        ApparentPower,
        
        /// <remarks/>
        ActivePower,
        
        /// <remarks/>
        ReactivePower,
        
        /// <remarks/>
        PowerFactorCapacitive,
        
        /// <remarks/>
        PowerFactorInductive,
        
        /// <remarks/>
        VectorPowerFactorCapacitive,
        
        /// <remarks/>
        VectorPowerFactorInductive,
        
        /// <remarks/>
        DateTime,
        
        /// <remarks/>
        VoltageUnsymmetry,
        
        /// <remarks/>
        CurrentUnsymmetry,
        
        /// <remarks/>
        VoltageSymmetry,
        
        /// <remarks/>
        CurrentSymmetry,
        
        /// <remarks/>
        ReactiveEnergy,
        
        /// <remarks/>
        ApparentEnergy,
        
        /// <remarks/>
        ActiveEnergy,
        
        /// <remarks/>
        PowerFactor,
        
        /// <remarks/>
        PowerFactorVector,
        
        /// <remarks/>
        VoltageRelatedCustomQuantity,
        
        /// <remarks/>
        CurrentRelatedCustomQuantity,
        
        /// <remarks/>
        Temperature,
        
        /// <remarks/>
        Events,
        
        /// <remarks/>
        SignallingEvents,
        
        /// <remarks/>
        Alarms,
        
        /// <remarks/>
        Signaling,
        
        /// <remarks/>
        Signaling3sOverLimitCounter,
        
        /// <remarks/>
        VoltageUnsymmetryPositive,
        
        /// <remarks/>
        CurrentUnsymmetryPositive,
        
        /// <remarks/>
        IpFlags,
        
        /// <remarks/>
        Capacitance,
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        FundamentalReactiveEnergy,
        
        /// <remarks/>
        FundamentalReactiveEnergyPositive,
        
        /// <remarks/>
        FundamentalReactiveEnergyNegative,
        
        /// <remarks/>
        FundamentalReactiveEnergyCapacitivePositive,
        
        /// <remarks/>
        FundamentalReactiveEnergyCapacitiveNegative,
        
        /// <remarks/>
        FundamentalReactiveEnergyInductivePositive,
        
        /// <remarks/>
        FundamentalReactiveEnergyInductiveNegative,
        
        /// <remarks/>
        HarmonicPollution,
        
        /// <remarks/>
        CurrentDistortionReactivePower,
        
        /// <remarks/>
        CurrentDistortionReactivePowerPositive,
        
        /// <remarks/>
        CurrentDistortionReactivePowerNegative,
        
        /// <remarks/>
        VoltageDistortionReactivePower,
        
        /// <remarks/>
        VoltageDistortionReactivePowerPositive,
        
        /// <remarks/>
        VoltageDistortionReactivePowerNegative,
        
        /// <remarks/>
        HarmonicDistortionReactivePower,
        
        /// <remarks/>
        HarmonicDistortionReactivePowerPositive,
        
        /// <remarks/>
        HarmonicDistortionReactivePowerNegative,
        
        /// <remarks/>
        LoadUnbalance,
        
        /// <remarks/>
        ApparentPowerEffective,
        
        /// <remarks/>
        ApparentPowerEffectivePositive,
        
        /// <remarks/>
        ApparentPowerEffectiveNegative,
        
        /// <remarks/>
        PowerFactorEffective,
        
        /// <remarks/>
        DisplacementFactorEffective,
        
        /// <remarks/>
        NegativeSequenceVoltageRatio,
        
        /// <remarks/>
        ZeroSequenceVoltageRatio,
        
        /// <remarks/>
        NegativeSequenceCurrentRatio,
        
        /// <remarks/>
        ZeroSequenceCurrentRatio,
        
        /// <remarks/>
        NegativeSequenceVoltage,
        
        /// <remarks/>
        NegativeSequenceCurrent,
        
        /// <remarks/>
        ZeroSequenceVoltage,
        
        /// <remarks/>
        ZeroSequenceCurrent,
        
        /// <remarks/>
        PositiveSequenceVoltage,
        
        /// <remarks/>
        PositiveSequenceCurrent,
        
        /// <remarks/>
        FundamentalActivePower,
        
        /// <remarks/>
        FundamentalActivePowerPositive,
        
        /// <remarks/>
        FundamentalActivePowerNegative,
        
        /// <remarks/>
        FundamentalApparentPower,
        
        /// <remarks/>
        FundamentalApparentPowerPositive,
        
        /// <remarks/>
        FundamentalApparentPowerNegative,
        
        /// <remarks/>
        FundamentalApparentPowerEffective,
        
        /// <remarks/>
        FundamentalApparentPowerEffectivePositive,
        
        /// <remarks/>
        FundamentalApparentPowerEffectiveNegative,
        
        /// <remarks/>
        UnbalancedFundamentalApparentPower,
        
        /// <remarks/>
        UnbalancedFundamentalApparentPowerPositive,
        
        /// <remarks/>
        UnbalancedFundamentalApparentPowerNegative,
        
        /// <remarks/>
        FundamentalReactivePower,
        
        /// <remarks/>
        FundamentalReactivePowerInductivePositive,
        
        /// <remarks/>
        FundamentalReactivePowerInductiveNegative,
        
        /// <remarks/>
        FundamentalReactivePowerCapacitivePositive,
        
        /// <remarks/>
        FundamentalReactivePowerCapacitiveNegative,
        
        /// <remarks/>
        HarmonicActivePower,
        
        /// <remarks/>
        HarmonicActivePowerPositive,
        
        /// <remarks/>
        HarmonicActivePowerNegative,
        
        /// <remarks/>
        ApparentHarmonicPower,
        
        /// <remarks/>
        ApparentHarmonicPowerPositive,
        
        /// <remarks/>
        ApparentHarmonicPowerNegative,
        
        /// <remarks/>
        ApparentReactivePower,
        
        /// <remarks/>
        ApparentReactivePowerPositive,
        
        /// <remarks/>
        ApparentReactivePowerNegative,
        
        /// <remarks/>
        ReactivePowerInductive,
        
        /// <remarks/>
        ReactivePowerInductivePositive,
        
        /// <remarks/>
        ReactivePowerInductiveNegative,
        
        /// <remarks/>
        ReactivePowerCapacitive,
        
        /// <remarks/>
        ReactivePowerCapacitiveNegative,
        
        /// <remarks/>
        ReactivePowerCapacitivePositive,
        
        /// <remarks/>
        VoltagePositiveDeviationPerc,
        
        /// <remarks/>
        VoltageNegativeDeviationPerc,
        
        /// <remarks/>
        VoltageDeviationPercMaxLimit,
        
        /// <remarks/>
        VoltageDeviationPercMinLimit,
        
        /// <remarks/>
        VoltageDeviationPerc,
        
        /// <remarks/>
        Frequency1MinOver10sDetailed,
        
        /// <remarks/>
        Frequency15MinOver10sDetailed,
        
        /// <remarks/>
        DeltaVoltage,
        
        /// <remarks/>
        Flag,
        
        /// <remarks/>
        Signalling3s,
        
        /// <remarks/>
        KFactor,
        
        /// <remarks/>
        VectorApparentPowerEffectivePositive,
        
        /// <remarks/>
        VectorApparentPowerEffectiveNegative,
        
        /// <remarks/>
        VectorPowerFactorUniversalPositive,
        
        /// <remarks/>
        VectorPowerFactorUniversalNegative,
        
        /// <remarks/>
        VectorPowerFactorUniversal,
        
        /// <remarks/>
        VectorPowerFactorInductivePositive,
        
        /// <remarks/>
        VectorPowerFactorCapacitivePositive,
        
        /// <remarks/>
        VectorPowerFactorInductiveNegative,
        
        /// <remarks/>
        VectorPowerFactorCapacitiveNegative,
        
        /// <remarks/>
        PowerFactorInductivePositiveArithmetic,
        
        /// <remarks/>
        PowerFactorInductiveNegativeArithmetic,
        
        /// <remarks/>
        PowerFactorUniversalNegativeArithmetic,
        
        /// <remarks/>
        PowerFactorCapacitivePositiveArithmetic,
        
        /// <remarks/>
        PowerFactorCapacitiveNegativeArithmetic,
        
        /// <remarks/>
        PowerFactorUniversalPositiveArithmetic,
        
        /// <remarks/>
        PowerFactorUniversalArithmetic,
        
        /// <remarks/>
        ReactivePowerInductivePositiveVector,
        
        /// <remarks/>
        ReactivePowerInductiveNegativeVector,
        
        /// <remarks/>
        ReactivePowerCapacitivePositiveVector,
        
        /// <remarks/>
        ReactivePowerCapacitiveNegativeVector,
        
        /// <remarks/>
        ReactiveEnergyInductivePositiveVector,
        
        /// <remarks/>
        ReactiveEnergyInductiveNegativeVector,
        
        /// <remarks/>
        ReactiveEnergyCapacitivePositiveVector,
        
        /// <remarks/>
        ReactiveEnergyCapacitiveNegativeVector,
        
        /// <remarks/>
        ReactiveEnergyVector,
        
        /// <remarks/>
        FundamentalPowerFactorInductivePositiveVector,
        
        /// <remarks/>
        FundamentalPowerFactorInductiveNegativeVector,
        
        /// <remarks/>
        FundamentalPowerFactorCapacitivePositiveVector,
        
        /// <remarks/>
        FundamentalPowerFactorCapacitiveNegativeVector,
        
        /// <remarks/>
        FundamentalPowerFactorInductivePositiveArithmetic,
        
        /// <remarks/>
        FundamentalPowerFactorInductiveNegativeArithmetic,
        
        /// <remarks/>
        FundamentalPowerFactorCapacitivePositiveArithmetic,
        
        /// <remarks/>
        FundamentalPowerFactorCapacitiveNegativeArithmetic,
        
        /// <remarks/>
        FundamentalPowerFactorUniversalVector,
        
        /// <remarks/>
        FundamentalPowerFactorUniversalNegativeVector,
        
        /// <remarks/>
        FundamentalPowerFactorUniversalPositiveVector,
        
        /// <remarks/>
        FundamentalPowerFactorUniversalArithmetic,
        
        /// <remarks/>
        FundamentalPowerFactorUniversalNegativeArithmetic,
        
        /// <remarks/>
        FundamentalPowerFactorUniversalPositiveArithmetic,
        
        /// <remarks/>
        TangensInductivePositive,
        
        /// <remarks/>
        TangensInductiveNegative,
        
        /// <remarks/>
        TangensCapacitivePositive,
        
        /// <remarks/>
        TangensCapacitiveNegative,
        
        /// <remarks/>
        FundamentalTotalActivePowerPositive,
        
        /// <remarks/>
        FundamentalTotalActivePowerNegative,
        
        /// <remarks/>
        Tangens,
        
        /// <remarks/>
        FundamentalReactivePowerNegativeArithmetic,
        
        /// <remarks/>
        FundamentalReactivePowerPositiveArithmetic,
        
        /// <remarks/>
        FundamentalApparentPowerPositiveVector,
        
        /// <remarks/>
        FundamentalApparentPowerNegativeVector,
        
        /// <remarks/>
        ReactivePowerPositiveArithmetic,
        
        /// <remarks/>
        ApparentPowerPositiveArithmetic,
        
        /// <remarks/>
        FundamentalApparentPowerNegativeArithmetic,
        
        /// <remarks/>
        FundamentalApparentPowerPositiveArithmetic,
        
        /// <remarks/>
        ReactivePowerNegativeArithmetic,
        
        /// <remarks/>
        ApparentPowerNegativeArithmetic,
        
        /// <remarks/>
        VectorApparentPowerEffective,
        
        /// <remarks/>
        FundamentalReactivePowerArithmetic,
        
        /// <remarks/>
        ApparentPowerArithmetic,
        
        /// <remarks/>
        ReactivePowerArithmetic,
        
        /// <remarks/>
        PowerFactorArithmetic,
        
        /// <remarks/>
        PowerFactorCapacitiveArithmetic,
        
        /// <remarks/>
        PowerFactorInductiveArithmetic,
        
        /// <remarks/>
        FundamentalTotalActivePower,
        
        /// <remarks/>
        ReactivePowerVector,
        
        /// <remarks/>
        FundamentalApparentPowerVector,
        
        /// <remarks/>
        FundamentalApparentPowerArithmetic,
        
        /// <remarks/>
        FundamentalPowerFactorVector,
        
        /// <remarks/>
        FundamentalPowerFactorArithmetic,
        
        /// <remarks/>
        FundamentalReactivePowerVector,
        
        /// <remarks/>
        VoltageUnbalancePositivePhase,
        
        /// <remarks/>
        VoltageUnbalanceNegativePhase,
        
        /// <remarks/>
        VoltageUnbalanceZeroPhase,
        
        /// <remarks/>
        CurrentUnbalancePositivePhase,
        
        /// <remarks/>
        CurrentUnbalanceNegativePhase,
        
        /// <remarks/>
        CurrentUnbalanceZeroPhase,
        
        /// <remarks/>
        VoltageUnbalancePositiveAmplitude,
        
        /// <remarks/>
        VoltageUnbalanceNegativeAmplitude,
        
        /// <remarks/>
        VoltageUnbalanceZeroAmplitude,
        
        /// <remarks/>
        CurrentUnbalancePositiveAmplitude,
        
        /// <remarks/>
        CurrentUnbalanceNegativeAmplitude,
        
        /// <remarks/>
        CurrentUnbalanceZeroAmplitude,
        
        /// <remarks/>
        FundamentalTotalLoadUnbalance,
        
        /// <remarks/>
        FundamentalTotalLoadUnbalanceNegative,
        
        /// <remarks/>
        FundamentalTotalLoadUnbalancePositive,
        
        /// <remarks/>
        HarmonicPollutionNegative,
        
        /// <remarks/>
        HarmonicPollutionPositive,
        
        /// <remarks/>
        BatteryTemperature,
        
        /// <remarks/>
        PowerHarmonicPositive,
        
        /// <remarks/>
        PowerHarmonicNegative,
        
        /// <remarks/>
        PowerHarmonic,
        
        /// <remarks/>
        InverterVoltage,
        
        /// <remarks/>
        InverterCurrent,
        
        /// <remarks/>
        InverterActivePower,
        
        /// <remarks/>
        InverterActivePowerDc,
        
        /// <remarks/>
        InverterApparentPowerAc,
        
        /// <remarks/>
        InverterVoltageRms,
        
        /// <remarks/>
        InverterVoltageDc,
        
        /// <remarks/>
        InverterVoltageAc,
        
        /// <remarks/>
        InverterCurrentRms,
        
        /// <remarks/>
        InverterCurrentDc,
        
        /// <remarks/>
        InverterCurrentAc,
        
        /// <remarks/>
        InverterActivePowerPositive,
        
        /// <remarks/>
        InverterActivePowerNegative,
        
        /// <remarks/>
        InverterActivePowerDcPositive,
        
        /// <remarks/>
        InverterActivePowerDcNegative,
        
        /// <remarks/>
        InverterApparentPowerAcPositive,
        
        /// <remarks/>
        InverterApparentPowerAcNegative,
        
        /// <remarks/>
        InverterEfficiency,
        
        /// <remarks/>
        InverterRippleFactor,
        
        /// <remarks/>
        FundamentalReactiveEnergyPositiveArithmetic,
        
        /// <remarks/>
        FundamentalReactiveEnergyNegativeArithmetic,
        
        /// <remarks/>
        FundamentalReactiveEnergyArithmetic,
        
        /// <remarks/>
        InverterActiveEnergyDcPositive,
        
        /// <remarks/>
        InverterActiveEnergyDcNegative,
        
        /// <remarks/>
        InverterActiveEnergyDc,
        
        /// <remarks/>
        Error,
        
        /// <remarks/>
        MeterEnergy,
        
        /// <remarks/>
        ApparentEnergyEffectivePositive,
        
        /// <remarks/>
        ApparentEnergyEffectiveNegative,
        
        /// <remarks/>
        TransformerDeratingFactor,
        
        /// <remarks/>
        PartialWeightedHarmonicDistortionVoltage,
        
        /// <remarks/>
        PartialWeightedHarmonicDistortionCurrent,
        
        /// <remarks/>
        ActivePowerSumNegative,
        
        /// <remarks/>
        ReactivePowerSumNegative,
        
        /// <remarks/>
        ActivePowerSumPositive,
        
        /// <remarks/>
        ReactivePowerSumPositive,
        
        /// <remarks/>
        ActivePowerSum,
        
        /// <remarks/>
        ReactivePowerSum,

        /// <remarks/>
        A,
        /// <remarks/>
        AC_Frequency,
        /// <remarks/>
        ActiveEnergyA,
        /// <remarks/>
        ActiveEnergyAll,
        /// <remarks/>
        ActiveEnergyB,
        /// <remarks/>
        ActiveEnergyC,
        /// <remarks/>
        ActiveEnergyExportTotalEnergyM1,
        /// <remarks/>
        ActiveEnergyExportTotalEnergyM2,
        /// <remarks/>
        ActiveEnergyImportTotalEnergyM1,
        /// <remarks/>
        ActiveEnergyImportTotalEnergyM2,
        /// <remarks/>
        ActivePowerA,
        /// <remarks/>
        ActivePowerAll,
        /// <remarks/>
        ActivePowerB,
        /// <remarks/>
        ActivePowerC,
        /// <remarks/>
        ActivePowerTotalM1,
        /// <remarks/>
        ActivePowerTotalM2,
        /// <remarks/>
        ApparentEnergyAll,
        /// <remarks/>
        ApparentPowerAll,
        /// <remarks/>
        ApparentPowerTotalM1,
        /// <remarks/>
        ApparentPowerTotalM2,
        /// <remarks/>
        CTIF,
        /// <remarks/>
        CURRENT_ANGLE_HARMONIC_LL,
        /// <remarks/>
        CurrentL1,
        /// <remarks/>
        CurrentRmsHalfCycle,
        /// <remarks/>
        DF,
        /// <remarks/>
        DefaultCurrent,
        /// <remarks/>
        DefaultIthd,
        /// <remarks/>
        DefaultThd,
        /// <remarks/>
        DefaultVoltage,
        /// <remarks/>
        Dphi,
        /// <remarks/>
        EnergyOscCurrentL1,
        /// <remarks/>
        EnergyOscCurrentUnsign,
        /// <remarks/>
        EnergyOscVoltage,
        /// <remarks/>
        EnergyOscVoltageUnsign,
        /// <remarks/>
        EnergyRawCurrent,
        /// <remarks/>
        EnergyRawVoltage,
        /// <remarks/>
        F10s,
        /// <remarks/>
        F10sEventFlags,
        /// <remarks/>
        Flags,
        /// <remarks/>
        FlickerPstAvg,
        /// <remarks/>
        FrequencyMax,
        /// <remarks/>
        FrequencyMin,
        /// <remarks/>
        Fundamental,
        /// <remarks/>
        HHF,
        /// <remarks/>
        H_Current,
        /// <remarks/>
        H_Voltage,
        /// <remarks/>
        Harm,
        /// <remarks/>
        Harmonics,
        /// <remarks/>
        I12Dev_PLAB,
        /// <remarks/>
        IFC,
        /// <remarks/>
        Iactive1,
        /// <remarks/>
        InstantaneousLineCurrent,
        /// <remarks/>
        InstantaneousLineCurrentPositivePeak,
        /// <remarks/>
        InstantaneousLineVoltage,
        /// <remarks/>
        InstantaneousLineVoltagePositivePeak,
        /// <remarks/>
        InterruptionAccDuration,
        /// <remarks/>
        IpFrequency,
        /// <remarks/>
        IpFrequencySlowM1,
        /// <remarks/>
        IpFrequencySlowM2,
        /// <remarks/>
        Irms1,
        /// <remarks/>
        Irms12,
        /// <remarks/>
        Ithd,
        /// <remarks/>
        LLurms,
        /// <remarks/>
        NTIF,
        /// <remarks/>
        OverVoltageAccDuration,
        /// <remarks/>
        PHVF,
        /// <remarks/>
        PIactive1,
        /// <remarks/>
        POWER_FREQUENCY,
        /// <remarks/>
        PRESENT_HUM_TEMP_TEMP,
        /// <remarks/>
        PSTSUB_PLAB,
        /// <remarks/>
        Pactive,
        /// <remarks/>
        Papparent,
        /// <remarks/>
        Passive1,
        /// <remarks/>
        Percentage,
        /// <remarks/>
        Pinst,
        /// <remarks/>
        PowerFactorTotalM1,
        /// <remarks/>
        PowerRatio,
        /// <remarks/>
        Preactive,
        /// <remarks/>
        Psh,
        /// <remarks/>
        QuantityAuxInputEnergy,
        /// <remarks/>
        QuantityAuxInputEnergyReactive,
        /// <remarks/>
        QuantityEnergyApparent,
        /// <remarks/>
        QuantityEnergyPositive,
        /// <remarks/>
        QuantityEnergyReactiveDistorted,
        /// <remarks/>
        QuantityEnergyReactiveFundamental,
        /// <remarks/>
        QuantityPhaseCurrentRms,
        /// <remarks/>
        QuantityPhaseVoltageRms,
        /// <remarks/>
        QuantityPower,
        /// <remarks/>
        QuantityPowerActive,
        /// <remarks/>
        QuantityPowerDistortion,
        /// <remarks/>
        QuantityPowerDistortionFictInterNeg,
        /// <remarks/>
        QuantityPowerDistortionFictInterPos,
        /// <remarks/>
        QuantityPowerFactorCalculatedCircle,
        /// <remarks/>
        QuantityPowerFactorCalculatedIEC,
        /// <remarks/>
        QuantityPowerFactorCalculatedIECNegative,
        /// <remarks/>
        QuantityPowerFactorCalculatedIECPositive,
        /// <remarks/>
        QuantityPowerNonFunFictInterNeg,
        /// <remarks/>
        QuantityPowerNonFunFictInterPos,
        /// <remarks/>
        QuantityPowerNonFundamental,
        /// <remarks/>
        QuantityPowerReactive,
        /// <remarks/>
        QuantityPowerRms,
        /// <remarks/>
        QuantityThdActivePower,
        /// <remarks/>
        QuantityThdReactivePower,
        /// <remarks/>
        ReactiveEnergyAll,
        /// <remarks/>
        ReactiveEnergyCAP,
        /// <remarks/>
        ReactiveEnergyCapacitiveTotalEnergyM1,
        /// <remarks/>
        ReactiveEnergyIND,
        /// <remarks/>
        ReactiveEnergyInductiveTotalEnergyM1,
        /// <remarks/>
        ReactiveEnergyInductiveTotalEnergyM2,
        /// <remarks/>
        ReactivePowerAll,
        /// <remarks/>
        ReactivePowerCAPTotal,
        /// <remarks/>
        ReactivePowerINDTotal,
        /// <remarks/>
        ReactivePowerTotalM1,
        /// <remarks/>
        ReactivePowerTotalM2,
        /// <remarks/>
        RsdIpE,
        /// <remarks/>
        SigFreqQty,
        /// <remarks/>
        SnVoltageHarmonics,
        /// <remarks/>
        THC,
        /// <remarks/>
        TIF,
        /// <remarks/>
        Tag,
        /// <remarks/>
        TenSecondLineCurrentMax,
        /// <remarks/>
        TenSecondLineCurrentMin,
        /// <remarks/>
        TenSecondLineVoltageMax,
        /// <remarks/>
        TenSecondLineVoltageMin,
        /// <remarks/>
        Thd,
        /// <remarks/>
        TransientSignalingLevel,
        /// <remarks/>
        TuP,
        /// <remarks/>
        U12,
        /// <remarks/>
        U12Dev,
        /// <remarks/>
        U12Dev_PLAB,
        /// <remarks/>
        U23,
        /// <remarks/>
        UDev_PLAB,
        /// <remarks/>
        UH,
        /// <remarks/>
        UIH,
        /// <remarks/>
        ULL12,
        /// <remarks/>
        UnbalanceCurrentNegative,
        /// <remarks/>
        UnbalanceCurrentNegativeToPositive,
        /// <remarks/>
        UnbalanceCurrentPositive,
        /// <remarks/>
        UnbalanceCurrentZero,
        /// <remarks/>
        UnbalanceCurrentZeroToPositive,
        /// <remarks/>
        UnbalancePower,
        /// <remarks/>
        UnbalancePowerM2,
        /// <remarks/>
        UnbalanceVoltageNegative,
        /// <remarks/>
        UnbalanceVoltageNegativeToPositive,
        /// <remarks/>
        UnbalanceVoltagePositive,
        /// <remarks/>
        UnbalanceVoltageZero,
        /// <remarks/>
        UnbalanceVoltageZeroToPositive,
        /// <remarks/>
        Urms1,
        /// <remarks/>
        Urms12,
        /// <remarks/>
        Urms3WAveMax,
        /// <remarks/>
        UrmsLn,
        /// <remarks/>
        UrmsMidPhase,
        /// <remarks/>
        V,
        /// <remarks/>
        VOLTAGE_ANGLE_HARMONIC_LL,
        /// <remarks/>
        VdipVswell,
        /// <remarks/>
        VoltageDeviationOver,
        /// <remarks/>
        VoltageDeviationUnder,
        /// <remarks/>
        VoltageDipAccDuration,
        /// <remarks/>
        VoltageL1,
        /// <remarks/>
        VoltageRmsHalfCycle,
        /// <remarks/>
        harmRealArms,
        /// <remarks/>
        harmRealVrms,
        
        /// <remarks/>
        CosPhi,
        
        /// <remarks/>
        Demodulated,
        
        /// <remarks/>
        Modulated,

        // Quantities of the presentation part (Presentation): PV power and energy kinds, their totals,
        // waveform and signalling values.
        ActiveEnergyArithmetical,
        ActiveEnergyHarmonics,
        ActiveEnergyInverter,
        ActiveEnergyMinusAll,
        ActivePowerHarmonicFundamental,
        ActivePowerHarmonics,
        ActivePowerHarmonicsFundamental,
        ApparentEnergyVectorial,
        ApparentOfLoad,
        ApparentPowerArithmetical,
        ApparentPowerHarmonicFundamental,
        ApparentPowerHarmonicScalar,
        ApparentPowerVectorial,
        ApparentPowerVectorialHarmonics,
        AverageCurrentHarmonicsPWHD,
        AverageCurrentInterHarmonicsPWHD,
        AverageTDF,
        AveragedFrequency,
        BatteryLevel,
        BurdenUnitTemperature,
        CurrentFundamental,
        EFactor,
        EFactorValue,
        Flicker,
        FrequencyCounter,
        FrequencyValue,
        GenericEnergy,
        Harmonic,
        InterHarmonic,
        I_InterHarm_Total,
        V_InterHarm_Total,
        InstantaneousPowerHarmonics,
        InstantaneousPowerHarmonicsFundamental,
        InterHarmonicsReactivePowerCapacit,
        InterHarmonicsReactivePowerInduct,
        InterHarmonicsReactivePowerScalar,
        MainsSignallingVoltageFrequency,
        NegativeSequenceUnsymmetryFactor,
        PositiveSequenceUnsymmetryFactor,
        PowerFactorInverter,
        RapidVoltageChange,
        ReactiveEnergyInverter,
        ReactivePowerHarmonics,
        ReactivePowerHarmonicsCapacitive,
        ReactivePowerHarmonicsInductive,
        ReactivePowerHarmonicsScalar,
        RmsCurrentH1,
        RmsVoltageH1,
        RvcPlt,
        SignallingLevel,
        SignallingLevelArithmetical,
        TotalInterharmonicsDistortion,
        TrueRmsVoltage,
        TrueRmsVoltageFundamental,
        TrueRmsVoltageHarmonic,
        UImb10s,
        UNominal,
        UThree,
        Unbalance,
        VoltageFundamental,
        VoltageInterruption,
        WaveformMarker,
        WaveformValueAc,
        WaveformValueDc,
        PT,
        PST,
        Phasor,
        SINAD,
        RapidVoltageChanges,
        TimeOverThresholdTHD,
        NrOfTimesOverThresholdTHD,
        VoltageLL,
        VoltageLN,
        VoltageSwell,
        VoltageDip,
        SignalingVoltage,
        VoltageTHDSumR50,
        VoltageHarmRms,
        IntraharmonicVoltages,
        VoltageIntWithAffectRms,
        MainsSignallingVoltageToCENELEC,
        MainsSignallingVoltageToEN50160,
        TDD_IT_PCT,
        THD_IT_PCT,
        I1_1P,
        BatteryCapacity,        Psa,
        Psax,
        Qa,
        Sa,
        Sax,
        Pa,
        Qi,
        SharmFlicker,
        UMaxRelRangeA,
        UMinRelRangeA,
        UMaxRelRangeB,
        UMinRelRangeB,
        UMaxRelRangeC,
        UMinRelRangeC,
        UMaxRelRange,
        UMinRelRange,
        u2Independent,
        u0Independent,
        AngleU1U2,
        AngleU23,
        AngleU31,
        AngleI1I2,
        AngleI23,
        AngleI31,
        SolidStateTransferSwitch1Voltage,
        SolidStateTransferSwitch2Voltage,
        SolidStateTransferSwitch1RefFrequency,
        SolidStateTransferSwitch2RefFrequency,
        SolidStateTransferSwitch1VoltagePhaseAngle,
        SolidStateTransferSwitch2VoltagePhaseAngle,
        Asy,
        Na,
        PhiU,
        AphiU,
        PhiI,
        AphiI,
        Us,
        Um,
        Un,
        Signalling_neutral,
        Flicker_tau50,
        Flicker_tau20,
        WaveShape_distortion_I,
        MarkCounters_ToNormal,
        MarkCounters_SwellRms,
        MarkCounters_DipRms,
        MarkCounters_DipDuration,
        MarkCounters_InterruptionRms,
        MarkCounters_InterruptionDuration,
        MarkCounters_RvcRms,
        MarkCounters_RvcMmr,
        MarkCounters_Transient,
        InrushArms,
        InrushAPeak,
        VMag,
        ITransient_Component,
        EventCounters_OtherEvents,
        MainSigInLevels,
        ThdR,
        SymetricalComponents,
        Angle,
        VoltCurrentAngle,
        AH,
        ACCurrent1s200MS,
        ACPhaseVoltage1s200MS,
        DPF200ms,
        DPF3s,
        PF200ms,
        PF3s,
        VA1s200ms,
        Watt1s200Ms,
        AmperHour,
        EnergyActive,
        EnergyApparent,
        EnergyNonActive,
        VoltageHarmonicImbalance,
        CurrentHarmonicImbalance,
        CurrentThdOfNeutral,
        VoltageHiThd,
        CurrentHiThd,
        VoltageHiHd,
        CurrentHiHd,
        VoltageIhd,
        CurrentIhd,
        CurrentTransient,
        CurrentInrush,
        PowerActiveFundamental,
        PowerApparentFundamental,
        FineVoltageRms,
        CurrentNeutralToEarth,
        VoltageVectorPlot,
        CurrentVectorPlot,
        ResidualCurrentVector,
        RdsOn,
        AmperHourInterruption,
        FrequencyF1,
        VoltageDeviationsAC,
        PowerInfluenceFactor,
        ResidualCurrentArithmetic,
        InvData1,
        InvData2,
        InvData3,
        InvData4,
        InvData5,
        InvData6,
        InvData7,
        InvData8,
        InvData9,
        InvPhaseDifference,
        InvPpPos,
        InvEnergyMpp,
        InvTimeMpp,
        RPDNEG,
        RPDPOS,
        RPDZERO,
        RUNBALANCE,
        XPDNEG,
        XPDPOS,
        XPDZERO,
        ZPDNEG,
        ZPDPOS,
        ZPDZERO,
        XUNBALANCE,
        ZUNBALANCE,
        U1U2Unbalance,
        U0U1Unbalance,
        I1I2Unbalance,
        I0I1Unbalance,
        FrequencyNeutral,
        DphiPtot,
        Inet,
        MarkedVoltages,
        VoltageMark,
        MovingITHD,
        INTHD,
        /// <summary>Line-to-line voltage vector (vector diagram).</summary>
        VoltageDouble,
        /// <summary>Current vector with its angle gamma.</summary>
        IAndGamma,
        /// <summary>Neutral current vector with its angle gamma.</summary>
        InAndGamma,
        /// <summary>Rapid voltage change vector.</summary>
        RVC,
        /// <summary>Time, the quantity of a time axis.</summary>
        Time,
        /// <summary>A sub-group of voltage harmonics (criteria).</summary>
        VoltageHarmonicSubGroup,
        /// <summary>Vectors of the fundamental voltages and currents (VFD diagram).</summary>
        VectorFundamentalValues,
        /// <summary>Frequency of 10 s intervals with their own time stamps.</summary>
        Frequency10sTimestamped,
        /// <summary>Delta/star state of the connection.</summary>
        DeltaStar,
        /// <summary>Synchronisation state.</summary>
        Synchronization,
        // Report quantities (Reporting: IEEE 519, GOST, LANRIMEX, RALRAREL, energy demand, Codigo de Red, Evmeno).
        Apparent_RMS_Energy_Bins,
        BasicFrequency,
        ConclusionPlt,
        ConclusionPst,
        ConclusionU1,
        ConclusionU2,
        Current1,
        Current2,
        CurrentDemandUnbalance,
        EvmenoFrecuenciaEnergia,
        FLICKER_A_P,
        FlickerValues_Plt,
        Frequency2,
        FrequencyDeviation,
        FundCurrent,
        FundVoltage,
        GOST_FlickerValues_Plt,
        GOST_NegativeVoltageDeviationExceedances,
        GOST_PositiveVoltageDeviationExceedances,
        GOST_ShortTermFlickerValues_Pst,
        H1Completo,
        H1Directo,
        HarmCurrRelative,
        HarmVoltRelative,
        Harm_ICHZ1,
        Harm_Power,
        Harm_VCHZ1,
        IHar,
        LineVoltageDistortion,
        NegativeU,
        PositiveU,
        PowerFactor2,
        QSum,
        ShortTermFlickerValues_Pst,
        ThdfThdR,
        ThdiThdC,
        TimeFrequencyDeviation,
        ToleranceOfFundamentalComponentGivenValues_U95,
        UFl,
        UIntHL,
        UUn10min,
        UUn3s,
        UUnbalP,
        Ud,
        UnscaledReactivePower,
        VoltageAverageValues_Uav_Udc,
        VoltageHarmonicValues_Uh,
        VoltageNegMinT1,
        VoltagePosMaxT1,
        VoltageSwells,
        VoltageUV_p_f_Values_Dupdown,
        VoltageUnbalance_UnbalValues_ku,
        // Quantities Analyzer's views name (PV power/IEEE tables, leakage, GOST diagrams, inrush maxima, harmonic angles).
        ActiveCombined,
        ActiveCombinedEnergy,
        ActiveEnergyConsumed,
        ActiveEnergyDefault,
        ActiveEnergyFunDefault,
        ActiveEnergyFundamental,
        ActiveIeee,
        ActiveNonFund,
        ActivePowerTotal,
        ApparentCombined,
        ApparentCombinedEnergy,
        ApparentIeee,
        ApparentPowerFactorTotal,
        ApparentPowerTotal,
        CellStatus,
        CosPhiCombined,
        CosPhiFund,
        CosPhiIeee,
        CurrentIn,
        CurrentRange,
        Current_Harmonics_TDD,
        DTotalHarmonicAngles,
        DistortionPowerNonFund,
        ElsalixMeterEnergyError,
        ElsalixMeterReactiveEnergyConsumedL1,
        EnergyBalance,
        EnergyBalanceP,
        FpAverageDef,
        FpMinMax,
        FreqIeee,
        FreqIeee2,
        FundComponentFreq,
        GOST_VOLTAGE_DEVIATION_DIAGRAM,
        GOST_VOLTAGE_DEVIATION_DIAGRAM_LIMITS_NEG,
        GOST_VOLTAGE_DEVIATION_DIAGRAM_LIMITS_POS,
        HarmPhase,
        I1ArithmeticValue,
        I1Harmonics,
        I1_HarmonicAngles,
        IInrushMax,
        INV,
        IeeeReactiveCmbPowerPos,
        IeeeReactiveCmbPowerPref1,
        LeakageIFund,
        LeakageIRes,
        LeakageIZf,
        LeakageIlp,
        LeakageP,
        LeakagePRes,
        LeakageQ,
        LeakageQz,
        LeakageS,
        LeakageSRes,
        LongWaveformL,
        LongWaveformN,
        NegativeEnergy,
        NegativePhaseEnergy,
        P1ArithmeticValue,
        P1_HarmonicAngles,
        PST_10s,
        PST_1m,
        PST_8s,
        PkPkIeee,
        PkPkIeee2,
        PkPkIeeeFun,
        PositiveEnergy,
        PositivePhaseEnergy,
        PowerFactorFund,
        PowerFactorTotal,
        Powerq,
        REVRMS,
        RactiveFundFLybl,
        RactiveFundSqrDiff,
        ReactiveCombined,
        ReactiveCombinedEnergy,
        ReactiveEnergyConsumedL1,
        ReactiveNonFund,
        ResistiveActiveEnergy,
        ResistiveReactiveEnergy,
        ThdAInrushMax,
        ThdVInrushMax,
        TotalHarmonicAngles,
        U1Harmonics,
        U1_HarmonicAngles,
        UIHarmSubg,
        UnbalanceIModify,
        UnbalanceVVSymm,
        UnknownEnergy,
        V1ArithmeticValue,
        VOLTAGE_DEVIATION_DIAGRAM_LIMITS,
        VOLTAGE_DEVIATION_DIAGRAM_LIMITS_NEG,
        VoltFlicker,
        Voltage10ss,
        VoltageUn,
        Voltage_Over_Time_Series,
        INRUSH,
        // Quantities of the export presets and of the export list (Presentation Export/).
        ADC_Urms12_AU,
        ADC_Urms43_AU,
        AddBinsLocation,
        AlarmLevel,
        ChannelBusySpectrum,
        CommunicationError,
        ConductedCaptureMeasurement,
        ConductedCaptureSetup,
        ConductedCaptureUser,
        ConductedInterferenceDeviceSetup,
        ConnectionType,
        CounterInterharmonics,
        CrestFactorTotal,
        CurrentDemandThd,
        DetectionInterharmonics,
        DeviceError,
        EventType,
        FadLoss,
        FaultLocation,
        FlagCode,
        FlickerIndication,
        FlickerLIWL,
        FlickerPltMax,
        FlickerPltTotal,
        FlickerPstMax,
        FlickerPstTotal,
        FlickerVAS,
        FreqDev,
        FrequencyRange,
        HarmonicCurrentTdh,
        HarmonicCurrentTdhEven,
        HarmonicCurrentTdhOdd,
        HarmonicCurrentTdhOver25,
        HarmonicVoltageThd,
        HarmonicVoltageThdh,
        HighestMinuteValue,
        I2Harmonic,
        I3Harmonic,
        IHarm2_25,
        II,
        IntegrationTime,
        KFactorTotal,
        MainsSignallingAggregationInterval,
        MainsSignallingAggregationMode,
        MainsSignallingDetectionMethod,
        MainsSignallingFrequencyCount,
        MainsSignallingFrequencyRange,
        MainsSignallingHighFrequency,
        MainsSignallingHighFrequencyCenterOffset,
        MainsSignallingMaxDetectionMethod,
        MainsSignallingMaxFilterMethod,
        MainsSignallingMeasurementMode,
        MarkedSignalsVoltage,
        Markers,
        MeasurementMode,
        MeasuringType,
        NegativeActivePowerLimiter,
        NegativeActivePowerLimiterChanged,
        NeutralCurrent,
        NeutralCurrentI2h,
        NeutralCurrentI3h,
        NeutralCurrentPeak,
        NoiseCategory,
        ObservationPeriod,
        OtherTHD,
        OverVoltage,
        P_Fund,
        P_Harms,
        PhotoFlicker,
        PositiveActivePowerLimiter,
        PositiveActivePowerLimiterChanged,
        PrimarySlaveIndication,
        PushValue,
        RefVoltageLLch,
        RelativeFluctuationSeverityDexVAS,
        RelativeFluctuationSeveritygrightLIWL,
        RemovalThreshold,
        Ripples,
        RotLoss,
        SessionRecord,
        SoagValue,
        SocketTest,
        SteadyStateIndication,
        SystemIndicationGTP,
        SystemSupplyRate,
        SystemType,
        TDDEven,
        TDDOdd,
        TDDOddHarmonics,
        THDFund,
        TensionUnbalance,
        TransientAlarm,
        TransientAlarmSM,
        U2Harmonic,
        U2Interharmonic,
        U3Harmonic,
        U3Interharmonic,
        UHarm2_25,
        VBiss,
        VPif,
        VPsf,
        VPst,
        VoltageDemandThd,
        VoltageOvershoot,
        VoltageUndershoot,
        VoltageVariationClass,
        Deltau,
        FrequencyTotal,
        Frequency_deviation,
        FundementalVoltageU1,
        PowerSupplyVoltageVariationVSF,
        VoltageDipThroughput,
    }
    
    /// <summary>
    /// Identifies the representation reference of the CLASS tag.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public enum Representation {
        
        /// <remarks/>
        Undefined,
        
        /// <remarks/>
        ActualValues,
        
        /// <remarks/>
        EquallySpacedArray,

        /// <remarks/>
        Absolute,
        /// <remarks/>
        Relative,
        /// <remarks/>
        Types,
    }
    
    /// <summary>
    /// Represents the different Record Types defined.
    /// This value should be dependent on the RECORDER tag ´s subtype.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public enum RecordMainType {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        IP,
        
        /// <remarks/>
        WaveformSnapshot,
        
        /// <remarks/>
        PowerQualityEN50160,
        
        /// <remarks/>
        PowerQualityGOST,
        
        /// <remarks/>
        IpVoltageEvents,
        
        /// <remarks/>
        VoltageEventTable,
        
        /// <remarks/>
        AlarmTable,
        
        /// <remarks/>
        Chinese,
        
        /// <remarks/>
        GeneralRecording,
        
        /// <remarks/>
        EVMENO,

        /// <remarks/>
        Emeter,

        /// <remarks/>
        AllQuantities,
        /// <remarks/>
        CUSTOM_LOGGING_SET,
        /// <remarks/>
        Energy,
        /// <remarks/>
        EnergyAndLog,
        /// <remarks/>
        Event,
        /// <remarks/>
        Events,
        /// <remarks/>
        IPEn50160Standard,
        /// <remarks/>
        IPStandardPLT,
        /// <remarks/>
        Inrush,
        /// <remarks/>
        Log,
        /// <remarks/>
        Logging,
        /// <remarks/>
        OUTPUT_MEASUREMENT,
        /// <remarks/>
        PowerAndAggregated,
        /// <remarks/>
        PowerQuality,
        /// <remarks/>
        Std,
        /// <remarks/>
        Transient,
        /// <remarks/>
        Trending,
        /// <remarks/>
        Voltage,
        /// <remarks/>
        VoltageAlarms,
        /// <remarks/>
        VoltageEvents,
        /// <remarks/>
        Waveform,
        AlarmsDataTable,
        EventsDataTable,
        Frequency,
        VoltageQuality,
        VoltageQualitySignaling,
        WaveformSnapshotSignaling,
        PowerMaster,
        PQDIF_STATUS,
        General,
        NA10MinCopy,
    }
    
    /// <summary>
    /// Represents the list of recorder sub types.
    /// Is used for the RecordingType bitFields in the management of Harmonics/Interharmonics.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    [global::System.FlagsAttribute()]
    public enum RecordSubType : long {
        
        /// <remarks/>
        None = 0,
        
        /// <remarks/>
        General = 1 << 0,
        
        /// <remarks/>
        UIF = 1 << 1,
        
        /// <remarks/>
        Power = 1 << 2,
        
        /// <remarks/>
        Harmonics = 1 << 3,
        
        /// <remarks/>
        IHarmonics = 1 << 4,
        
        /// <remarks/>
        Signaling = 1 << 5,
        
        /// <remarks/>
        EN50160 = 1 << 6,
        
        /// <remarks/>
        Inrush = 1 << 7,
        
        /// <remarks/>
        Vector = 1 << 8,
        
        /// <remarks/>
        Flicker = 1 << 9,
        
        /// <remarks/>
        Triggered = 1 << 10,
        
        /// <remarks/>
        Transient = 1 << 11,
        
        /// <remarks/>
        Symmetry = 1 << 12,
        
        /// <remarks/>
        Circular = 1 << 13,
        
        /// <remarks/>
        GOST = 1 << 14,
        
        /// <remarks/>
        InrushXt = 1 << 15,
        
        /// <remarks/>
        Unknown = 1 << 27,

        /// <remarks/>
        Emeter = 1 << 16,

        /// <remarks/>
        Captured = 1L << 17,
        /// <remarks/>
        Continuous = 1L << 18,
        /// <remarks/>
        DeltaU = 1L << 19,
        /// <remarks/>
        Events = 1L << 20,
        /// <remarks/>
        Ip = 1L << 21,
        /// <remarks/>
        POW = 1L << 22,
        /// <remarks/>
        RecEvFlicker = 1L << 23,
        /// <remarks/>
        RecordingLineToLineHarmonicChannels = 1L << 24,
        /// <remarks/>
        RecordingManual = 1L << 25,
        /// <remarks/>
        RecordingWaveform1024 = 1L << 26,
        /// <remarks/>
        RecordingWaveform512 = 1L << 28,
        /// <remarks/>
        Rms = 1L << 29,
        /// <remarks/>
        RmsCont = 1L << 30,
        /// <remarks/>
        RmsU = 1L << 31,
        /// <remarks/>
        TrendingPlt5sec = 1L << 32,
        /// <remarks/>
        Wf = 1L << 33,
        /// <remarks/>
        WfEvent = 1L << 34,
        /// <remarks/>
        LiveInrush = 1L << 35,
        /// <remarks/>
        EventsAndAlarms = 1L << 36,
        /// <remarks/>
        FastWaveform = 1L << 37,
        /// <remarks/>
        Timeplot = 1L << 38,
        
        /// <remarks/>
        Snapshot = 1L << 39,
        General_SubType_General = 1L << 40,
        Transient_SubType_ST = 1L << 41,
        Transient_SubType_ST10ms = 1L << 42,
        Transient_SubType_ST300MS = 1L << 43,
        InrushV2 = 1L << 44,
        Lanrimex = 1L << 45,
        
        /// <remarks/>
        AdvMedium = 1L << 46,
    }
    
    /// <summary>
    ///Flags different Sources of a trigger point.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    [global::System.FlagsAttribute()]
    public enum TriggerSource {
        
        /// <remarks/>
        None = 0,
        
        /// <remarks/>
        Manual = 1,
        
        /// <remarks/>
        Events = 2,
        
        /// <remarks/>
        Alarms = 4,
        
        /// <remarks/>
        DiffVoltage = 8,

        /// <remarks/>
        HALFCYCLE_RMS = 1 << 4,
        /// <remarks/>
        HALFCYCLE_RMS_FAST = 1 << 5,
        /// <remarks/>
        PQ_SIGNALING = 1 << 6,
        Spectrum = 1 << 7,
    }
    
    /// <summary>
    ///Determines the the exact time at which the recording should start.
    ///</summary>
    public enum RecordingStartTime {
        
        /// <remarks/>
        Rounded,
        
        /// <remarks/>
        Immediately,
    }

    /// <summary>
    ///Describes how Records' timestamps were synced with the start of recording
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public enum RecordSyncType {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        Unsynchronized,
        
        /// <remarks/>
        SyncWithRTCstart,

        /// <remarks/>
        Frequency,
        /// <remarks/>
        PLL,
    }
    
    /// <summary>
    ///Represents the cause that started the recording.
    ///</summary>
    public enum RecordStartCause {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        Pressed,
        
        /// <remarks/>
        Time,
        
        /// <remarks/>
        Auto,
    }
    
    /// <summary>
    /// Represents the bitflags of the Cause that triggered the end of the recording.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    [global::System.FlagsAttribute()]
    public enum RecordStopCause {
        /// <remarks/>
        Undefined = 0,
        /// <remarks/>
        ProgrammedStop = 1 << 0,
        /// <remarks/>
        ManualStop = 1 << 1,
        /// <remarks/>
        MemoryFull = 1 << 2,
        /// <remarks/>
        BatteryLow = 1 << 3,
        /// <remarks/>
        RecycleSuccess = 1 << 4,
        /// <remarks/>
        RecycleDataLost = 1 << 5,
        /// <remarks/>
        RecordEndTimeEstimated = 1 << 6,
        /// <remarks/>
        ScopeSavedWhileRecorderActive = 1 << 28,
        /// <remarks/>
        RecordingRecovered = 1 << 29,
        /// <remarks/>
        FinishedSuccessfully = 1 << 30,
        /// <remarks/>
        SDCardFull = 1 << 10,

        /// <remarks/>
        DataMemoryFull = 1 << 7,
        /// <remarks/>
        EventMemoryFull = 1 << 8,
        /// <remarks/>
        FaultGround = 1 << 9,
        /// <remarks/>
        FaultLeadCurrents = 1 << 11,
        /// <remarks/>
        FaultLeadVoltages = 1 << 12,
        /// <remarks/>
        Incomplete = 1 << 13,
        /// <remarks/>
        LowVoltage = 1 << 14,
        /// <remarks/>
        SchedulerAbort = 1 << 15,
        /// <remarks/>
        WasErased = 1 << 16,
        /// <summary>V3 instruments: transient record saved automatically.</summary>
        AutoSave = 1 << 17,
        /// <summary>V3 instruments: snapshot data available (a snapshot does not stop).</summary>
        DataAvailable = 1 << 18,
        /// <summary>V3 instruments: the recorder is not running.</summary>
        NotInProgress = 1 << 19,
        /// <summary>V3 instruments: recording stopped because the instrument was detached.</summary>
        InstDeattached = 1 << 20,
        /// <summary>V3 instruments: the record is listed while the instrument has not stopped it.</summary>
        RECORD_STOP_CAUSE_INSTR_NOT_STOPPED = 1 << 21,
        /// <summary>The record ended as planned: programmed stop, manual stop or finished successfully.</summary>
        Normal = ProgrammedStop | ManualStop | FinishedSuccessfully,
    }
    
    /// <summary>
    ///Represents the different prefixes associated with unit symbols.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public enum UnitPrefix {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Yocto,
        
        /// <remarks/>
        Zepto,
        
        /// <remarks/>
        Atto,
        
        /// <remarks/>
        Femto,
        
        /// <remarks/>
        Pico,
        
        /// <remarks/>
        Nano,
        
        /// <remarks/>
        Micro,
        
        /// <remarks/>
        Milli,
        
        /// <remarks/>
        Kilo,
        
        /// <remarks/>
        Mega,
        
        /// <remarks/>
        Giga,
        
        /// <remarks/>
        Tera,
        
        /// <remarks/>
        Peta,
        
        /// <remarks/>
        Exa,
        
        /// <remarks/>
        Zetta,
        
        /// <remarks/>
        Yotta,
        
        Centi,
        
        Deci,
    }
    
    /// <summary>
    ///Represents the different complexities associated with a recording.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public enum RecordComplexity {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        Simple,
        
        /// <remarks/>
        Standard,
        
        /// <remarks/>
        Extended,
        
        /// <remarks/>
        NotApplicable,

        /// <remarks/>
        AdvancedMode,
        /// <remarks/>
        Dummy,
        /// <remarks/>
        EnergyAndLog,
        /// <remarks/>
        MTR_VIOLATION,
        /// <remarks/>
        Normal,
        /// <remarks/>
        Quick,
        /// <remarks/>
        StreamingMode,
        /// <remarks/>
        VoltageSingle,
    }
    
    
    /// <summary>
    /// Created for 'backward' compatibility with older pqd files.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    [global::System.FlagsAttribute()]
    public enum SelectedQ {
        /// <remarks/>
        Undefined = -1,
        /// <remarks/>
        Q = 0,
        /// <remarks/>
        QPlus = 0x1,
    }
    
    /// <summary>
    ///Represents the bitflags of recording harmonics included in recordings. Add new items at the end.
    ///</summary>
    public enum RecHarmonicsIncluded {
        /// <remarks/>
        Unknown = -9999999,
        /// <remarks/>
        Limited = 0,
        /// <remarks/>
        HarmonicsAll = 1,
        /// <remarks/>
        HarmonicsInterharmonicsAll = 2,
    }
    
    /// <remarks/>
    public enum VSFrequency {
        /// <remarks/>
        Freq50 = 0,
        /// <remarks/>
        Freq60 = 1,
    }
    
    /// <remarks/>
    public enum VSMemory {
        /// <remarks/>
        Linear = 0,
        /// <remarks/>
        Circular = 1,
    }
    
    /// <remarks/>
    public enum VSMode {
        /// <remarks/>
        Events = 0,
        /// <remarks/>
        Periodics = 1,
    }
    
    /// <remarks/>
    public enum VSVoltage {
        /// <remarks/>
        Volt230 = 0,
        /// <remarks/>
        Volt120 = 1,
    }
}
