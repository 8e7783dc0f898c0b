namespace Elsalix.PowerView.Presentation.Properties {
    internal partial class Resources {
        
        internal static string SocketPortCouldNotOpenTitle {
            get {
                return ResourceManager.GetString("SocketPortCouldNotOpenTitle", resourceCulture);
            }
        }
        
        internal static string SocketStandby {
            get {
                return ResourceManager.GetString("SocketStandby", resourceCulture);
            }
        }
        
        internal static string SocketWaitingForClients {
            get {
                return ResourceManager.GetString("SocketWaitingForClients", resourceCulture);
            }
        }
        
        internal static string SoftwareUpdateNewVersionFound {
            get {
                return ResourceManager.GetString("SoftwareUpdateNewVersionFound", resourceCulture);
            }
        }
        
        internal static string SoftwareUpdateWindowRequest {
            get {
                return ResourceManager.GetString("SoftwareUpdateWindowRequest", resourceCulture);
            }
        }
        
        internal static string SoftwareUpdateWindowText {
            get {
                return ResourceManager.GetString("SoftwareUpdateWindowText", resourceCulture);
            }
        }
        
        internal static string Ss1 {
            get {
                return ResourceManager.GetString("Ss1", resourceCulture);
            }
        }
        
        internal static string Ss2 {
            get {
                return ResourceManager.GetString("Ss2", resourceCulture);
            }
        }
        
        internal static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        internal static string StartingNoCaps {
            get {
                return ResourceManager.GetString("StartingNoCaps", resourceCulture);
            }
        }
        
        internal static string StartTime {
            get {
                return ResourceManager.GetString("StartTime", resourceCulture);
            }
        }
        
        internal static string StatusBarCheckingForUpdates {
            get {
                return ResourceManager.GetString("StatusBarCheckingForUpdates", resourceCulture);
            }
        }
        
        internal static string StatusBarDetectingInstrument {
            get {
                return ResourceManager.GetString("StatusBarDetectingInstrument", resourceCulture);
            }
        }
        
        internal static string StatusBarDownloadingRecordList {
            get {
                return ResourceManager.GetString("StatusBarDownloadingRecordList", resourceCulture);
            }
        }
        
        internal static string StatusBarDownloadingSettings {
            get {
                return ResourceManager.GetString("StatusBarDownloadingSettings", resourceCulture);
            }
        }
        
        internal static string StatusBarFetchingRssFeed {
            get {
                return ResourceManager.GetString("StatusBarFetchingRssFeed", resourceCulture);
            }
        }
        
        internal static string StatusBarImportingRecordList {
            get {
                return ResourceManager.GetString("StatusBarImportingRecordList", resourceCulture);
            }
        }
        
        internal static string StatusBarInitializing {
            get {
                return ResourceManager.GetString("StatusBarInitializing", resourceCulture);
            }
        }
        
        internal static string StatusBarReady {
            get {
                return ResourceManager.GetString("StatusBarReady", resourceCulture);
            }
        }
        
        internal static string StatusBarStopping {
            get {
                return ResourceManager.GetString("StatusBarStopping", resourceCulture);
            }
        }
        
        internal static string StatusBarUpdating {
            get {
                return ResourceManager.GetString("StatusBarUpdating", resourceCulture);
            }
        }
        
        internal static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        
        internal static string StoppingNoCaps {
            get {
                return ResourceManager.GetString("StoppingNoCaps", resourceCulture);
            }
        }
        
        internal static string StoreModeCONTINUOUS {
            get {
                return ResourceManager.GetString("StoreModeCONTINUOUS", resourceCulture);
            }
        }
        
        internal static string StoreModeNO_LIMIT {
            get {
                return ResourceManager.GetString("StoreModeNO_LIMIT", resourceCulture);
            }
        }
        
        internal static string StoreModeSINGLE {
            get {
                return ResourceManager.GetString("StoreModeSINGLE", resourceCulture);
            }
        }
        
        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        internal static string String2 {
            get {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }
        
        internal static string Subevents {
            get {
                return ResourceManager.GetString("Subevents", resourceCulture);
            }
        }
        
        internal static string SubSiteUnknown {
            get {
                return ResourceManager.GetString("SubSiteUnknown", resourceCulture);
            }
        }
        
        internal static string Sum {
            get {
                return ResourceManager.GetString("Sum", resourceCulture);
            }
        }
        
        internal static string Sunday {
            get {
                return ResourceManager.GetString("Sunday", resourceCulture);
            }
        }
        
        internal static string SyncConnectionSystems {
            get {
                return ResourceManager.GetString("SyncConnectionSystems", resourceCulture);
            }
        }
        
        internal static string Synchronization {
            get {
                return ResourceManager.GetString("Synchronization", resourceCulture);
            }
        }
        
        internal static string Synchronized {
            get {
                return ResourceManager.GetString("Synchronized", resourceCulture);
            }
        }
        
        internal static string Synchronizing {
            get {
                return ResourceManager.GetString("Synchronizing", resourceCulture);
            }
        }
        
        internal static string SystemAlarmsGroup {
            get {
                return ResourceManager.GetString("SystemAlarmsGroup", resourceCulture);
            }
        }
        
        internal static string SystemRecordTag {
            get {
                return ResourceManager.GetString("SystemRecordTag", resourceCulture);
            }
        }
        
        internal static string TableCopyCellMenu {
            get {
                return ResourceManager.GetString("TableCopyCellMenu", resourceCulture);
            }
        }
        
        internal static string TableCopyEntireTableMenu {
            get {
                return ResourceManager.GetString("TableCopyEntireTableMenu", resourceCulture);
            }
        }
        
        internal static string TabularData {
            get {
                return ResourceManager.GetString("TabularData", resourceCulture);
            }
        }
        
        internal static string TDD {
            get {
                return ResourceManager.GetString("TDD", resourceCulture);
            }
        }
        
        internal static string TemplateChartToolTipPointIntervalType {
            get {
                return ResourceManager.GetString("TemplateChartToolTipPointIntervalType", resourceCulture);
            }
        }

        internal static string TemplateChartToolTipQuantity {
            get {
                return ResourceManager.GetString("TemplateChartToolTipQuantity", resourceCulture);
            }
        }

        internal static string TemplateChartToolTipTime {
            get {
                return ResourceManager.GetString("TemplateChartToolTipTime", resourceCulture);
            }
        }
        
        internal static string TemplateChartToolTipTimeWaveform {
            get {
                return ResourceManager.GetString("TemplateChartToolTipTimeWaveform", resourceCulture);
            }
        }

        internal static string TemplateChartWfToolTipQuantity {
            get {
                return ResourceManager.GetString("TemplateChartWfToolTipQuantity", resourceCulture);
            }
        }

        internal static string TemplateClampDescription {
            get {
                return ResourceManager.GetString("TemplateClampDescription", resourceCulture);
            }
        }

        internal static string TemplateClampSecondary5ADescription {
            get {
                return ResourceManager.GetString("TemplateClampSecondary5ADescription", resourceCulture);
            }
        }
        
        internal static string TemplateDateTimeText {
            get {
                return ResourceManager.GetString("TemplateDateTimeText", resourceCulture);
            }
        }

        internal static string TemplateDoubleMarkerText {
            get {
                return ResourceManager.GetString("TemplateDoubleMarkerText", resourceCulture);
            }
        }

        internal static string TemplateDownloadedBytes {
            get {
                return ResourceManager.GetString("TemplateDownloadedBytes", resourceCulture);
            }
        }

        internal static string TemplateDownloadSpeed {
            get {
                return ResourceManager.GetString("TemplateDownloadSpeed", resourceCulture);
            }
        }

        internal static string TemplateEventDescription {
            get {
                return ResourceManager.GetString("TemplateEventDescription", resourceCulture);
            }
        }

        internal static string TemplateEventGroupDescription {
            get {
                return ResourceManager.GetString("TemplateEventGroupDescription", resourceCulture);
            }
        }
        
        internal static string TemplateFlaggedDateTimeText {
            get {
                return ResourceManager.GetString("TemplateFlaggedDateTimeText", resourceCulture);
            }
        }

        internal static string TemplateFlaggedRecText {
            get {
                return ResourceManager.GetString("TemplateFlaggedRecText", resourceCulture);
            }
        }

        internal static string TemplateGroupByQuantityLogging {
            get {
                return ResourceManager.GetString("TemplateGroupByQuantityLogging", resourceCulture);
            }
        }

        internal static string TemplateGroupByQuantityWaveform {
            get {
                return ResourceManager.GetString("TemplateGroupByQuantityWaveform", resourceCulture);
            }
        }

        internal static string TemplateHarmonicNumber {
            get {
                return ResourceManager.GetString("TemplateHarmonicNumber", resourceCulture);
            }
        }

        internal static string TemplateInrushStartMarkerText {
            get {
                return ResourceManager.GetString("TemplateInrushStartMarkerText", resourceCulture);
            }
        }

        internal static string TemplateIpTimeAxis {
            get {
                return ResourceManager.GetString("TemplateIpTimeAxis", resourceCulture);
            }
        }
        
        internal static string TemplateLoggingDuration {
            get {
                return ResourceManager.GetString("TemplateLoggingDuration", resourceCulture);
            }
        }

        internal static string TemplateMarkerText {
            get {
                return ResourceManager.GetString("TemplateMarkerText", resourceCulture);
            }
        }

        internal static string TemplatePercentOfNominal {
            get {
                return ResourceManager.GetString("TemplatePercentOfNominal", resourceCulture);
            }
        }

        internal static string TemplatePhase {
            get {
                return ResourceManager.GetString("TemplatePhase", resourceCulture);
            }
        }

        internal static string TemplatePhaseInverter {
            get {
                return ResourceManager.GetString("TemplatePhaseInverter", resourceCulture);
            }
        }

        internal static string TemplatePhaseNeutral {
            get {
                return ResourceManager.GetString("TemplatePhaseNeutral", resourceCulture);
            }
        }

        internal static string TemplateRecordChannelDetails {
            get {
                return ResourceManager.GetString("TemplateRecordChannelDetails", resourceCulture);
            }
        }

        internal static string TemplateRecordDefaultIpNameFormat {
            get {
                return ResourceManager.GetString("TemplateRecordDefaultIpNameFormat", resourceCulture);
            }
        }

        internal static string TemplateRecordDefaultNameFormat {
            get {
                return ResourceManager.GetString("TemplateRecordDefaultNameFormat", resourceCulture);
            }
        }

        internal static string TemplateRecordDefaultTreeEntryFormat {
            get {
                return ResourceManager.GetString("TemplateRecordDefaultTreeEntryFormat", resourceCulture);
            }
        }

        internal static string TemplateRecordDefaultTreeEntryFormatPV {
            get {
                return ResourceManager.GetString("TemplateRecordDefaultTreeEntryFormatPV", resourceCulture);
            }
        }
        
        internal static string TemplateRecordDuration {
            get {
                return ResourceManager.GetString("TemplateRecordDuration", resourceCulture);
            }
        }

        internal static string TemplateRecordStartDetails {
            get {
                return ResourceManager.GetString("TemplateRecordStartDetails", resourceCulture);
            }
        }

        internal static string TemplateRecordStartStopDetails {
            get {
                return ResourceManager.GetString("TemplateRecordStartStopDetails", resourceCulture);
            }
        }

        internal static string TemplateRecordVETableDetails {
            get {
                return ResourceManager.GetString("TemplateRecordVETableDetails", resourceCulture);
            }
        }

        internal static string TemplateReportAutoGenerated {
            get {
                return ResourceManager.GetString("TemplateReportAutoGenerated", resourceCulture);
            }
        }

        internal static string TemplateReportFigureCaption {
            get {
                return ResourceManager.GetString("TemplateReportFigureCaption", resourceCulture);
            }
        }

        internal static string TemplateReportTableCaption {
            get {
                return ResourceManager.GetString("TemplateReportTableCaption", resourceCulture);
            }
        }

        internal static string TemplateRvcEventDescription {
            get {
                return ResourceManager.GetString("TemplateRvcEventDescription", resourceCulture);
            }
        }

        internal static string TemplateSignalingSymbolPhase {
            get {
                return ResourceManager.GetString("TemplateSignalingSymbolPhase", resourceCulture);
            }
        }

        internal static string TemplateSignalingSymbolPhaseShort {
            get {
                return ResourceManager.GetString("TemplateSignalingSymbolPhaseShort", resourceCulture);
            }
        }

        internal static string TemplateSignallingEventDescription {
            get {
                return ResourceManager.GetString("TemplateSignallingEventDescription", resourceCulture);
            }
        }
        
        internal static string TemplateSnapshotDuration {
            get {
                return ResourceManager.GetString("TemplateSnapshotDuration", resourceCulture);
            }
        }

        internal static string TemplateSymbolAndPhase {
            get {
                return ResourceManager.GetString("TemplateSymbolAndPhase", resourceCulture);
            }
        }

        internal static string TemplateSymbolAndPhaseInverter {
            get {
                return ResourceManager.GetString("TemplateSymbolAndPhaseInverter", resourceCulture);
            }
        }

        internal static string templateSymbolAndPhaseNeutral {
            get {
                return ResourceManager.GetString("templateSymbolAndPhaseNeutral", resourceCulture);
            }
        }

        internal static string TemplateSymbolAndUnit {
            get {
                return ResourceManager.GetString("TemplateSymbolAndUnit", resourceCulture);
            }
        }

        internal static string TemplateSymbolHarmonic {
            get {
                return ResourceManager.GetString("TemplateSymbolHarmonic", resourceCulture);
            }
        }


        internal static string TemplateSymbolHarmonicList {
            get {
                return ResourceManager.GetString("TemplateSymbolHarmonicList", resourceCulture);
            }
        }

        internal static string TemplateSymbolInterHarmonic {
            get {
                return ResourceManager.GetString("TemplateSymbolInterHarmonic", resourceCulture);
            }
        }

        internal static string TemplateSymbolInterHarmonicList {
            get {
                return ResourceManager.GetString("TemplateSymbolInterHarmonicList", resourceCulture);
            }
        }

        internal static string TemplateSymbolSpecialTotals {
            get {
                return ResourceManager.GetString("TemplateSymbolSpecialTotals", resourceCulture);
            }
        }

        internal static string TemplateSymbolTotals {
            get {
                return ResourceManager.GetString("TemplateSymbolTotals", resourceCulture);
            }
        }

        internal static string TemplateTriggerMarkerText {
            get {
                return ResourceManager.GetString("TemplateTriggerMarkerText", resourceCulture);
            }
        }

        internal static string TemplateVoltageQualityDescription {
            get {
                return ResourceManager.GetString("TemplateVoltageQualityDescription", resourceCulture);
            }
        }

        internal static string TemplateVoltageQualityEventsDescription {
            get {
                return ResourceManager.GetString("TemplateVoltageQualityEventsDescription", resourceCulture);
            }
        }

        internal static string TemplateVoltageQualityHarmonicWorstCase {
            get {
                return ResourceManager.GetString("TemplateVoltageQualityHarmonicWorstCase", resourceCulture);
            }
        }

        internal static string TemplateVoltageQualityInterHarmonicWorstCase {
            get {
                return ResourceManager.GetString("TemplateVoltageQualityInterHarmonicWorstCase", resourceCulture);
            }
        }

        internal static string TemplateVoltageQualitySignalingDescription {
            get {
                return ResourceManager.GetString("TemplateVoltageQualitySignalingDescription", resourceCulture);
            }
        }

        internal static string TemplateWaveformTimeAxis {
            get {
                return ResourceManager.GetString("TemplateWaveformTimeAxis", resourceCulture);
            }
        }

        internal static string TextBoxCopyCommand {
            get {
                return ResourceManager.GetString("TextBoxCopyCommand", resourceCulture);
            }
        }

        internal static string TextBoxCutCommand {
            get {
                return ResourceManager.GetString("TextBoxCutCommand", resourceCulture);
            }
        }

        internal static string TextBoxDeleteCommand {
            get {
                return ResourceManager.GetString("TextBoxDeleteCommand", resourceCulture);
            }
        }

        internal static string TextBoxEditCommand {
            get {
                return ResourceManager.GetString("TextBoxEditCommand", resourceCulture);
            }
        }

        internal static string TextBoxPasteCommand {
            get {
                return ResourceManager.GetString("TextBoxPasteCommand", resourceCulture);
            }
        }

        internal static string TextFiles {
            get {
                return ResourceManager.GetString("TextFiles", resourceCulture);
            }
        }

        internal static string THD {
            get {
                return ResourceManager.GetString("THD", resourceCulture);
            }
        }
        
        internal static string Thursday {
            get {
                return ResourceManager.GetString("Thursday", resourceCulture);
            }
        }
        
        internal static string TimeDifference {
            get {
                return ResourceManager.GetString("TimeDifference", resourceCulture);
            }
        }
        
        internal static string TimeOffsetUnitDays {
            get {
                return ResourceManager.GetString("TimeOffsetUnitDays", resourceCulture);
            }
        }
        
        internal static string TimeOffsetUnitHours {
            get {
                return ResourceManager.GetString("TimeOffsetUnitHours", resourceCulture);
            }
        }
        
        internal static string TimeOffsetUnitMilliseconds {
            get {
                return ResourceManager.GetString("TimeOffsetUnitMilliseconds", resourceCulture);
            }
        }
        
        internal static string TimeOffsetUnitMinutes {
            get {
                return ResourceManager.GetString("TimeOffsetUnitMinutes", resourceCulture);
            }
        }
        
        internal static string TimeOffsetUnitMonths {
            get {
                return ResourceManager.GetString("TimeOffsetUnitMonths", resourceCulture);
            }
        }
        
        internal static string TimeOffsetUnitSeconds {
            get {
                return ResourceManager.GetString("TimeOffsetUnitSeconds", resourceCulture);
            }
        }
        
        internal static string TimeOffsetUnitWeeks {
            get {
                return ResourceManager.GetString("TimeOffsetUnitWeeks", resourceCulture);
            }
        }
        
        internal static string TimeOffsetUnitYears {
            get {
                return ResourceManager.GetString("TimeOffsetUnitYears", resourceCulture);
            }
        }
        
        internal static string TimeShiftLblHelpTxt {
            get {
                return ResourceManager.GetString("TimeShiftLblHelpTxt", resourceCulture);
            }
        }
        
        internal static string TimeStamp {
            get {
                return ResourceManager.GetString("TimeStamp", resourceCulture);
            }
        }
        
        internal static string ToolTipClickDownloadBarToSelect {
            get {
                return ResourceManager.GetString("ToolTipClickDownloadBarToSelect", resourceCulture);
            }
        }
        
        internal static string ToolTipClickToChangeDescription {
            get {
                return ResourceManager.GetString("ToolTipClickToChangeDescription", resourceCulture);
            }
        }
        
        internal static string TooltipValue {
            get {
                return ResourceManager.GetString("TooltipValue", resourceCulture);
            }
        }
        
        internal static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        
        internal static string TotalEnergy {
            get {
                return ResourceManager.GetString("TotalEnergy", resourceCulture);
            }
        }
        
        internal static string TotalsDescription {
            get {
                return ResourceManager.GetString("TotalsDescription", resourceCulture);
            }
        }
        
        internal static string TotalSmall {
            get {
                return ResourceManager.GetString("TotalSmall", resourceCulture);
            }
        }
        
        internal static string TotalsShort {
            get {
                return ResourceManager.GetString("TotalsShort", resourceCulture);
            }
        }
        
        internal static string TransientOnChannels {
            get {
                return ResourceManager.GetString("TransientOnChannels", resourceCulture);
            }
        }

        internal static string TransientRecorder {
            get {
                return ResourceManager.GetString("TransientRecorder", resourceCulture);
            }
        }

        internal static string TransientSourceDiffVoltage {
            get {
                return ResourceManager.GetString("TransientSourceDiffVoltage", resourceCulture);
            }
        }

        internal static string TransientTable {
            get {
                return ResourceManager.GetString("TransientTable", resourceCulture);
            }
        }
        
        internal static string TransientTypeSignallingDisabled {
            get {
                return ResourceManager.GetString("TransientTypeSignallingDisabled", resourceCulture);
            }
        }
        
        internal static string TransientTypeSignallingEnabled {
            get {
                return ResourceManager.GetString("TransientTypeSignallingEnabled", resourceCulture);
            }
        }
        
        internal static string TriggeringNoCaps {
            get {
                return ResourceManager.GetString("TriggeringNoCaps", resourceCulture);
            }
        }
        
        internal static string TriggerPhase {
            get {
                return ResourceManager.GetString("TriggerPhase", resourceCulture);
            }
        }
        
        internal static string TriggerSourceAlarms {
            get {
                return ResourceManager.GetString("TriggerSourceAlarms", resourceCulture);
            }
        }
        
        internal static string TriggerSourceDiffVoltage {
            get {
                return ResourceManager.GetString("TriggerSourceDiffVoltage", resourceCulture);
            }
        }
        
        internal static string TriggerSourceEvents {
            get {
                return ResourceManager.GetString("TriggerSourceEvents", resourceCulture);
            }
        }
        
        internal static string TriggerSourceManual {
            get {
                return ResourceManager.GetString("TriggerSourceManual", resourceCulture);
            }
        }
        
        internal static string TrimmedRangeInfo {
            get {
                return ResourceManager.GetString("TrimmedRangeInfo", resourceCulture);
            }
        }
        
        internal static string TrimmedRecord {
            get {
                return ResourceManager.GetString("TrimmedRecord", resourceCulture);
            }
        }
        
        internal static string Troubleshooting {
            get {
                return ResourceManager.GetString("Troubleshooting", resourceCulture);
            }
        }
        
        internal static string TrueSymbol {
            get {
                return ResourceManager.GetString("TrueSymbol", resourceCulture);
            }
        }
        
        internal static string Tuesday {
            get {
                return ResourceManager.GetString("Tuesday", resourceCulture);
            }
        }
        
        internal static string Twitter {
            get {
                return ResourceManager.GetString("Twitter", resourceCulture);
            }
        }
        
        internal static string UnableToDeselectHarmonic {
            get {
                return ResourceManager.GetString("UnableToDeselectHarmonic", resourceCulture);
            }
        }
        
        internal static string UnableToOpenImageMessage {
            get {
                return ResourceManager.GetString("UnableToOpenImageMessage", resourceCulture);
            }
        }
        
        internal static string UnableToOpenImageTitle {
            get {
                return ResourceManager.GetString("UnableToOpenImageTitle", resourceCulture);
            }
        }
        
        internal static string UnbalanceRepairedRecord {
            get {
                return ResourceManager.GetString("UnbalanceRepairedRecord", resourceCulture);
            }
        }
        
        internal static string UndoMenuTemplate {
            get {
                return ResourceManager.GetString("UndoMenuTemplate", resourceCulture);
            }
        }
        
        internal static string UnhandledExceptionMessage {
            get {
                return ResourceManager.GetString("UnhandledExceptionMessage", resourceCulture);
            }
        }
        
        internal static string UnhandledExceptionSubtitle {
            get {
                return ResourceManager.GetString("UnhandledExceptionSubtitle", resourceCulture);
            }
        }
        
        internal static string UnhandledExceptionTitle {
            get {
                return ResourceManager.GetString("UnhandledExceptionTitle", resourceCulture);
            }
        }
        
        internal static string Unit {
            get {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }
        
        internal static string UnitAmpHour {
            get {
                return ResourceManager.GetString("UnitAmpHour", resourceCulture);
            }
        }
        
        internal static string UnitAmps {
            get {
                return ResourceManager.GetString("UnitAmps", resourceCulture);
            }
        }
        
        internal static string UnitAmpsPerVolt {
            get {
                return ResourceManager.GetString("UnitAmpsPerVolt", resourceCulture);
            }
        }
        
        internal static string UnitBytes {
            get {
                return ResourceManager.GetString("UnitBytes", resourceCulture);
            }
        }
        
        internal static string UnitCelsius {
            get {
                return ResourceManager.GetString("UnitCelsius", resourceCulture);
            }
        }
        
        internal static string UnitCycles {
            get {
                return ResourceManager.GetString("UnitCycles", resourceCulture);
            }
        }
        
        internal static string UnitDays {
            get {
                return ResourceManager.GetString("UnitDays", resourceCulture);
            }
        }
        
        internal static string UnitDecibels {
            get {
                return ResourceManager.GetString("UnitDecibels", resourceCulture);
            }
        }
        
        internal static string UnitDegrees {
            get {
                return ResourceManager.GetString("UnitDegrees", resourceCulture);
            }
        }
        
        internal static string UnitFahrenheit {
            get {
                return ResourceManager.GetString("UnitFahrenheit", resourceCulture);
            }
        }
        
        internal static string UnitFarad {
            get {
                return ResourceManager.GetString("UnitFarad", resourceCulture);
            }
        }
        
        internal static string UnitHertz {
            get {
                return ResourceManager.GetString("UnitHertz", resourceCulture);
            }
        }
        
        internal static string UnitHours {
            get {
                return ResourceManager.GetString("UnitHours", resourceCulture);
            }
        }
        
        internal static string UnitImpulse {
            get {
                return ResourceManager.GetString("UnitImpulse", resourceCulture);
            }
        }
        
        internal static string UnitJoules {
            get {
                return ResourceManager.GetString("UnitJoules", resourceCulture);
            }
        }
        
        internal static string UnitMinutes {
            get {
                return ResourceManager.GetString("UnitMinutes", resourceCulture);
            }
        }
        
        internal static string UnitNone {
            get {
                return ResourceManager.GetString("UnitNone", resourceCulture);
            }
        }
        
        internal static string UnitOhms {
            get {
                return ResourceManager.GetString("UnitOhms", resourceCulture);
            }
        }
        
        internal static string UnitPercent {
            get {
                return ResourceManager.GetString("UnitPercent", resourceCulture);
            }
        }
        
        internal static string UnitPrefixAtto {
            get {
                return ResourceManager.GetString("UnitPrefixAtto", resourceCulture);
            }
        }
        
        internal static string UnitPrefixExa {
            get {
                return ResourceManager.GetString("UnitPrefixExa", resourceCulture);
            }
        }
        
        internal static string UnitPrefixFemto {
            get {
                return ResourceManager.GetString("UnitPrefixFemto", resourceCulture);
            }
        }
        
        internal static string UnitPrefixGiga {
            get {
                return ResourceManager.GetString("UnitPrefixGiga", resourceCulture);
            }
        }
        
        internal static string UnitPrefixKilo {
            get {
                return ResourceManager.GetString("UnitPrefixKilo", resourceCulture);
            }
        }
        
        internal static string UnitPrefixMega {
            get {
                return ResourceManager.GetString("UnitPrefixMega", resourceCulture);
            }
        }
        
        internal static string UnitPrefixMicro {
            get {
                return ResourceManager.GetString("UnitPrefixMicro", resourceCulture);
            }
        }
        
        internal static string UnitPrefixMilli {
            get {
                return ResourceManager.GetString("UnitPrefixMilli", resourceCulture);
            }
        }
        
        internal static string UnitPrefixNano {
            get {
                return ResourceManager.GetString("UnitPrefixNano", resourceCulture);
            }
        }
        
        internal static string UnitPrefixPeta {
            get {
                return ResourceManager.GetString("UnitPrefixPeta", resourceCulture);
            }
        }
        
        internal static string UnitPrefixPico {
            get {
                return ResourceManager.GetString("UnitPrefixPico", resourceCulture);
            }
        }
        
        internal static string UnitPrefixSymbolAtto {
            get {
                return ResourceManager.GetString("UnitPrefixSymbolAtto", resourceCulture);
            }
        }
        
        internal static string UnitPrefixSymbolExa {
            get {
                return ResourceManager.GetString("UnitPrefixSymbolExa", resourceCulture);
            }
        }
        
        internal static string UnitPrefixSymbolFemto {
            get {
                return ResourceManager.GetString("UnitPrefixSymbolFemto", resourceCulture);
            }
        }
        
        internal static string UnitPrefixSymbolGiga {
            get {
                return ResourceManager.GetString("UnitPrefixSymbolGiga", resourceCulture);
            }
        }
        
        internal static string UnitPrefixSymbolKilo {
            get {
                return ResourceManager.GetString("UnitPrefixSymbolKilo", resourceCulture);
            }
        }
        
        internal static string UnitPrefixSymbolMega {
            get {
                return ResourceManager.GetString("UnitPrefixSymbolMega", resourceCulture);
            }
        }
        
        internal static string UnitPrefixSymbolMicro {
            get {
                return ResourceManager.GetString("UnitPrefixSymbolMicro", resourceCulture);
            }
        }
        
        internal static string UnitPrefixSymbolMilli {
            get {
                return ResourceManager.GetString("UnitPrefixSymbolMilli", resourceCulture);
            }
        }
        
        internal static string UnitPrefixSymbolNano {
            get {
                return ResourceManager.GetString("UnitPrefixSymbolNano", resourceCulture);
            }
        }
        
        internal static string UnitPrefixSymbolNone {
            get {
                return ResourceManager.GetString("UnitPrefixSymbolNone", resourceCulture);
            }
        }
        
        internal static string UnitPrefixSymbolPeta {
            get {
                return ResourceManager.GetString("UnitPrefixSymbolPeta", resourceCulture);
            }
        }
        
        internal static string UnitPrefixSymbolPico {
            get {
                return ResourceManager.GetString("UnitPrefixSymbolPico", resourceCulture);
            }
        }
        
        internal static string UnitPrefixSymbolTera {
            get {
                return ResourceManager.GetString("UnitPrefixSymbolTera", resourceCulture);
            }
        }
        
        internal static string UnitPrefixSymbolYocto {
            get {
                return ResourceManager.GetString("UnitPrefixSymbolYocto", resourceCulture);
            }
        }
        
        internal static string UnitPrefixSymbolYotta {
            get {
                return ResourceManager.GetString("UnitPrefixSymbolYotta", resourceCulture);
            }
        }
        
        internal static string UnitPrefixSymbolZepto {
            get {
                return ResourceManager.GetString("UnitPrefixSymbolZepto", resourceCulture);
            }
        }
        
        internal static string UnitPrefixSymbolZetta {
            get {
                return ResourceManager.GetString("UnitPrefixSymbolZetta", resourceCulture);
            }
        }
        
        internal static string UnitPrefixTera {
            get {
                return ResourceManager.GetString("UnitPrefixTera", resourceCulture);
            }
        }
        
        internal static string UnitPrefixUnknown {
            get {
                return ResourceManager.GetString("UnitPrefixUnknown", resourceCulture);
            }
        }
        
        internal static string UnitPrefixYocto {
            get {
                return ResourceManager.GetString("UnitPrefixYocto", resourceCulture);
            }
        }
        
        internal static string UnitPrefixYotta {
            get {
                return ResourceManager.GetString("UnitPrefixYotta", resourceCulture);
            }
        }
        
        internal static string UnitPrefixZepto {
            get {
                return ResourceManager.GetString("UnitPrefixZepto", resourceCulture);
            }
        }
        
        internal static string UnitPrefixZetta {
            get {
                return ResourceManager.GetString("UnitPrefixZetta", resourceCulture);
            }
        }
        
        internal static string UnitSeconds {
            get {
                return ResourceManager.GetString("UnitSeconds", resourceCulture);
            }
        }
        
        internal static string UnitSiemens {
            get {
                return ResourceManager.GetString("UnitSiemens", resourceCulture);
            }
        }
        
        internal static string UnitSymbolAmpHour {
            get {
                return ResourceManager.GetString("UnitSymbolAmpHour", resourceCulture);
            }
        }

        internal static string UnitSymbolAmps {
            get {
                return ResourceManager.GetString("UnitSymbolAmps", resourceCulture);
            }
        }
        
        internal static string UnitSymbolBase {
            get {
                return ResourceManager.GetString("UnitSymbolBase", resourceCulture);
            }
        }
        
        internal static string UnitSymbolBytes {
            get {
                return ResourceManager.GetString("UnitSymbolBytes", resourceCulture);
            }
        }

        internal static string UnitSymbolCelsius {
            get {
                return ResourceManager.GetString("UnitSymbolCelsius", resourceCulture);
            }
        }
        
        internal static string UnitSymbolCycles {
            get {
                return ResourceManager.GetString("UnitSymbolCycles", resourceCulture);
            }
        }
    }
}
