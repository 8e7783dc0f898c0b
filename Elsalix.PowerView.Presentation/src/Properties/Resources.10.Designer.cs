namespace Elsalix.PowerView.Presentation.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources {
        
        internal static string RecordPropertiesCircularRecordFirstIpNumber {
            get {
                return ResourceManager.GetString("RecordPropertiesCircularRecordFirstIpNumber", resourceCulture);
            }
        }

        internal static string RecordPropertiesClampData {
            get {
                return ResourceManager.GetString("RecordPropertiesClampData", resourceCulture);
            }
        }

        internal static string RecordPropertiesClampDataDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesClampDataDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesCompany {
            get {
                return ResourceManager.GetString("RecordPropertiesCompany", resourceCulture);
            }
        }

        internal static string RecordPropertiesCompanyDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesCompanyDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesCurrentRatios {
            get {
                return ResourceManager.GetString("RecordPropertiesCurrentRatios", resourceCulture);
            }
        }

        internal static string RecordPropertiesCurrentRatiosDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesCurrentRatiosDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesDateCreated {
            get {
                return ResourceManager.GetString("RecordPropertiesDateCreated", resourceCulture);
            }
        }

        internal static string RecordPropertiesDateCreatedDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesDateCreatedDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesDateDownloaded {
            get {
                return ResourceManager.GetString("RecordPropertiesDateDownloaded", resourceCulture);
            }
        }

        internal static string RecordPropertiesDateDownloadedDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesDateDownloadedDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesDateManufactured {
            get {
                return ResourceManager.GetString("RecordPropertiesDateManufactured", resourceCulture);
            }
        }

        internal static string RecordPropertiesDateManufacturedDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesDateManufacturedDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesDescriptionDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesDescriptionDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesDipThreshold {
            get {
                return ResourceManager.GetString("RecordPropertiesDipThreshold", resourceCulture);
            }
        }

        internal static string RecordPropertiesDownloadedAsEntryNo {
            get {
                return ResourceManager.GetString("RecordPropertiesDownloadedAsEntryNo", resourceCulture);
            }
        }

        internal static string RecordPropertiesDownloadedAsEntryNoDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesDownloadedAsEntryNoDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesDownloadedBy {
            get {
                return ResourceManager.GetString("RecordPropertiesDownloadedBy", resourceCulture);
            }
        }

        internal static string RecordPropertiesDownloadedByDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesDownloadedByDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesDownloadedUsingWindowsVersion {
            get {
                return ResourceManager.GetString("RecordPropertiesDownloadedUsingWindowsVersion", resourceCulture);
            }
        }

        internal static string RecordPropertiesDownloadedUsingWindowsVersionDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesDownloadedUsingWindowsVersionDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesDownloadedWith {
            get {
                return ResourceManager.GetString("RecordPropertiesDownloadedWith", resourceCulture);
            }
        }

        internal static string RecordPropertiesDownloadedWithDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesDownloadedWithDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesFamily {
            get {
                return ResourceManager.GetString("RecordPropertiesFamily", resourceCulture);
            }
        }

        internal static string RecordPropertiesFamilyDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesFamilyDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesFirmwareVersionExtended {
            get {
                return ResourceManager.GetString("RecordPropertiesFirmwareVersionExtended", resourceCulture);
            }
        }

        internal static string RecordPropertiesFirmwareVersionExtendedDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesFirmwareVersionExtendedDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesFirmwareVersionSimple {
            get {
                return ResourceManager.GetString("RecordPropertiesFirmwareVersionSimple", resourceCulture);
            }
        }

        internal static string RecordPropertiesFirmwareVersionSimpleDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesFirmwareVersionSimpleDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesFunctionCode {
            get {
                return ResourceManager.GetString("RecordPropertiesFunctionCode", resourceCulture);
            }
        }

        internal static string RecordPropertiesFunctionCodeDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesFunctionCodeDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesHardwareVersionExtended {
            get {
                return ResourceManager.GetString("RecordPropertiesHardwareVersionExtended", resourceCulture);
            }
        }

        internal static string RecordPropertiesHardwareVersionExtendedDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesHardwareVersionExtendedDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesHardwareVersionSimple {
            get {
                return ResourceManager.GetString("RecordPropertiesHardwareVersionSimple", resourceCulture);
            }
        }

        internal static string RecordPropertiesHardwareVersionSimpleDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesHardwareVersionSimpleDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesID {
            get {
                return ResourceManager.GetString("RecordPropertiesID", resourceCulture);
            }
        }

        internal static string RecordPropertiesIDDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesIDDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesInrushPretriggerIntervals {
            get {
                return ResourceManager.GetString("RecordPropertiesInrushPretriggerIntervals", resourceCulture);
            }
        }

        internal static string RecordPropertiesInrushPretriggerIntervalsDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesInrushPretriggerIntervalsDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesInrushTotalIntervals {
            get {
                return ResourceManager.GetString("RecordPropertiesInrushTotalIntervals", resourceCulture);
            }
        }

        internal static string RecordPropertiesInrushTotalIntervalsDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesInrushTotalIntervalsDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesInrushTriggerTime {
            get {
                return ResourceManager.GetString("RecordPropertiesInrushTriggerTime", resourceCulture);
            }
        }

        internal static string RecordPropertiesInrushTriggerTimeDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesInrushTriggerTimeDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesInstrumentDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesInstrumentDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesInstrumentDescriptionDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesInstrumentDescriptionDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesInstrumentID {
            get {
                return ResourceManager.GetString("RecordPropertiesInstrumentID", resourceCulture);
            }
        }

        internal static string RecordPropertiesInstrumentIDDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesInstrumentIDDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesInstrumentName {
            get {
                return ResourceManager.GetString("RecordPropertiesInstrumentName", resourceCulture);
            }
        }

        internal static string RecordPropertiesInstrumentNameDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesInstrumentNameDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesInternalProperties {
            get {
                return ResourceManager.GetString("RecordPropertiesInternalProperties", resourceCulture);
            }
        }

        internal static string RecordPropertiesInternalPropertiesDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesInternalPropertiesDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesInterruptionThreshold {
            get {
                return ResourceManager.GetString("RecordPropertiesInterruptionThreshold", resourceCulture);
            }
        }

        internal static string RecordPropertiesIntervalDuration {
            get {
                return ResourceManager.GetString("RecordPropertiesIntervalDuration", resourceCulture);
            }
        }

        internal static string RecordPropertiesIntervalDurationDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesIntervalDurationDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesLastConnected {
            get {
                return ResourceManager.GetString("RecordPropertiesLastConnected", resourceCulture);
            }
        }

        internal static string RecordPropertiesLastConnectedDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesLastConnectedDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesLastConnectionType {
            get {
                return ResourceManager.GetString("RecordPropertiesLastConnectionType", resourceCulture);
            }
        }

        internal static string RecordPropertiesLastConnectionTypeDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesLastConnectionTypeDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesMainType {
            get {
                return ResourceManager.GetString("RecordPropertiesMainType", resourceCulture);
            }
        }

        internal static string RecordPropertiesMainTypeDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesMainTypeDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesMeasurementType {
            get {
                return ResourceManager.GetString("RecordPropertiesMeasurementType", resourceCulture);
            }
        }

        internal static string RecordPropertiesMeasurementTypeDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesMeasurementTypeDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesModel {
            get {
                return ResourceManager.GetString("RecordPropertiesModel", resourceCulture);
            }
        }

        internal static string RecordPropertiesModelDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesModelDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesName {
            get {
                return ResourceManager.GetString("RecordPropertiesName", resourceCulture);
            }
        }

        internal static string RecordPropertiesNameDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesNameDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesNominalCurrent {
            get {
                return ResourceManager.GetString("RecordPropertiesNominalCurrent", resourceCulture);
            }
        }

        internal static string RecordPropertiesNominalCurrentDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesNominalCurrentDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesNominalFrequency {
            get {
                return ResourceManager.GetString("RecordPropertiesNominalFrequency", resourceCulture);
            }
        }

        internal static string RecordPropertiesNominalFrequencyDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesNominalFrequencyDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesNominalVoltage {
            get {
                return ResourceManager.GetString("RecordPropertiesNominalVoltage", resourceCulture);
            }
        }

        internal static string RecordPropertiesNominalVoltageDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesNominalVoltageDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesNumberOfEvents {
            get {
                return ResourceManager.GetString("RecordPropertiesNumberOfEvents", resourceCulture);
            }
        }

        internal static string RecordPropertiesNumberOfEventsDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesNumberOfEventsDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesNumberOfIntervals {
            get {
                return ResourceManager.GetString("RecordPropertiesNumberOfIntervals", resourceCulture);
            }
        }

        internal static string RecordPropertiesNumberOfIntervalsDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesNumberOfIntervalsDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesNumberOfSamples {
            get {
                return ResourceManager.GetString("RecordPropertiesNumberOfSamples", resourceCulture);
            }
        }

        internal static string RecordPropertiesNumberOfSamplesDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesNumberOfSamplesDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesPhaseWiring {
            get {
                return ResourceManager.GetString("RecordPropertiesPhaseWiring", resourceCulture);
            }
        }

        internal static string RecordPropertiesPhaseWiringDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesPhaseWiringDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesProgramStartTime {
            get {
                return ResourceManager.GetString("RecordPropertiesProgramStartTime", resourceCulture);
            }
        }

        internal static string RecordPropertiesProgramStartTimeDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesProgramStartTimeDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesProgramStopTime {
            get {
                return ResourceManager.GetString("RecordPropertiesProgramStopTime", resourceCulture);
            }
        }

        internal static string RecordPropertiesProgramStopTimeDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesProgramStopTimeDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesQuantityType {
            get {
                return ResourceManager.GetString("RecordPropertiesQuantityType", resourceCulture);
            }
        }

        internal static string RecordPropertiesQuantityTypeDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesQuantityTypeDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesRecordComplexity {
            get {
                return ResourceManager.GetString("RecordPropertiesRecordComplexity", resourceCulture);
            }
        }

        internal static string RecordPropertiesRecordComplexityDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesRecordComplexityDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesRecordedBy {
            get {
                return ResourceManager.GetString("RecordPropertiesRecordedBy", resourceCulture);
            }
        }

        internal static string RecordPropertiesRecordedByDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesRecordedByDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesRepresentation {
            get {
                return ResourceManager.GetString("RecordPropertiesRepresentation", resourceCulture);
            }
        }

        internal static string RecordPropertiesRepresentationDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesRepresentationDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesSampleRate {
            get {
                return ResourceManager.GetString("RecordPropertiesSampleRate", resourceCulture);
            }
        }

        internal static string RecordPropertiesSampleRateDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesSampleRateDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesSerialNumber {
            get {
                return ResourceManager.GetString("RecordPropertiesSerialNumber", resourceCulture);
            }
        }

        internal static string RecordPropertiesSerialNumberDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesSerialNumberDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesSeriesOffset {
            get {
                return ResourceManager.GetString("RecordPropertiesSeriesOffset", resourceCulture);
            }
        }

        internal static string RecordPropertiesSeriesOffsetDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesSeriesOffsetDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesSeriesScale {
            get {
                return ResourceManager.GetString("RecordPropertiesSeriesScale", resourceCulture);
            }
        }

        internal static string RecordPropertiesSeriesScaleDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesSeriesScaleDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesSettingsID {
            get {
                return ResourceManager.GetString("RecordPropertiesSettingsID", resourceCulture);
            }
        }

        internal static string RecordPropertiesSettingsIDDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesSettingsIDDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesSiteID {
            get {
                return ResourceManager.GetString("RecordPropertiesSiteID", resourceCulture);
            }
        }

        internal static string RecordPropertiesSiteIDDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesSiteIDDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesSnapshotFrequency {
            get {
                return ResourceManager.GetString("RecordPropertiesSnapshotFrequency", resourceCulture);
            }
        }

        internal static string RecordPropertiesSnapshotFrequencyDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesSnapshotFrequencyDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesSnapshotLengthMs {
            get {
                return ResourceManager.GetString("RecordPropertiesSnapshotLengthMs", resourceCulture);
            }
        }

        internal static string RecordPropertiesSnapshotLengthMsDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesSnapshotLengthMsDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesStandardEntryNo {
            get {
                return ResourceManager.GetString("RecordPropertiesStandardEntryNo", resourceCulture);
            }
        }

        internal static string RecordPropertiesStopCause {
            get {
                return ResourceManager.GetString("RecordPropertiesStopCause", resourceCulture);
            }
        }

        internal static string RecordPropertiesStopCauseDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesStopCauseDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesSubSiteID {
            get {
                return ResourceManager.GetString("RecordPropertiesSubSiteID", resourceCulture);
            }
        }

        internal static string RecordPropertiesSubSiteIDDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesSubSiteIDDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesSubType {
            get {
                return ResourceManager.GetString("RecordPropertiesSubType", resourceCulture);
            }
        }

        internal static string RecordPropertiesSubTypeDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesSubTypeDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesSwellThreshold {
            get {
                return ResourceManager.GetString("RecordPropertiesSwellThreshold", resourceCulture);
            }
        }

        internal static string RecordPropertiesSyncType {
            get {
                return ResourceManager.GetString("RecordPropertiesSyncType", resourceCulture);
            }
        }

        internal static string RecordPropertiesSyncTypeDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesSyncTypeDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesUnit {
            get {
                return ResourceManager.GetString("RecordPropertiesUnit", resourceCulture);
            }
        }

        internal static string RecordPropertiesUnitDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesUnitDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesUnitPrefix {
            get {
                return ResourceManager.GetString("RecordPropertiesUnitPrefix", resourceCulture);
            }
        }

        internal static string RecordPropertiesUnitPrefixDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesUnitPrefixDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesUserData {
            get {
                return ResourceManager.GetString("RecordPropertiesUserData", resourceCulture);
            }
        }

        internal static string RecordPropertiesUserDataDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesUserDataDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesVoltageRatios {
            get {
                return ResourceManager.GetString("RecordPropertiesVoltageRatios", resourceCulture);
            }
        }

        internal static string RecordPropertiesVoltageRatiosDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesVoltageRatiosDescription", resourceCulture);
            }
        }

        internal static string RecordPropertiesWiringConfiguration {
            get {
                return ResourceManager.GetString("RecordPropertiesWiringConfiguration", resourceCulture);
            }
        }

        internal static string RecordPropertiesWiringConfigurationDescription {
            get {
                return ResourceManager.GetString("RecordPropertiesWiringConfigurationDescription", resourceCulture);
            }
        }

        internal static string RecordStartCauseAuto {
            get {
                return ResourceManager.GetString("RecordStartCauseAuto", resourceCulture);
            }
        }

        internal static string RecordStartCausePressed {
            get {
                return ResourceManager.GetString("RecordStartCausePressed", resourceCulture);
            }
        }

        internal static string RecordStartCauseTime {
            get {
                return ResourceManager.GetString("RecordStartCauseTime", resourceCulture);
            }
        }

        internal static string RecordStartCauseUnknown {
            get {
                return ResourceManager.GetString("RecordStartCauseUnknown", resourceCulture);
            }
        }

        internal static string RecordStartingConditions {
            get {
                return ResourceManager.GetString("RecordStartingConditions", resourceCulture);
            }
        }

        internal static string RecordStopCauseBatteryLow {
            get {
                return ResourceManager.GetString("RecordStopCauseBatteryLow", resourceCulture);
            }
        }

        internal static string RecordStopCauseFinishedSuccessfully {
            get {
                return ResourceManager.GetString("RecordStopCauseFinishedSuccessfully", resourceCulture);
            }
        }

        internal static string RecordStopCauseManualStop {
            get {
                return ResourceManager.GetString("RecordStopCauseManualStop", resourceCulture);
            }
        }

        internal static string RecordStopCauseMemoryFull {
            get {
                return ResourceManager.GetString("RecordStopCauseMemoryFull", resourceCulture);
            }
        }

        internal static string RecordStopCauseProgrammedStop {
            get {
                return ResourceManager.GetString("RecordStopCauseProgrammedStop", resourceCulture);
            }
        }

        internal static string RecordStopCauseRecordEndTimeEstimated {
            get {
                return ResourceManager.GetString("RecordStopCauseRecordEndTimeEstimated", resourceCulture);
            }
        }

        internal static string RecordStopCauseRecordingRecovered {
            get {
                return ResourceManager.GetString("RecordStopCauseRecordingRecovered", resourceCulture);
            }
        }

        internal static string RecordStopCauseRecycleDataLost {
            get {
                return ResourceManager.GetString("RecordStopCauseRecycleDataLost", resourceCulture);
            }
        }

        internal static string RecordStopCauseRecycleSuccess {
            get {
                return ResourceManager.GetString("RecordStopCauseRecycleSuccess", resourceCulture);
            }
        }

        internal static string RecordStopCauseScopeSavedWhileRecorderActive {
            get {
                return ResourceManager.GetString("RecordStopCauseScopeSavedWhileRecorderActive", resourceCulture);
            }
        }

        internal static string RecordStopCauseSDCardFull {
            get {
                return ResourceManager.GetString("RecordStopCauseSDCardFull", resourceCulture);
            }
        }

        internal static string RecordStopCauseUndefined {
            get {
                return ResourceManager.GetString("RecordStopCauseUndefined", resourceCulture);
            }
        }

        internal static string RecordSubTypeEmeter {
            get {
                return ResourceManager.GetString("RecordSubTypeEmeter", resourceCulture);
            }
        }

        internal static string RecordSubTypeEN50160 {
            get {
                return ResourceManager.GetString("RecordSubTypeEN50160", resourceCulture);
            }
        }

        internal static string RecordSubTypeFlicker {
            get {
                return ResourceManager.GetString("RecordSubTypeFlicker", resourceCulture);
            }
        }

        internal static string RecordSubTypeGeneral {
            get {
                return ResourceManager.GetString("RecordSubTypeGeneral", resourceCulture);
            }
        }

        internal static string RecordSubTypeHarmonics {
            get {
                return ResourceManager.GetString("RecordSubTypeHarmonics", resourceCulture);
            }
        }

        internal static string RecordSubTypeInrush {
            get {
                return ResourceManager.GetString("RecordSubTypeInrush", resourceCulture);
            }
        }

        internal static string RecordSubTypeInrushXt {
            get {
                return ResourceManager.GetString("RecordSubTypeInrushXt", resourceCulture);
            }
        }

        internal static string RecordSubTypeNone {
            get {
                return ResourceManager.GetString("RecordSubTypeNone", resourceCulture);
            }
        }

        internal static string RecordSubTypePower {
            get {
                return ResourceManager.GetString("RecordSubTypePower", resourceCulture);
            }
        }

        internal static string RecordSubTypeTransient {
            get {
                return ResourceManager.GetString("RecordSubTypeTransient", resourceCulture);
            }
        }

        internal static string RecordSubTypeTransientDescription {
            get {
                return ResourceManager.GetString("RecordSubTypeTransientDescription", resourceCulture);
            }
        }

        internal static string RecordSubTypeTriggered {
            get {
                return ResourceManager.GetString("RecordSubTypeTriggered", resourceCulture);
            }
        }

        internal static string RecordSubTypeUIF {
            get {
                return ResourceManager.GetString("RecordSubTypeUIF", resourceCulture);
            }
        }

        internal static string RecordSubTypeUnknown {
            get {
                return ResourceManager.GetString("RecordSubTypeUnknown", resourceCulture);
            }
        }

        internal static string RecordSubTypeVector {
            get {
                return ResourceManager.GetString("RecordSubTypeVector", resourceCulture);
            }
        }

        internal static string RecordSyncTypeRTCstart {
            get {
                return ResourceManager.GetString("RecordSyncTypeRTCstart", resourceCulture);
            }
        }

        internal static string RecordSyncTypeUnsynchronized {
            get {
                return ResourceManager.GetString("RecordSyncTypeUnsynchronized", resourceCulture);
            }
        }

        internal static string RecPending {
            get {
                return ResourceManager.GetString("RecPending", resourceCulture);
            }
        }

        internal static string Recurrence {
            get {
                return ResourceManager.GetString("Recurrence", resourceCulture);
            }
        }

        internal static string RedoMenuTemplate {
            get {
                return ResourceManager.GetString("RedoMenuTemplate", resourceCulture);
            }
        }

        internal static string ReferenceValue {
            get {
                return ResourceManager.GetString("ReferenceValue", resourceCulture);
            }
        }

        internal static string RemConfCommandClearAlarms {
            get {
                return ResourceManager.GetString("RemConfCommandClearAlarms", resourceCulture);
            }
        }

        internal static string RemConfCommandClearedMessage {
            get {
                return ResourceManager.GetString("RemConfCommandClearedMessage", resourceCulture);
            }
        }

        internal static string RemConfCommandClearedTitle {
            get {
                return ResourceManager.GetString("RemConfCommandClearedTitle", resourceCulture);
            }
        }

        internal static string RemConfCommandClearEvents {
            get {
                return ResourceManager.GetString("RemConfCommandClearEvents", resourceCulture);
            }
        }

        internal static string RemConfCommandClearMessage {
            get {
                return ResourceManager.GetString("RemConfCommandClearMessage", resourceCulture);
            }
        }

        internal static string RemConfCommandClearNone {
            get {
                return ResourceManager.GetString("RemConfCommandClearNone", resourceCulture);
            }
        }

        internal static string RemConfCommandClearRecords {
            get {
                return ResourceManager.GetString("RemConfCommandClearRecords", resourceCulture);
            }
        }

        internal static string RemConfCommandClearTitle {
            get {
                return ResourceManager.GetString("RemConfCommandClearTitle", resourceCulture);
            }
        }

        internal static string RemConfCommandErrorMessage {
            get {
                return ResourceManager.GetString("RemConfCommandErrorMessage", resourceCulture);
            }
        }

        internal static string RemConfCommandErrorTitle {
            get {
                return ResourceManager.GetString("RemConfCommandErrorTitle", resourceCulture);
            }
        }

        internal static string RemConfCommandSending {
            get {
                return ResourceManager.GetString("RemConfCommandSending", resourceCulture);
            }
        }

        internal static string RemConfCommandTimeoutMessage {
            get {
                return ResourceManager.GetString("RemConfCommandTimeoutMessage", resourceCulture);
            }
        }

        internal static string RemConfCommandTimeoutTitle {
            get {
                return ResourceManager.GetString("RemConfCommandTimeoutTitle", resourceCulture);
            }
        }

        internal static string RemConfError {
            get {
                return ResourceManager.GetString("RemConfError", resourceCulture);
            }
        }

        internal static string RemConfErrorCannotChange {
            get {
                return ResourceManager.GetString("RemConfErrorCannotChange", resourceCulture);
            }
        }

        internal static string RemConfErrorCannotRead {
            get {
                return ResourceManager.GetString("RemConfErrorCannotRead", resourceCulture);
            }
        }

        internal static string RemConfErrorCurrRange {
            get {
                return ResourceManager.GetString("RemConfErrorCurrRange", resourceCulture);
            }
        }

        internal static string RemConfErrorDip {
            get {
                return ResourceManager.GetString("RemConfErrorDip", resourceCulture);
            }
        }

        internal static string RemConfErrorEventEnable {
            get {
                return ResourceManager.GetString("RemConfErrorEventEnable", resourceCulture);
            }
        }

        internal static string RemConfErrorInterrupt {
            get {
                return ResourceManager.GetString("RemConfErrorInterrupt", resourceCulture);
            }
        }

        internal static string RemConfErrorIntervalDur {
            get {
                return ResourceManager.GetString("RemConfErrorIntervalDur", resourceCulture);
            }
        }

        internal static string RemConfErrorMemoryOrParams {
            get {
                return ResourceManager.GetString("RemConfErrorMemoryOrParams", resourceCulture);
            }
        }

        internal static string RemConfErrorMemoryType {
            get {
                return ResourceManager.GetString("RemConfErrorMemoryType", resourceCulture);
            }
        }
    }
}
