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
    }

    /// <summary>
    /// Interval kinds of a measurement. Each member is one bit, so IntervalTypeFilters can group
    /// them into masks.
    /// </summary>
    [Flags]
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public enum IntervalType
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

        /// <summary>
        /// Every interval kind; a filter with it lets any measurement through.
        /// </summary>
        All = (1 << 21) - 1,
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
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public enum EventType
    {
        Unknown,
        Dip,
        Swell,
        Interruption,
        ShortInterruption,
        LongInterruption,
        GlobalInterruption,
        EventGroup,
        SystemGroup,
        ReferenceValueChanged,
        DipLimitChanged,
        SwellLimitChanged,
        InterruptLimitChanged,
        FrequencyLow,
        FrequencyHigh,
        Transient,
        TransientPlus,
        TransientMinus,
        RapidVoltageChange,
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
    }

    public enum QuantitySign
    {
        Unknown,
        Positive,
        Negative,
    }

    public enum Qualifier
    {
        Unknown,
        Inductive,
        Capacitive,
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

    public enum GroupCriteria
    {
        None,
        Function,
        Phase,
        Quantity,
        QuantityType,
        QuantityTypeStrict,
        PhaseNoStrict,
        TopParentRecord,
        All,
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
    }
}
