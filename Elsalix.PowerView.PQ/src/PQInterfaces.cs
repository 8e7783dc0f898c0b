namespace Elsalix.PowerView.PQ
{
    using System;
    using System.Collections.Generic;
    using Itenso.TimePeriod;

    // Interfaces of the PQ model that the first commit implements and calls but does not hold.
    // Each one holds the members its implementers share and its callers use.

    /// <summary>
    /// Copies an object with new IDs, and compares a copy with its original ignoring the IDs.
    /// </summary>
    public interface IUniqueDeepCopy
    {
        object GetUniqueDeepCopy();

        bool IsDeepCopyOf(object other);
    }

    public interface ITypeInfo
    {
        PQType PQType { get; }
    }

    public interface IPQSimpleProperties
    {
        string ID { get; set; }

        string Name { get; set; }
    }

    public interface ISupportQuantityInfo
    {
        QuantityInfo QuantityInfo { get; }
    }

    public interface ISupportQuantityUnit : ISupportQuantityInfo
    {
        UnitInfo UnitInfo { get; }
    }

    public interface ISupportQuantityUnitValue : ISupportQuantityUnit
    {
        double Value { get; set; }
    }

    /// <summary>
    /// A value in a unit whose prefix UnitPrefixCalculator may change; Rescale multiplies the
    /// values and ChangePrefix sets the new prefix.
    /// </summary>
    public interface ISupportUnitPrefixScaling : ISupportQuantityUnit
    {
        double MaxAbsoluteValue { get; }

        double AvgAbsoluteValue { get; }

        void Rescale(double scaleFactor);

        void ChangePrefix(UnitPrefix unitPrefix);
    }

    public interface IQuantityInfoSimple
    {
        QuantityType QuantityType { get; }

        PhaseType PhaseType { get; }

        int PhaseNumber { get; }
    }

    public interface IQuantityInfo : IQuantityInfoSimple
    {
        PhaseWiring PhaseWiring { get; }

        int HarmonicNumber { get; }

        bool IsHarmonicsListSnapshot { get; }

        IntervalType IntervalType { get; }

        AdditionalQuantityInfo AdditionalInfo { get; }
    }

    public interface IPQMeasurementInfo : ISupportQuantityUnit
    {
        IntervalType IntervalType { get; }
    }

    public interface IPQMeasurement : IPQMeasurementInfo
    {
        float[] AsArray { get; }

        DateTime[] Times { get; }

        int[] Flags { get; }
    }

    /// <summary>
    /// A measurement's values with their time stamps, as the intervals providers hand them on.
    /// </summary>
    public interface IMeasurementInfo : IPQMeasurementInfo
    {
        float[] Data { get; }

        DateTime[] Times { get; }
    }

    public interface IFlagArrayProvider
    {
        int[] GetFlags(QuantityInfo qInfo);
    }

    /// <summary>
    /// Supplies the intervals, events and flags of one record that a quality calculator checks.
    /// </summary>
    public interface IIntervalsProvider : IFlagArrayProvider
    {
        IPQCriteriaProvider CriteriaProvider { get; }

        IEnumerable<IMeasurementInfo> GetMeasurements();

        IEnumerable<PQEvent> GetEvents();

        IEnumerable<PQEvent> GetEventGroups();

        IList<DateTime> GetTimestamps();
    }

    public interface IPlottableIntervalsProvider
    {
        IEnumerable<IMeasurementInfo> GetPlottableMeasurements();

        IList<DateTime> GetTimestamps();
    }

    public interface IPQCriteriaProvider
    {
        IList<PQCriteria> List { get; }

        AnalysisSettings Settings { get; }

        PQStandard Standard { get; }

        IEnumerable<PQCriteria> GetCriteriaFor(IPQMeasurementInfo measurement);

        IEnumerable<PQCriteria> GetCriteriaFor(EventType eType);

        IEnumerable<IPQMeasurementInfo> GetMeasurementsForCriteria(PQCriteria criteria, IEnumerable<IPQMeasurementInfo> measurements);
    }

    /// <summary>
    /// Builds the default criteria of one standard for a record.
    /// </summary>
    public interface ICriteriaProvider
    {
        IPQCriteriaProvider GetDefault(AnalysisSettings settings, PQDataSingleRecord rec);
    }

    public interface IPQAnalysisResults
    {
        SmartQUList<PQCriteriaResult> Results { get; }

        bool Passed { get; }
    }

    public interface IQualityCalculator
    {
        IPQAnalysisResults CalculateResults();
    }

    public interface IIgnorableCriteria
    {
        bool IsCriteriaExcluded(PQCriteria criteria, double voltage);
    }

    public interface IIgnorableCriteriaProvider
    {
        IIgnorableCriteria GetCriteria(object criteria = null);
    }

    public interface IVoltageHarmonicCriteria
    {
        Dictionary<int, double> En50160HarmonicsRange { get; }
    }

    public interface IInstrumentBasedGostCriteria
    {
        IntervalType GetDefaultIntervalType(QuantityType quantity);

        void AddUnsymmetryCriteria(ICollection<PQCriteria> criteriaList);
    }

    public interface IInstrumentBasedGostCriteriaProvider
    {
        IInstrumentBasedGostCriteria Get(Family family);
    }

    /// <summary>
    /// The threshold of one kind of event on one quantity, as a view lists them.
    /// </summary>
    public interface IEventThreshold
    {
        string Description { get; }

        QuantityType QuantityType { get; }

        EventType EventType { get; }

        double Threshold { get; }
    }

    public interface ITargetPhaseType
    {
        IEnumerable<PhaseType> GetPhase(QuantityType qType);
    }

    public interface IPQFlag
    {
        bool CheckFlag(PQFlag.FlagCode partialFlag);
    }

    public interface IFlagIntervalChecker
    {
        bool IsIntervalFlagged(IPQFlag fullFlag);

        bool IsIntervalFlagged(IPQFlag fullFlag, TimeRange interval);

        bool IsAnyIntervalFlagged(params IPQFlag[] fullFlag);
    }

    public interface IApplicableFlagCodes
    {
        IEnumerable<PQFlag.FlagCode> GetApplicableCodes();
    }

    public interface IIntervalsCounter
    {
        int GetCount(IFlagIntervalChecker checker);
    }

    public interface IRecordMultiphaseEventProvider
    {
        IEnumerable<PQEvent> GetMultiphase();
    }

    public interface IEventConverter
    {
        PQEvent GetConvertedEvent(PQEvent evt);
    }

    public interface IPhaseLogic
    {
        PhaseType GetPhase(QuantityType qType);
    }

    public interface IVoltageCoupling
    {
        EN50160DefaultCriteriaProvider.VoltageType GetVoltageType(double value);
    }

    public interface ISignalRescalingCalculator
    {
        void Rescale(PQMeasurement measurement, float ratio);
    }

    public interface IUnitScaler
    {
        void InitPrefixFromValue(ScalarValue scalar);

        void ChangePrefix(ScalarValue scalarValue, UnitPrefix toPrefix);

        float ChangePrefix(UnitPrefix currentPrefix, float value, UnitPrefix toPrefix);
    }

    public interface IPropertyDescriptionNode
    {
        string Description { get; }

        IEnumerable<IPropertyDescriptionNode> Nodes { get; }
    }

    public interface IReportRecordProvider
    {
        PQDataSingleRecord GetMainRecord();

        PQDataSingleRecord GetDependentRecord();

        IEnumerable<PQDataSingleRecord> GetRecordsSplit<T>(TimeSpan timeSpan, ISplitRecordSettings<T> splitRecordSettings);
    }

    public interface IRecordProfile
    {
        ProfileEnum GetProfile(string key);
    }

    public interface IEnergyDirectionProvider
    {
        EnergyDirection GetEnergyDirection(QuantityType quantityType);
    }

    public interface IDealer
    {
        Dealer GetDealer(string str);
    }

    public interface IInstrumentIdentifier
    {
        PVInstrument GetInstrument(string actualModel);
    }

    public interface IFileVersionNormalizer
    {
        FileVersion Normalize(int fileVersion);
    }

    /// <summary>
    /// Loaded data that frees what it holds when a load fails or is given up.
    /// </summary>
    public interface IErrorCleanup
    {
        void DoCleanup();
    }

    /// <summary>
    /// A site, instrument or setting that several records may share; two equal definitions are
    /// joined into one when files are merged.
    /// </summary>
    public interface IPQRecordDefinition
    {
        bool IsUnknown { get; }

        bool IsSameDefinitionAs(object other);
    }

    /// <summary>
    /// Settings a report hands on to the splitting of a record.
    /// </summary>
    public interface ISplitRecordSettings<T>
    {
        T GetSettings();
    }
}
