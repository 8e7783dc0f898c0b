#pragma warning disable 1591

namespace Elsalix.PowerView.PQ {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public enum ClampType {
        Undefined = 0,
        Flex = 1,
        Custom = 2,
        A1033 = 3,
        A1069 = 4,
        A1122 = 5,
        A1037 = 6,
        A1120 = 7,
        A1099 = 8,
        A1179 = 9,
        A1257 = 10,
        A1287 = 11,
        P50 = 12,
        P20 = 13,
        Unknown = 14,
        ClampType_100A_AC_DC_X10,
        ClampType_100A_AC_DC_X100,
        ClampType_10A1083_81251_10_100_1000A_AC_DC,
        ClampType_10A_AC_DC,
        ClampType_10A_AC_DC_X1000,
        ClampType_1A_AC_DC,
        ClampType_20A1128_81252_20_200A_AC_DC_X100,
        ClampType_A1281_1_10_100_AC_DC_X1000,
        ClampType_IXF_3000A,
        ClampType_MN92_1000A_MA_N,
        ClampType_RK6_1000A,
        ClampType_S200,
        ClassicMiniSafetyClamp,
        ClassicSafetyClamp,
        MaxiFlexi,
        MidiFlexi,
        MiniClampF2,
        MiniFlexi,
        MiniSafetyClamp,
        Rogowski,
        SafetyClamp,
        StandardClamp,
        TRMS,
    }
    
    public enum ClampAutoRangeType {
        Off = 0,
        On = 1,
    }
    
    public enum ClampDirection {
        Default = 0,
        Inverted = 1,
        Undefined = 99,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Flags()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public enum AlarmType {
        
        Unknown = 0,

        UserDefined = 1,

        FreeEntry = 2,

        LastEntry = 4,
        
        AlarmsDisabled = 8,
        
        AlarmsEnabled = 16,
        
        ErrorFlag = 32,
        
        MissedEvents = 64,
        
        MemoryReset = 128,
        
        InstrumentTimeChanged = 256,
        
        InstrumentTurnedOn = 512,
        
        InstrumentTurnedOff = 1024,
        
        SystemAlarms = 65534,
        InternalA = 1 << 11,
        ManualStop = 1 << 12,
        MaxDuration = 1 << 13,
        NeutralDeviationEnd = 1 << 14,
        ShowNewStructure = 1 << 15,
        Silence = 1 << 16,
        TimeAdjustmentEx = 1 << 17,
        WfStop = 1 << 18,
        Normal = 1 << 19,
        /// <summary>Every kind (a filter that shows all alarms).</summary>
        All = (1 << 20) - 1,
    }
    
    [System.Flags()]
    public enum BasicIntervalType {
        
        None = 0,

        Min = 1,
        
        Max = 2,
        
        Avg = 4,
        
        AvgOn = 8,

        Agr = 16,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    [System.FlagsAttribute()]
    public enum EN50160EventOptions {
        None = 0,
        MultiphaseEvents = 1,
        SingleEvents = 2,
        VoltageDips = 4,
        VoltageSurges = 8,
        AllPhaseInterruptions = 16,
        Interruptions = 32,
        ResidualVoltage = 64,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public enum Compression {
        None = 0,
        Zip = 1,
        GZip = 2,
        BZip2 = 3,
        Tar = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Flags()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public enum EmeterMode {
        
        Undefined = -1,

        Active = 0,

        Reactive = 1,
    }
    
    public enum ConditionEnum {
        MoreThan = 0,
        LessThan = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public enum Encoding {
        
        Base64Binary = 0,

        HexBinary = 1,
    }
    
    public enum ConnectionCheckEnum {
        Voltage = 0,
        Current = 1,
        Frequency = 2,
        Phase = 3,
        VoltageSequence = 4,
        CurrentSequence = 5,
        CurrentColor = 6,
        Result = 7,
        Power = 8,
    }
    
    public enum Dealer {
        Unknown = 0,
        Eu = 1,
        Esp = 2,
        Lorlaza = 3,
        Aus = 4,
        Austria = 5,
        Switzerland = 6,
        Zendatra = 7,
        Rensaren = 8,
        PelsaRix = 9,
        Valvatec = 10,
        Korea = 11,
        Valvatec2 = 12,
        Valvatec3 = 13,
        Evmeno = 14,
        Korea2 = 15,
        Valrinix = 16,
        Evmeno2 = 17,
        Brisatec = 18,
        Quarovio = 19,
        BeneQ = 20,
        ZALVIRIO = 21,
        PQBoxGridClass = 22,
        JALLADEX = 23,
        SmartPowerAnalyzer = 24,
        SmartPowerAnalyzer3000 = 25,
        Aron = 26,
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public enum EnergyDirection {
        
        None = 0,

        Motor = 1,

        Generator = 2,
        Unknown = 3,
    }
}
