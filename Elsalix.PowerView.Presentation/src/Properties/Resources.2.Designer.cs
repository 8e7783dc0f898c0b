namespace Elsalix.PowerView.Presentation.Properties {
    internal partial class Resources {
        
        internal static string Count {
            get {
                return ResourceManager.GetString("Count", resourceCulture);
            }
        }
        
        internal static string CreateEnergyDemandReportMenuItem {
            get {
                return ResourceManager.GetString("CreateEnergyDemandReportMenuItem", resourceCulture);
            }
        }
        
        internal static string CreateEnergyReportMenuItem {
            get {
                return ResourceManager.GetString("CreateEnergyReportMenuItem", resourceCulture);
            }
        }
        
        internal static string CriteriaSavedWarning {
            get {
                return ResourceManager.GetString("CriteriaSavedWarning", resourceCulture);
            }
        }
        
        internal static string CsvFiles {
            get {
                return ResourceManager.GetString("CsvFiles", resourceCulture);
            }
        }
        
        internal static string CurrentChannelPropertiesBasePrimary {
            get {
                return ResourceManager.GetString("CurrentChannelPropertiesBasePrimary", resourceCulture);
            }
        }
        
        internal static string CurrentChannelPropertiesBasePrimaryDescription {
            get {
                return ResourceManager.GetString("CurrentChannelPropertiesBasePrimaryDescription", resourceCulture);
            }
        }
        
        internal static string CurrentChannelPropertiesClampConversionRatio {
            get {
                return ResourceManager.GetString("CurrentChannelPropertiesClampConversionRatio", resourceCulture);
            }
        }
        
        internal static string CurrentChannelPropertiesClampConversionRatioDescription {
            get {
                return ResourceManager.GetString("CurrentChannelPropertiesClampConversionRatioDescription", resourceCulture);
            }
        }
        
        internal static string CurrentChannelPropertiesClampType {
            get {
                return ResourceManager.GetString("CurrentChannelPropertiesClampType", resourceCulture);
            }
        }
        
        internal static string CurrentChannelPropertiesClampTypeDescription {
            get {
                return ResourceManager.GetString("CurrentChannelPropertiesClampTypeDescription", resourceCulture);
            }
        }
        
        internal static string CurrentChannelPropertiesPrimaryMultiplier {
            get {
                return ResourceManager.GetString("CurrentChannelPropertiesPrimaryMultiplier", resourceCulture);
            }
        }
        
        internal static string CurrentChannelPropertiesPrimaryMultiplierDescription {
            get {
                return ResourceManager.GetString("CurrentChannelPropertiesPrimaryMultiplierDescription", resourceCulture);
            }
        }
        
        internal static string CurrentChannelPropertiesSecondary {
            get {
                return ResourceManager.GetString("CurrentChannelPropertiesSecondary", resourceCulture);
            }
        }
        
        internal static string CurrentChannelPropertiesSecondaryDescription {
            get {
                return ResourceManager.GetString("CurrentChannelPropertiesSecondaryDescription", resourceCulture);
            }
        }
        
        internal static string CurrentChannelPropertiesSensitivityRangeInPercent {
            get {
                return ResourceManager.GetString("CurrentChannelPropertiesSensitivityRangeInPercent", resourceCulture);
            }
        }
        
        internal static string CurrentChannelPropertiesSensitivityRangeInPercentDescription {
            get {
                return ResourceManager.GetString("CurrentChannelPropertiesSensitivityRangeInPercentDescription", resourceCulture);
            }
        }
        
        internal static string CurrentlyVisible {
            get {
                return ResourceManager.GetString("CurrentlyVisible", resourceCulture);
            }
        }
        
        internal static string CurrentRangeWarning {
            get {
                return ResourceManager.GetString("CurrentRangeWarning", resourceCulture);
            }
        }
        
        internal static string CustomMeasurementMenuItem {
            get {
                return ResourceManager.GetString("CustomMeasurementMenuItem", resourceCulture);
            }
        }
        
        internal static string CustomRange {
            get {
                return ResourceManager.GetString("CustomRange", resourceCulture);
            }
        }
        
        internal static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }
        
        internal static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        
        internal static string DefaultSelectMeasurements_Remove_Description {
            get {
                return ResourceManager.GetString("DefaultSelectMeasurements_Remove_Description", resourceCulture);
            }
        }
        
        internal static string DefaultSelectMeasurements_Remove_Title {
            get {
                return ResourceManager.GetString("DefaultSelectMeasurements_Remove_Title", resourceCulture);
            }
        }
        
        internal static string DefaultSelectMeasurements_UnableToCreateFilter_Description {
            get {
                return ResourceManager.GetString("DefaultSelectMeasurements_UnableToCreateFilter_Description", resourceCulture);
            }
        }
        
        internal static string DefaultSelectMeasurementsNode_Title {
            get {
                return ResourceManager.GetString("DefaultSelectMeasurementsNode_Title", resourceCulture);
            }
        }
        
        internal static string DeleteRecordFailed {
            get {
                return ResourceManager.GetString("DeleteRecordFailed", resourceCulture);
            }
        }
        
        internal static string DeleteTariffText {
            get {
                return ResourceManager.GetString("DeleteTariffText", resourceCulture);
            }
        }
        
        internal static string DeleteTariffWarning {
            get {
                return ResourceManager.GetString("DeleteTariffWarning", resourceCulture);
            }
        }
        
        internal static string DescribePhaseWiringAron {
            get {
                return ResourceManager.GetString("DescribePhaseWiringAron", resourceCulture);
            }
        }
        
        internal static string DescribePhaseWiringFourWire {
            get {
                return ResourceManager.GetString("DescribePhaseWiringFourWire", resourceCulture);
            }
        }
        
        internal static string DescribePhaseWiringInverter1W {
            get {
                return ResourceManager.GetString("DescribePhaseWiringInverter1W", resourceCulture);
            }
        }
        
        internal static string DescribePhaseWiringInverter3W {
            get {
                return ResourceManager.GetString("DescribePhaseWiringInverter3W", resourceCulture);
            }
        }
        
        internal static string DescribePhaseWiringOneWire {
            get {
                return ResourceManager.GetString("DescribePhaseWiringOneWire", resourceCulture);
            }
        }
        
        internal static string DescribePhaseWiringThreeWire {
            get {
                return ResourceManager.GetString("DescribePhaseWiringThreeWire", resourceCulture);
            }
        }
        
        internal static string DescribePhaseWiringTwoWire {
            get {
                return ResourceManager.GetString("DescribePhaseWiringTwoWire", resourceCulture);
            }
        }
        
        internal static string DescribePhaseWiringUnknown {
            get {
                return ResourceManager.GetString("DescribePhaseWiringUnknown", resourceCulture);
            }
        }
        
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        internal static string DocumentModified {
            get {
                return ResourceManager.GetString("DocumentModified", resourceCulture);
            }
        }
        
        internal static string DoesNotCorrespond {
            get {
                return ResourceManager.GetString("DoesNotCorrespond", resourceCulture);
            }
        }
        
        internal static string Download {
            get {
                return ResourceManager.GetString("Download", resourceCulture);
            }
        }

        internal static string DownloadBigDataWarningText {
            get {
                return ResourceManager.GetString("DownloadBigDataWarningText", resourceCulture);
            }
        }

        internal static string DownloadDetectingInstrument {
            get {
                return ResourceManager.GetString("DownloadDetectingInstrument", resourceCulture);
            }
        }
        
        internal static string Downloading {
            get {
                return ResourceManager.GetString("Downloading", resourceCulture);
            }
        }
        
        internal static string DownloadingFlash {
            get {
                return ResourceManager.GetString("DownloadingFlash", resourceCulture);
            }
        }
        
        internal static string DownloadingTestSequence {
            get {
                return ResourceManager.GetString("DownloadingTestSequence", resourceCulture);
            }
        }
        
        internal static string DownloadInstrumentDetectionFailed {
            get {
                return ResourceManager.GetString("DownloadInstrumentDetectionFailed", resourceCulture);
            }
        }
        
        internal static string DownloadParserFailed {
            get {
                return ResourceManager.GetString("DownloadParserFailed", resourceCulture);
            }
        }
        
        internal static string DownloadRecordNotInList {
            get {
                return ResourceManager.GetString("DownloadRecordNotInList", resourceCulture);
            }
        }
        
        internal static string DownloadRetrievingRecordList {
            get {
                return ResourceManager.GetString("DownloadRetrievingRecordList", resourceCulture);
            }
        }
        
        internal static string DuMax {
            get {
                return ResourceManager.GetString("DuMax", resourceCulture);
            }
        }
        
        internal static string Duration {
            get {
                return ResourceManager.GetString("Duration", resourceCulture);
            }
        }
        
        internal static string DuSs {
            get {
                return ResourceManager.GetString("DuSs", resourceCulture);
            }
        }
        
        internal static string EMail {
            get {
                return ResourceManager.GetString("EMail", resourceCulture);
            }
        }
        
        internal static string EmeterErrorAverage {
            get {
                return ResourceManager.GetString("EmeterErrorAverage", resourceCulture);
            }
        }
        
        internal static string EmeterErrorUnit {
            get {
                return ResourceManager.GetString("EmeterErrorUnit", resourceCulture);
            }
        }
        
        internal static string EmeterMeasurmentNumber {
            get {
                return ResourceManager.GetString("EmeterMeasurmentNumber", resourceCulture);
            }
        }
        
        internal static string EmeterModeActive {
            get {
                return ResourceManager.GetString("EmeterModeActive", resourceCulture);
            }
        }
        
        internal static string EmeterModeReactive {
            get {
                return ResourceManager.GetString("EmeterModeReactive", resourceCulture);
            }
        }
        
        internal static string EmeterRegisteredEnergyUnit {
            get {
                return ResourceManager.GetString("EmeterRegisteredEnergyUnit", resourceCulture);
            }
        }
        
        internal static string EmeterRegisteredMeterEnergyUnit {
            get {
                return ResourceManager.GetString("EmeterRegisteredMeterEnergyUnit", resourceCulture);
            }
        }
        
        internal static string EmeterViewTitle {
            get {
                return ResourceManager.GetString("EmeterViewTitle", resourceCulture);
            }
        }
        
        internal static string EmptyRmsTableEntry {
            get {
                return ResourceManager.GetString("EmptyRmsTableEntry", resourceCulture);
            }
        }
        
        internal static string EN50160AllIntervals {
            get {
                return ResourceManager.GetString("EN50160AllIntervals", resourceCulture);
            }
        }
        
        internal static string En50160Failed {
            get {
                return ResourceManager.GetString("En50160Failed", resourceCulture);
            }
        }
        
        internal static string En50160HarmonicsOutsideLimits {
            get {
                return ResourceManager.GetString("En50160HarmonicsOutsideLimits", resourceCulture);
            }
        }
        
        internal static string En50160HarmonicsWithinLimits {
            get {
                return ResourceManager.GetString("En50160HarmonicsWithinLimits", resourceCulture);
            }
        }
        
        internal static string EN50160Limit {
            get {
                return ResourceManager.GetString("EN50160Limit", resourceCulture);
            }
        }
        
        internal static string En50160Passed {
            get {
                return ResourceManager.GetString("En50160Passed", resourceCulture);
            }
        }
        
        internal static string En50160QuantitiesOutsideLimits {
            get {
                return ResourceManager.GetString("En50160QuantitiesOutsideLimits", resourceCulture);
            }
        }
        
        internal static string En50160QuantitiesWithinLimits {
            get {
                return ResourceManager.GetString("En50160QuantitiesWithinLimits", resourceCulture);
            }
        }
        
        internal static string En50160SummaryAllIntervals {
            get {
                return ResourceManager.GetString("En50160SummaryAllIntervals", resourceCulture);
            }
        }
        
        internal static string En50160ViewCalculating {
            get {
                return ResourceManager.GetString("En50160ViewCalculating", resourceCulture);
            }
        }
        
        internal static string En50160ViewCalculatingDetails {
            get {
                return ResourceManager.GetString("En50160ViewCalculatingDetails", resourceCulture);
            }
        }
        
        internal static string En50160ViewHelpHint {
            get {
                return ResourceManager.GetString("En50160ViewHelpHint", resourceCulture);
            }
        }
        
        internal static string EndTime {
            get {
                return ResourceManager.GetString("EndTime", resourceCulture);
            }
        }
        
        internal static string EndTimeEstimated {
            get {
                return ResourceManager.GetString("EndTimeEstimated", resourceCulture);
            }
        }
        
        internal static string EnergyData {
            get {
                return ResourceManager.GetString("EnergyData", resourceCulture);
            }
        }
        
        internal static string EnergyDirectionGenerator {
            get {
                return ResourceManager.GetString("EnergyDirectionGenerator", resourceCulture);
            }
        }
        
        internal static string EnergyDirectionMotor {
            get {
                return ResourceManager.GetString("EnergyDirectionMotor", resourceCulture);
            }
        }
        
        internal static string EnergyReportMenuItem {
            get {
                return ResourceManager.GetString("EnergyReportMenuItem", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string ErrorDetailsUnknown {
            get {
                return ResourceManager.GetString("ErrorDetailsUnknown", resourceCulture);
            }
        }
        
        internal static string ErrorDriverNotInstalledProperly {
            get {
                return ResourceManager.GetString("ErrorDriverNotInstalledProperly", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidAssemblyVersionText {
            get {
                return ResourceManager.GetString("ErrorInvalidAssemblyVersionText", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidAssemblyVersionTitle {
            get {
                return ResourceManager.GetString("ErrorInvalidAssemblyVersionTitle", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidPQDataFailedText {
            get {
                return ResourceManager.GetString("ErrorInvalidPQDataFailedText", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidPQDataFileText {
            get {
                return ResourceManager.GetString("ErrorInvalidPQDataFileText", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidPQDataFileTitle {
            get {
                return ResourceManager.GetString("ErrorInvalidPQDataFileTitle", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidPQDataSuccessText {
            get {
                return ResourceManager.GetString("ErrorInvalidPQDataSuccessText", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidPQDataSuccessTitle {
            get {
                return ResourceManager.GetString("ErrorInvalidPQDataSuccessTitle", resourceCulture);
            }
        }
        
        internal static string ErrorMergeRecordsChannelsNotEqualText {
            get {
                return ResourceManager.GetString("ErrorMergeRecordsChannelsNotEqualText", resourceCulture);
            }
        }
        
        internal static string ErrorMergeRecordsLoggingText {
            get {
                return ResourceManager.GetString("ErrorMergeRecordsLoggingText", resourceCulture);
            }
        }
        
        internal static string ErrorMergeRecordsLoggingTitle {
            get {
                return ResourceManager.GetString("ErrorMergeRecordsLoggingTitle", resourceCulture);
            }
        }
        
        internal static string ErrorMergeRecordsOverlapText {
            get {
                return ResourceManager.GetString("ErrorMergeRecordsOverlapText", resourceCulture);
            }
        }
        
        internal static string ErrorMergeRecordsSettingsNotEqualText {
            get {
                return ResourceManager.GetString("ErrorMergeRecordsSettingsNotEqualText", resourceCulture);
            }
        }
        
        internal static string ErrorOpeningConfigMessage {
            get {
                return ResourceManager.GetString("ErrorOpeningConfigMessage", resourceCulture);
            }
        }
        
        internal static string ErrorOpeningConfigTitle {
            get {
                return ResourceManager.GetString("ErrorOpeningConfigTitle", resourceCulture);
            }
        }
        
        internal static string ErrorSavingConfigMessage {
            get {
                return ResourceManager.GetString("ErrorSavingConfigMessage", resourceCulture);
            }
        }
        
        internal static string ErrorSavingConfigTitle {
            get {
                return ResourceManager.GetString("ErrorSavingConfigTitle", resourceCulture);
            }
        }
        
        internal static string ErrorSavingPqDataMsg {
            get {
                return ResourceManager.GetString("ErrorSavingPqDataMsg", resourceCulture);
            }
        }
        
        internal static string ErrorSavingPqDataTitle {
            get {
                return ResourceManager.GetString("ErrorSavingPqDataTitle", resourceCulture);
            }
        }
        
        internal static string ErrorWritingFile {
            get {
                return ResourceManager.GetString("ErrorWritingFile", resourceCulture);
            }
        }
        
        internal static string Etc {
            get {
                return ResourceManager.GetString("Etc", resourceCulture);
            }
        }
        
        internal static string EventActualCode {
            get {
                return ResourceManager.GetString("EventActualCode", resourceCulture);
            }
        }
        
        internal static string EventDidNotEnd {
            get {
                return ResourceManager.GetString("EventDidNotEnd", resourceCulture);
            }
        }
        
        internal static string EventDurationInCycles {
            get {
                return ResourceManager.GetString("EventDurationInCycles", resourceCulture);
            }
        }
        
        internal static string EventGroupPropertiesDescription {
            get {
                return ResourceManager.GetString("EventGroupPropertiesDescription", resourceCulture);
            }
        }
        
        internal static string EventGroupPropertiesDescriptionDescription {
            get {
                return ResourceManager.GetString("EventGroupPropertiesDescriptionDescription", resourceCulture);
            }
        }
        
        internal static string EventGroupPropertiesEventType {
            get {
                return ResourceManager.GetString("EventGroupPropertiesEventType", resourceCulture);
            }
        }
        
        internal static string EventGroupPropertiesEventTypeDescription {
            get {
                return ResourceManager.GetString("EventGroupPropertiesEventTypeDescription", resourceCulture);
            }
        }
        
        internal static string EventGroupPropertiesID {
            get {
                return ResourceManager.GetString("EventGroupPropertiesID", resourceCulture);
            }
        }
        
        internal static string EventGroupPropertiesIDDescription {
            get {
                return ResourceManager.GetString("EventGroupPropertiesIDDescription", resourceCulture);
            }
        }
        
        internal static string EventGroupPropertiesNumberOfSubEvents {
            get {
                return ResourceManager.GetString("EventGroupPropertiesNumberOfSubEvents", resourceCulture);
            }
        }
        
        internal static string EventGroupPropertiesNumberOfSubEventsDescription {
            get {
                return ResourceManager.GetString("EventGroupPropertiesNumberOfSubEventsDescription", resourceCulture);
            }
        }
        
        internal static string EventGroupPropertiesStartTime {
            get {
                return ResourceManager.GetString("EventGroupPropertiesStartTime", resourceCulture);
            }
        }
        
        internal static string EventGroupPropertiesStartTimeDescription {
            get {
                return ResourceManager.GetString("EventGroupPropertiesStartTimeDescription", resourceCulture);
            }
        }
        
        internal static string EventGroupPropertiesStopTime {
            get {
                return ResourceManager.GetString("EventGroupPropertiesStopTime", resourceCulture);
            }
        }
        
        internal static string EventGroupPropertiesStopTimeDescription {
            get {
                return ResourceManager.GetString("EventGroupPropertiesStopTimeDescription", resourceCulture);
            }
        }
        
        internal static string EventNativeThreshold {
            get {
                return ResourceManager.GetString("EventNativeThreshold", resourceCulture);
            }
        }
        
        internal static string EventNativeVal {
            get {
                return ResourceManager.GetString("EventNativeVal", resourceCulture);
            }
        }
        
        internal static string EventNativeVEGroup {
            get {
                return ResourceManager.GetString("EventNativeVEGroup", resourceCulture);
            }
        }
        
        internal static string EventNativeVt {
            get {
                return ResourceManager.GetString("EventNativeVt", resourceCulture);
            }
        }
        
        internal static string EventRecordedValue {
            get {
                return ResourceManager.GetString("EventRecordedValue", resourceCulture);
            }
        }
        
        internal static string Events {
            get {
                return ResourceManager.GetString("Events", resourceCulture);
            }
        }
        
        internal static string EventsTypeEventDisabled {
            get {
                return ResourceManager.GetString("EventsTypeEventDisabled", resourceCulture);
            }
        }
        
        internal static string EventsTypeEventEnabled {
            get {
                return ResourceManager.GetString("EventsTypeEventEnabled", resourceCulture);
            }
        }
        
        internal static string EventsTypeEventEnabledWithWaveforms {
            get {
                return ResourceManager.GetString("EventsTypeEventEnabledWithWaveforms", resourceCulture);
            }
        }
        
        internal static string EventType {
            get {
                return ResourceManager.GetString("EventType", resourceCulture);
            }
        }
        
        internal static string EventTypeBriefDip {
            get {
                return ResourceManager.GetString("EventTypeBriefDip", resourceCulture);
            }
        }
        
        internal static string EventTypeBriefInterruption {
            get {
                return ResourceManager.GetString("EventTypeBriefInterruption", resourceCulture);
            }
        }
        
        internal static string EventTypeBriefLongInterruption {
            get {
                return ResourceManager.GetString("EventTypeBriefLongInterruption", resourceCulture);
            }
        }
        
        internal static string EventTypeBriefShortInterruption {
            get {
                return ResourceManager.GetString("EventTypeBriefShortInterruption", resourceCulture);
            }
        }
        
        internal static string EventTypeBriefSwell {
            get {
                return ResourceManager.GetString("EventTypeBriefSwell", resourceCulture);
            }
        }
        
        internal static string EventTypeDip {
            get {
                return ResourceManager.GetString("EventTypeDip", resourceCulture);
            }
        }
        
        internal static string EventTypeDipLimitChanged {
            get {
                return ResourceManager.GetString("EventTypeDipLimitChanged", resourceCulture);
            }
        }
        
        internal static string EventTypeErrorFlag {
            get {
                return ResourceManager.GetString("EventTypeErrorFlag", resourceCulture);
            }
        }
        
        internal static string EventTypeEventGroup {
            get {
                return ResourceManager.GetString("EventTypeEventGroup", resourceCulture);
            }
        }
        
        internal static string EventTypeEventRecordingDisabled {
            get {
                return ResourceManager.GetString("EventTypeEventRecordingDisabled", resourceCulture);
            }
        }
        
        internal static string EventTypeEventRecordingEnabled {
            get {
                return ResourceManager.GetString("EventTypeEventRecordingEnabled", resourceCulture);
            }
        }
        
        internal static string EventTypeFreeEntry {
            get {
                return ResourceManager.GetString("EventTypeFreeEntry", resourceCulture);
            }
        }
        
        internal static string EventTypeFrequencyHigh {
            get {
                return ResourceManager.GetString("EventTypeFrequencyHigh", resourceCulture);
            }
        }
        
        internal static string EventTypeFrequencyLow {
            get {
                return ResourceManager.GetString("EventTypeFrequencyLow", resourceCulture);
            }
        }
        
        internal static string EventTypeGlobalInterruption {
            get {
                return ResourceManager.GetString("EventTypeGlobalInterruption", resourceCulture);
            }
        }
        
        internal static string EventTypeGprsInitError {
            get {
                return ResourceManager.GetString("EventTypeGprsInitError", resourceCulture);
            }
        }
        
        internal static string EventTypeInstrumentTurnedOff {
            get {
                return ResourceManager.GetString("EventTypeInstrumentTurnedOff", resourceCulture);
            }
        }
        
        internal static string EventTypeInstrumentTurnedOn {
            get {
                return ResourceManager.GetString("EventTypeInstrumentTurnedOn", resourceCulture);
            }
        }
        
        internal static string EventTypeInterruption {
            get {
                return ResourceManager.GetString("EventTypeInterruption", resourceCulture);
            }
        }
        
        internal static string EventTypeInterruptLimitChanged {
            get {
                return ResourceManager.GetString("EventTypeInterruptLimitChanged", resourceCulture);
            }
        }
        
        internal static string EventTypeLastVoltageEventEntry {
            get {
                return ResourceManager.GetString("EventTypeLastVoltageEventEntry", resourceCulture);
            }
        }
        
        internal static string EventTypeLongInterruption {
            get {
                return ResourceManager.GetString("EventTypeLongInterruption", resourceCulture);
            }
        }
        
        internal static string EventTypeMemoryReset {
            get {
                return ResourceManager.GetString("EventTypeMemoryReset", resourceCulture);
            }
        }
        
        internal static string EventTypeMissedEvents {
            get {
                return ResourceManager.GetString("EventTypeMissedEvents", resourceCulture);
            }
        }
        
        internal static string EventTypeNone {
            get {
                return ResourceManager.GetString("EventTypeNone", resourceCulture);
            }
        }
        
        internal static string EventTypeReferenceValueChanged {
            get {
                return ResourceManager.GetString("EventTypeReferenceValueChanged", resourceCulture);
            }
        }
        
        internal static string EventTypeShortInterruption {
            get {
                return ResourceManager.GetString("EventTypeShortInterruption", resourceCulture);
            }
        }
        
        internal static string EventTypeSwell {
            get {
                return ResourceManager.GetString("EventTypeSwell", resourceCulture);
            }
        }
        
        internal static string EventTypeSwellLimitChanged {
            get {
                return ResourceManager.GetString("EventTypeSwellLimitChanged", resourceCulture);
            }
        }
        
        internal static string EventTypeSystemClockChanged {
            get {
                return ResourceManager.GetString("EventTypeSystemClockChanged", resourceCulture);
            }
        }
        
        internal static string EventTypeSystemEventGroup {
            get {
                return ResourceManager.GetString("EventTypeSystemEventGroup", resourceCulture);
            }
        }
        
        internal static string EventTypeSystemEvents {
            get {
                return ResourceManager.GetString("EventTypeSystemEvents", resourceCulture);
            }
        }
        
        internal static string EventTypeTotalDipsRecord {
            get {
                return ResourceManager.GetString("EventTypeTotalDipsRecord", resourceCulture);
            }
        }
        
        internal static string EventTypeTotalInterruptsRecord {
            get {
                return ResourceManager.GetString("EventTypeTotalInterruptsRecord", resourceCulture);
            }
        }
        
        internal static string EventTypeTotalSwellsRecord {
            get {
                return ResourceManager.GetString("EventTypeTotalSwellsRecord", resourceCulture);
            }
        }
        
        internal static string EventTypeTotalVEGroupRecord {
            get {
                return ResourceManager.GetString("EventTypeTotalVEGroupRecord", resourceCulture);
            }
        }
        
        internal static string EventTypeTransientMinus {
            get {
                return ResourceManager.GetString("EventTypeTransientMinus", resourceCulture);
            }
        }
        
        internal static string EventTypeTransientPlus {
            get {
                return ResourceManager.GetString("EventTypeTransientPlus", resourceCulture);
            }
        }
        
        internal static string EventTypeUnknown {
            get {
                return ResourceManager.GetString("EventTypeUnknown", resourceCulture);
            }
        }
        
        internal static string EventTypeUnknownGroup {
            get {
                return ResourceManager.GetString("EventTypeUnknownGroup", resourceCulture);
            }
        }
        
        internal static string ExactDurationDays {
            get {
                return ResourceManager.GetString("ExactDurationDays", resourceCulture);
            }
        }
        
        internal static string ExactDurationHours {
            get {
                return ResourceManager.GetString("ExactDurationHours", resourceCulture);
            }
        }
        
        internal static string ExactDurationMilliseconds {
            get {
                return ResourceManager.GetString("ExactDurationMilliseconds", resourceCulture);
            }
        }
        
        internal static string ExactDurationMillisecondsWithMicroseconds {
            get {
                return ResourceManager.GetString("ExactDurationMillisecondsWithMicroseconds", resourceCulture);
            }
        }
        
        internal static string ExactDurationMinutesLong {
            get {
                return ResourceManager.GetString("ExactDurationMinutesLong", resourceCulture);
            }
        }
        
        internal static string ExactDurationMinutesMed {
            get {
                return ResourceManager.GetString("ExactDurationMinutesMed", resourceCulture);
            }
        }
        
        internal static string ExactDurationSeconds {
            get {
                return ResourceManager.GetString("ExactDurationSeconds", resourceCulture);
            }
        }
        
        internal static string ExactDurationSecondsLong {
            get {
                return ResourceManager.GetString("ExactDurationSecondsLong", resourceCulture);
            }
        }
        
        internal static string ExactDurationSecondsMed {
            get {
                return ResourceManager.GetString("ExactDurationSecondsMed", resourceCulture);
            }
        }
        
        internal static string ExcelExport_SetCellValues_Unable_to_export__Export_table_too_large_ {
            get {
                return ResourceManager.GetString("ExcelExport_SetCellValues_Unable_to_export__Export_table_too_large_", resourceCulture);
            }
        }
        
        internal static string ExcelFiles {
            get {
                return ResourceManager.GetString("ExcelFiles", resourceCulture);
            }
        }
        
        internal static string ExceptionDetails {
            get {
                return ResourceManager.GetString("ExceptionDetails", resourceCulture);
            }
        }
        
        internal static string ExceptionDisclaimer {
            get {
                return ResourceManager.GetString("ExceptionDisclaimer", resourceCulture);
            }
        }
        
        internal static string ExceptionIgnoreAllButton {
            get {
                return ResourceManager.GetString("ExceptionIgnoreAllButton", resourceCulture);
            }
        }
        
        internal static string ExceptionIgnoreAllDescription {
            get {
                return ResourceManager.GetString("ExceptionIgnoreAllDescription", resourceCulture);
            }
        }
        
        internal static string ExceptionIgnoreButton {
            get {
                return ResourceManager.GetString("ExceptionIgnoreButton", resourceCulture);
            }
        }
        
        internal static string ExceptionIgnoreDescription {
            get {
                return ResourceManager.GetString("ExceptionIgnoreDescription", resourceCulture);
            }
        }
        
        internal static string ExceptionQuitNowButton {
            get {
                return ResourceManager.GetString("ExceptionQuitNowButton", resourceCulture);
            }
        }
        
        internal static string ExceptionQuitNowDescription {
            get {
                return ResourceManager.GetString("ExceptionQuitNowDescription", resourceCulture);
            }
        }
        
        internal static string Excluded {
            get {
                return ResourceManager.GetString("Excluded", resourceCulture);
            }
        }
        
        internal static string ExportDialogCsvDescription {
            get {
                return ResourceManager.GetString("ExportDialogCsvDescription", resourceCulture);
            }
        }
        
        internal static string ExportDialogCsvTitle {
            get {
                return ResourceManager.GetString("ExportDialogCsvTitle", resourceCulture);
            }
        }
        
        internal static string ExportDialogDescription {
            get {
                return ResourceManager.GetString("ExportDialogDescription", resourceCulture);
            }
        }
        
        internal static string ExportDialogExcelXmlDescription {
            get {
                return ResourceManager.GetString("ExportDialogExcelXmlDescription", resourceCulture);
            }
        }
        
        internal static string ExportDialogExcelXmlTitle {
            get {
                return ResourceManager.GetString("ExportDialogExcelXmlTitle", resourceCulture);
            }
        }
        
        internal static string ExportDialogMultipleSheetsNotSupported {
            get {
                return ResourceManager.GetString("ExportDialogMultipleSheetsNotSupported", resourceCulture);
            }
        }
        
        internal static string ExportDialogMultipleSheetsSupported {
            get {
                return ResourceManager.GetString("ExportDialogMultipleSheetsSupported", resourceCulture);
            }
        }
        
        internal static string ExportDialogSelectFilter {
            get {
                return ResourceManager.GetString("ExportDialogSelectFilter", resourceCulture);
            }
        }
        
        internal static string ExportDialogTabDelimitedDescription {
            get {
                return ResourceManager.GetString("ExportDialogTabDelimitedDescription", resourceCulture);
            }
        }
        
        internal static string ExportDialogTabDelimitedTitle {
            get {
                return ResourceManager.GetString("ExportDialogTabDelimitedTitle", resourceCulture);
            }
        }
        
        internal static string ExportDialogTitle {
            get {
                return ResourceManager.GetString("ExportDialogTitle", resourceCulture);
            }
        }
        
        internal static string ExportDialogWindowTitle {
            get {
                return ResourceManager.GetString("ExportDialogWindowTitle", resourceCulture);
            }
        }
        
        internal static string ExportErrorOnlySingleRecordMessage {
            get {
                return ResourceManager.GetString("ExportErrorOnlySingleRecordMessage", resourceCulture);
            }
        }
        
        internal static string ExportErrorOnlySingleRecordTitle {
            get {
                return ResourceManager.GetString("ExportErrorOnlySingleRecordTitle", resourceCulture);
            }
        }
    }
}
