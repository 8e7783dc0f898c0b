namespace Elsalix.PowerView.PQ
{
    using System;
    using System.Xml.Serialization;

    // Enums of the PQData.xsd model that the first commit uses but does not hold. Written from
    // their callers; one spelling per member (see README).

    /// <summary>
    /// Phase category of a quantity; the phase itself is QuantityInfo.PhaseNumber.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public enum PhaseType
    {
        Undefined,
        Phase,
        Line,
        Neutral,
        Totals,
        A,
        Abc,
        BackBone,
        DC,
        L1,
        Metric,
        Phase1,
        Phase2,
        Phase21,
        Phase31,
        SingleSplit,
        ThreePhase,
        Unit,
        Angle,
        Magnitude,
        Avg,
        AvailableOnDGA,
        /// <summary>No phase of the network: a computed or axis quantity such as time.</summary>
        Virtual,
        Both,
        Category2,
        L13,
        PE,
        RMS,
        ThreePhase4W,
        Unbalance,
    }

    /// <summary>
    /// Interval kinds of a measurement. Each member is one bit, so IntervalTypeFilters can group
    /// them into masks.
    /// </summary>
    [Flags]
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public enum IntervalType : long
    {
        Undefined = 0,
        RmsMin = 1 << 0,
        RmsAvgOn = 1 << 1,
        RmsAvg = 1 << 2,
        RmsMax = 1 << 3,
        HarmAvgOn = 1 << 4,
        HarmAvg = 1 << 5,
        HarmMax = 1 << 6,
        HarmAvgPerc = 1 << 7,
        HarmMaxPerc = 1 << 8,
        HarmMaxTHDrms = 1 << 9,
        HarmPercMaxTHDrms = 1 << 10,
        THDabsAvg = 1 << 11,
        THDabsMax = 1 << 12,
        THDpercAvg = 1 << 13,
        THDpercMax = 1 << 14,
        THDabsV3Avg = 1 << 15,
        THDpercV3Avg = 1 << 16,
        HarmAvgPercPV = 1 << 17,
        Percent = 1 << 18,
        Delta = 1 << 19,
        RmsAvgAgg = 1 << 20,

        Avg10Cycle = 1L << 21,
        Avg150Cycle = 1L << 22,
        Avg16Cycle = 1L << 23,
        Avg200Ms = 1L << 24,
        Avg3s = 1L << 25,
        Avg50Cycle = 1L << 26,
        AvgAbs = 1L << 27,
        AvgP = 1L << 28,
        CountPerDur90ONE3S = 1L << 29,
        Cumulative = 1L << 30,
        CurrentInterval = 1L << 31,
        HarmPercentActive = 1L << 32,
        HarmPercentMin = 1L << 33,
        Interval = 1L << 34,
        /// <summary>10-second values (frequency, 10-s aggregations of Reporting's reports).</summary>
        Interval10Sec = 1L << 35,
        Max3sAvgAvg3s = 1L << 36,
        MaxMax500msAvg16Cycle = 1L << 37,
        Min3sAvgAvg3s = 1L << 38,
        MinMin500mAvgvg16Cycle = 1L << 39,
        Normal = 1L << 40,
        Nreg = 1L << 41,
        Pct95 = 1L << 42,
        Quater = 1L << 43,
        ReservedAvgOn = 1L << 44,
        ReservedAvgOnP = 1L << 45,
        SpecialTrendLog = 1L << 46,
        SpecialTrendLogP = 1L << 47,
        /// <summary>15-minute values (Reporting's Evmeno pages, Analyzer's 15-minute table).</summary>
        Interval15Min = 1L << 48,
        THREE_SECONDS = 1L << 49,
        Tariff = 1L << 50,
        TariffCounter = 1L << 51,
        /// <summary>Raw samples of a captured waveform (inrush, transient), not an aggregation.</summary>
        Snapshot = 1L << 52,
        /// <summary>Aggregations over 1 minute, 10 minutes, 2 hours and 10 hours (V3 records).</summary>
        Interval1Min = 1L << 53,
        Interval10Min = 1L << 54,
        Interval2Hours = 1L << 55,
        Interval10Hours = 1L << 56,
        Interval1Sec = 1L << 57,
        OneDayAggregate = 1L << 58,
        SignalLimitHalfAgg = 1L << 59,
        Interval30Min = 1L << 60,
        /// <summary>1.5 s averages of the 50 s current-direction measurement (Analyzer CurrentDirectionMenuItem).</summary>
        _50sAvgP1_5s = 1L << 61,
        /// <summary>Single-cycle values (Reporting's short-current settings fall back to them when there is no Avg150Cycle).</summary>
        Cycle1 = 1L << 62,

        /// <summary>
        /// Every interval kind; a filter with it lets any measurement through.
        /// </summary>
        All = long.MaxValue,
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public enum PhaseWiring
    {
        Unknown,
        OneWire,
        TwoWire,
        ThreeWire,
        FourWire,
        Aron,
        Inverter1W,
        Inverter3W,
        Delta,
        FOUR_WIRE_QUARTER,
        L_L_L,
        L_N,
        PhaseToNeutral,
        SinglePhase,
        SplitPhase,
        Wye,
        DC,
        P2_2w_DELTA_UL12,
        P3_4w_DELTA_IT_UL12_UL31,
        FourWireDelta,
        FourWireWyeWithDelta,
        IT,
        ThreePhase,
        ThreePhaseLime,
        ThreeWireDelta,
        Delta2El,
        ThreeWireAronCrest,
        ThreeWireOpenDelta,
        o1p,
        o2w,
        o3w,
        all,
    }

    /// <summary>
    /// Kinds of an event. A group of events carries the kinds of all its members, so each kind is
    /// one bit (Unknown is none).
    /// </summary>
    [Flags]
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public enum EventType : long
    {
        Unknown = 0,
        Dip = 1L << 0,
        Swell = 1L << 1,
        Interruption = 1L << 2,
        ShortInterruption = 1L << 3,
        LongInterruption = 1L << 4,
        GlobalInterruption = 1L << 5,
        EventGroup = 1L << 6,
        SystemGroup = 1L << 7,
        ReferenceValueChanged = 1L << 8,
        DipLimitChanged = 1L << 9,
        SwellLimitChanged = 1L << 10,
        InterruptLimitChanged = 1L << 11,
        FrequencyLow = 1L << 12,
        FrequencyHigh = 1L << 13,
        Transient = 1L << 14,
        TransientPlus = 1L << 15,
        TransientMinus = 1L << 16,
        RapidVoltageChange = 1L << 17,
        ActionEnd = 1L << 18,
        ActionStart = 1L << 19,
        DipEnd = 1L << 20,
        DipStart = 1L << 21,
        Flicker = 1L << 22,
        HarmonicCurrentNotShifted = 1L << 23,
        HarmonicCurrentRemains = 1L << 24,
        HarmonicCurrentShifted = 1L << 25,
        HarmonicVoltageNotShifted = 1L << 26,
        HarmonicVoltageRemains = 1L << 27,
        HarmonicVoltageShifted = 1L << 28,
        HigherTransMagnetizingCurrent = 1L << 29,
        InterruptionStart = 1L << 30,
        IntervalPlt = 1L << 31,
        IntervalVVar = 1L << 32,
        LowerTransMagnetizingCurrent = 1L << 33,
        Occurrence = 1L << 34,
        OverdeviationEnd = 1L << 35,
        OverdeviationStart = 1L << 36,
        SwellEnd = 1L << 37,
        SwellStart = 1L << 38,
        Tracking = 1L << 39,
        TransientStart = 1L << 40,
        UnderdeviationEnd = 1L << 41,
        UnderdeviationStart = 1L << 42,
        Alarm = 1L << 43,
        TransientLow = 1L << 44,
        /// <summary>The summary row of an event table (Analyzer's 15-minute custom table).</summary>
        Summary = 1L << 45,
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public enum PQStandard
    {
        None,
        EN50160,
        GOST_P_54149_2010,
        CHINESE,
        EVMENO,
        KOREAN,
        KOREAN_V2,
        CodigoDeRed,
        IEEE519,
        Custom,
        ENERGY,
        ENERGYDEMAND,
        LANRIMEX,
        RALRAREL,
        Standard519_1992,
        Standard519_2014,
        Standard519_1992_r_2019,
        StandardCdR2023,
        STANDARD_GB_T,
        STANDARD_GB_T_PQ,
        DIN_40110_3P4W,
        /// <summary>The criteria saved with the record's report.</summary>
        ReportSaved,
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public enum Family
    {
        Unknown,
        PowerPV,
        HandheldPV,
        PowerQ,
        PowerMaster,
        VoltageScanner,
        FieldBox,
        Fluke430Series2,
        FlukeConnect,
        Power,
        QualityBox,
        SECULLUM,
        Ares2300,
        E_8,
        Family435,
        HarmonicAnalysers9100,
        M2192,
        Power1,
        A3,
        E6000,
        Pv,
        MI2399,
        GOST,
        PowerQ4Plus,
        DL450,
        INST3,
        MI3155,
        MI___2883,
        MPI___3L,
        PowerQualityPlus,
        Telbetor_RMNPQ,
        Pql3,
        Pql4,
        A1282,
        CMIPLUS,
    }

    public enum PVInstrument
    {
        Unknown,
        PowerMaster,
        PowerMasterXt,
        EnergyMaster,
        EnergyMasterXa,
        MasterQ4,
        PowerSimulator,
        PowerSimulatorCalibrator,
        POWER_QUALITY_ANALYSER_EX,
        C_80_MINA,
        Console,
        Hand,
        Tablet,
        ManufacturingTest,
        ElectricalMeter,
        Transient,
        MI2291X24,
        MI2392X2,
        MI2392X4,
        MI3292X2,
        MI3292X4,
        E6000,
        SmartPowerAnalyzer,
        SmartPowerAnalyzer3000,
        G2,
        PowerQamp,
        PowerQualityAnalyzer,
        PowerQualityAnalyzerXT,
        IS3003,
        C10001,
        C10002,
        C10005,
        C10006,
        RPVCT,
        CorderCpa,
        Mavo500Lite,
        C,
        A,
        CMD,
        Master,
    }

    /// <summary>
    /// Type tag that ITypeInfo implementers report.
    /// </summary>
    public enum PQType
    {
        Undefined,
        PQData,
        PQDataSingleRecord,
        Record,
        Site,
        SubSite,
        Instrument,
        Channel,
        PQChannel,
        PQMeasurement,
        PQEvent,
        EventGroup,
        SignallingEventGroup,
        PQInrush,
        PQCriteria,
        PQChannelRatio,
        PQRecordNativeEventData,
        QuantityInfo,
        UnitInfo,
        QuantityUnitInfo,
        AdditionalQuantityInfo,
        ScalarValue,
        VectorValue,
        IntervalInfo,
        IntermediateData,
        FeatureValues,
        ConversionConstants,
        NativeClampConstants,
        NameDoublePair,
        ListCriteriaProvider,
        InrushXtSettings,
        TransientXtSettings,
        TdfCalculationSettings,
        ViewSnapshot,
        Trend,
        RecordProperties,
        RecordSetting,
        TimeAxis,
        DataProperties,
        Alarm,
        Rvc,
        Transient,
        SignallingEvent,
        VoltageQualityData,
        ClampData,
        Load,
        LogMgr,
    }

    /// <summary>
    /// Whether a record's inverter efficiency was calculated from the powers or read from a sensor.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public enum InverterEfficiencyType
    {
        Calculated,
        Sensor,
    }

    /// <summary>
    /// How the instrument computed the powers of a record.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public enum PowerMeasurementMethodEnum
    {
        ClassicVector,
        ClassicArithmetic,
        IEEE1459,
        ManufacturerSpecific,
        NoPhaseAngle,
        Method3LL,
        Method3LN,
        Method4LL,
    }

    public enum QuantityCategory
    {
        Unknown,
        Voltage,
        Current,
        Frequency,
        Harmonics,
        InterHarmonics,
        Flicker,
        Symmetry,
        Unsymmetry,
        Power,
        PowerFactor,
        Energy,
        Inverter,
        Signaling,
        SystemQuantity,
        HarmonicPercent,
        Inrush,
        Quantity_ContEnergy,
        SingleHarmonicPercentCurrent,
        Totals,
        User,
        PowerW,
        HarmonicSymmetricalComponents,
        WaveformAbs,
        WaveformRel,
    }

    public enum QuantitySign
    {
        Unknown,
        Positive,
        Negative,
        Count,
    }

    public enum Qualifier
    {
        Unknown,
        Inductive,
        Capacitive,
        Min,
        Max,
        Count,
    }

    /// <summary>
    /// How a range of harmonics is given: by harmonic number, by order, or starting at DC.
    /// </summary>
    public enum HarmonicRangeType
    {
        Number,
        Order,
        DC,
    }

    /// <summary>
    /// How a recorder fills its memory: it stops when the memory is full (Linear) or overwrites the
    /// oldest data (Circular).
    /// </summary>
    public enum MemoryStructure
    {
        Linear,
        Circular,
    }

    /// <summary>
    /// Whether a PowerMaster clamp measures through a current transformer.
    /// </summary>
    public enum PMTrafo
    {
        TrafoOff,
        TrafoOn,
    }

    /// <summary>
    /// Whether a PowerMaster clamp measures one feeder or several parallel feeders.
    /// </summary>
    public enum PMParallelFeeders
    {
        ParSingleFeed,
        ParMultipleFeed,
    }

    public enum FeatureType
    {
        Min,
        Max,
    }

    /// <summary>
    /// Interval flags of the instruments that mark events inside an interval.
    /// </summary>
    [Flags]
    public enum IpFlags
    {
        None = 0,
        DipStart = 64,
        SwellStart = 128,
        InterruptionStart = 256,
        DipEnd = 512,
        SwellEnd = 1024,
        InterruptionEnd = 2048,
        All = DipStart | SwellStart | InterruptionStart | DipEnd | SwellEnd | InterruptionEnd,
    }

    /// <summary>
    /// The data tree groups a record's quantities by Phase or by Quantity (the groups Presentation's
    /// NodeGroupManager builds); only these two are offered as a choice. The other members are
    /// the flags the tree's nodes match and support.
    /// </summary>
    [Flags]
    public enum GroupCriteria
    {
        [System.ComponentModel.Browsable(false)]
        None = 0,
        Phase = 2,
        Quantity = 4,
        [System.ComponentModel.Browsable(false)]
        QuantityTypeStrict = 16,
        [System.ComponentModel.Browsable(false)]
        PhaseNoStrict = 32,
        [System.ComponentModel.Browsable(false)]
        TopParentRecord = 64,
        [System.ComponentModel.Browsable(false)]
        All = Phase | Quantity | QuantityTypeStrict | PhaseNoStrict | TopParentRecord,
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public enum ProfileEnum
    {
        Standard,
        Power,
        Harmonics,
        TDDMonitorMode,
        RMSMonitorMode,
        Limited,
        Brisatec,
        Valvatec,
        Valvatec1Phase,
        Valvatec3Phase,
        Eco,
        Null,
        USA,
        PROFILE1,
        PROFILE2,
        PROFILE3,
        PROFILE4,
        PROFILE5,
        PROFILE6,
        Eco31Phase,
        Eco33Phase,
    }
}
