namespace Elsalix.PowerView.Presentation.Properties {
    using System;
    
    internal partial class Resources {
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconRecordTransientSmall {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconRecordTransientSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconRecordVoltageQualitySmall {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconRecordVoltageQualitySmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconRecordWaveformLarge {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconRecordWaveformLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconRecordWaveformSmall {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconRecordWaveformSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconRvcEventsGroupSmall {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconRvcEventsGroupSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconSignallingEventsGroup1Small {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconSignallingEventsGroup1Small", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconSignallingEventsGroup2Small {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconSignallingEventsGroup2Small", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconSignallingEventsGroupSmall {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconSignallingEventsGroupSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconSignallingEventSmall {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconSignallingEventSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconSiteLarge {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconSiteLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconSiteSmall {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconSiteSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconRALRARELReport {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconRALRARELReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconSubSiteLarge {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconSubSiteLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconSubSiteSmall {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconSubSiteSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconSystemAdvancedAlarmsGroupSmall {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconSystemAdvancedAlarmsGroupSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconSystemAlarmsGroupSmall {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconSystemAlarmsGroupSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconTabularDataLarge {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconTabularDataLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconTabularDataSmall {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconTabularDataSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconTotalsSmall {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconTotalsSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconTransientGroupSmall {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconTransientGroupSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconViewSnapshotSmall {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconViewSnapshotSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconViewSnapshotUnsavedSmall {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconViewSnapshotUnsavedSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconVoltageEventsGroupLarge {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconVoltageEventsGroupLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconVoltageEventsGroupSmall {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconVoltageEventsGroupSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconVoltageEventSmall {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconVoltageEventSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconWaveformDataLarge {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconWaveformDataLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconWaveformDataSmall {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("IconWaveformDataSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Id.
        /// </summary>
        internal static string Id {
            get {
                return ResourceManager.GetString("Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        internal static string IdUnknown {
            get {
                return ResourceManager.GetString("IdUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ihn {0}.
        /// </summary>
        internal static string IHarmNo {
            get {
                return ResourceManager.GetString("IHarmNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;Immediately&gt;.
        /// </summary>
        internal static string Immediately {
            get {
                return ResourceManager.GetString("Immediately", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import data files browser.
        /// </summary>
        internal static string ImportDialogInfo {
            get {
                return ResourceManager.GetString("ImportDialogInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import from directory.
        /// </summary>
        internal static string ImportFromDirectory {
            get {
                return ResourceManager.GetString("ImportFromDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import operation may take a long time due to large number of records to be imported.\nDo you wish to proceed?.
        /// </summary>
        internal static string ImportNoOfRecordsWarning {
            get {
                return ResourceManager.GetString("ImportNoOfRecordsWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Included.
        /// </summary>
        internal static string Included {
            get {
                return ResourceManager.GetString("Included", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alarm Settings.
        /// </summary>
        internal static string InfoGroupAlarmSettings {
            get {
                return ResourceManager.GetString("InfoGroupAlarmSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection Check.
        /// </summary>
        internal static string InfoGroupConnectionCheck {
            get {
                return ResourceManager.GetString("InfoGroupConnectionCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measurement Place Information.
        /// </summary>
        internal static string InfoGroupEmeterMeasurementPlaceInfo {
            get {
                return ResourceManager.GetString("InfoGroupEmeterMeasurementPlaceInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measurement Setup Information.
        /// </summary>
        internal static string InfoGroupEmeterMeasurementSetupInfo {
            get {
                return ResourceManager.GetString("InfoGroupEmeterMeasurementSetupInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event Settings.
        /// </summary>
        internal static string InfoGroupEventSettings {
            get {
                return ResourceManager.GetString("InfoGroupEventSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inrush.
        /// </summary>
        internal static string InfoGroupInrush {
            get {
                return ResourceManager.GetString("InfoGroupInrush", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instrument.
        /// </summary>
        internal static string InfoGroupInstrument {
            get {
                return ResourceManager.GetString("InfoGroupInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measurement Settings.
        /// </summary>
        internal static string InfoGroupMeasSettings {
            get {
                return ResourceManager.GetString("InfoGroupMeasSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Misc.
        /// </summary>
        internal static string InfoGroupMisc {
            get {
                return ResourceManager.GetString("InfoGroupMisc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recorder Properties.
        /// </summary>
        internal static string InfoGroupRecProp {
            get {
                return ResourceManager.GetString("InfoGroupRecProp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RVC Settings.
        /// </summary>
        internal static string InfoGroupRvcSettings {
            get {
                return ResourceManager.GetString("InfoGroupRvcSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Signalling Settings.
        /// </summary>
        internal static string InfoGroupSignallingSettings {
            get {
                return ResourceManager.GetString("InfoGroupSignallingSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transient.
        /// </summary>
        internal static string InfoGroupTransient {
            get {
                return ResourceManager.GetString("InfoGroupTransient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Triggered.
        /// </summary>
        internal static string InfoGroupTriggered {
            get {
                return ResourceManager.GetString("InfoGroupTriggered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quantity.
        /// </summary>
        internal static string InfoItemAlarmSettingsQuantity {
            get {
                return ResourceManager.GetString("InfoItemAlarmSettingsQuantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calibration Date.
        /// </summary>
        internal static string InfoItemCalibrationDate {
            get {
                return ResourceManager.GetString("InfoItemCalibrationDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clock Synchronisation.
        /// </summary>
        internal static string InfoItemClockSynchronisation {
            get {
                return ResourceManager.GetString("InfoItemClockSynchronisation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accumulated Energy.
        /// </summary>
        internal static string InfoItemEmeterAccumulatedEnergy {
            get {
                return ResourceManager.GetString("InfoItemEmeterAccumulatedEnergy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection.
        /// </summary>
        internal static string InfoItemEmeterConnection {
            get {
                return ResourceManager.GetString("InfoItemEmeterConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Constant.
        /// </summary>
        internal static string InfoItemEmeterConstant {
            get {
                return ResourceManager.GetString("InfoItemEmeterConstant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ish.
        /// </summary>
        internal static string InfoItemEmeterCtRatio {
            get {
                return ResourceManager.GetString("InfoItemEmeterCtRatio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measured Value.
        /// </summary>
        internal static string InfoItemEmeterMeasuredValue {
            get {
                return ResourceManager.GetString("InfoItemEmeterMeasuredValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measurement Place Name.
        /// </summary>
        internal static string InfoItemEmeterMeasurementPlaceName {
            get {
                return ResourceManager.GetString("InfoItemEmeterMeasurementPlaceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nominal Data.
        /// </summary>
        internal static string InfoItemEmeterNominalData {
            get {
                return ResourceManager.GetString("InfoItemEmeterNominalData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No. of Measurements.
        /// </summary>
        internal static string InfoItemEmeterNumberOfMeasurements {
            get {
                return ResourceManager.GetString("InfoItemEmeterNumberOfMeasurements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No. of Pulses.
        /// </summary>
        internal static string InfoItemEmeterNumberOfPulses {
            get {
                return ResourceManager.GetString("InfoItemEmeterNumberOfPulses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected Q.
        /// </summary>
        internal static string InfoItemEmeterSelectedQ {
            get {
                return ResourceManager.GetString("InfoItemEmeterSelectedQ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sn.
        /// </summary>
        internal static string InfoItemEmeterSn {
            get {
                return ResourceManager.GetString("InfoItemEmeterSn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vsn.
        /// </summary>
        internal static string InfoItemEmeterVtRatio {
            get {
                return ResourceManager.GetString("InfoItemEmeterVtRatio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dip Hysteresis.
        /// </summary>
        internal static string InfoItemEventSettingsDipHysteresis {
            get {
                return ResourceManager.GetString("InfoItemEventSettingsDipHysteresis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dip LN Threshold.
        /// </summary>
        internal static string InfoItemEventSettingsDipLNThreshold {
            get {
                return ResourceManager.GetString("InfoItemEventSettingsDipLNThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dip Threshold.
        /// </summary>
        internal static string InfoItemEventSettingsDipThreshold {
            get {
                return ResourceManager.GetString("InfoItemEventSettingsDipThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High Freq. Threshold.
        /// </summary>
        internal static string InfoItemEventSettingsHighFreqThreshold {
            get {
                return ResourceManager.GetString("InfoItemEventSettingsHighFreqThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interruption Hysteresis.
        /// </summary>
        internal static string InfoItemEventSettingsInterruptionHysteresis {
            get {
                return ResourceManager.GetString("InfoItemEventSettingsInterruptionHysteresis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interruption Threshold.
        /// </summary>
        internal static string InfoItemEventSettingsInterruptionThreshold {
            get {
                return ResourceManager.GetString("InfoItemEventSettingsInterruptionThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low Freq. Threshold.
        /// </summary>
        internal static string InfoItemEventSettingsLowFreqThreshold {
            get {
                return ResourceManager.GetString("InfoItemEventSettingsLowFreqThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nominal Voltage.
        /// </summary>
        internal static string InfoItemEventSettingsNominalVoltage {
            get {
                return ResourceManager.GetString("InfoItemEventSettingsNominalVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Swell Hysteresis.
        /// </summary>
        internal static string InfoItemEventSettingsSwellHysteresis {
            get {
                return ResourceManager.GetString("InfoItemEventSettingsSwellHysteresis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Swell LN Threshold.
        /// </summary>
        internal static string InfoItemEventSettingsSwellLNThreshold {
            get {
                return ResourceManager.GetString("InfoItemEventSettingsSwellLNThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Swell NG Threshold.
        /// </summary>
        internal static string InfoItemEventSettingsSwellNGThreshold {
            get {
                return ResourceManager.GetString("InfoItemEventSettingsSwellNGThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Swell Threshold.
        /// </summary>
        internal static string InfoItemEventSettingsSwellThreshold {
            get {
                return ResourceManager.GetString("InfoItemEventSettingsSwellThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transient LN Threshold.
        /// </summary>
        internal static string InfoItemEventSettingsTransLNThreshold {
            get {
                return ResourceManager.GetString("InfoItemEventSettingsTransLNThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transient NG Threshold.
        /// </summary>
        internal static string InfoItemEventSettingsTransNGThreshold {
            get {
                return ResourceManager.GetString("InfoItemEventSettingsTransNGThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position.
        /// </summary>
        internal static string InfoItemGpsPosition {
            get {
                return ResourceManager.GetString("InfoItemGpsPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected harmonics.
        /// </summary>
        internal static string InfoItemHarmAll {
            get {
                return ResourceManager.GetString("InfoItemHarmAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sub. Harmon.
        /// </summary>
        internal static string InfoItemHarmIharmAll {
            get {
                return ResourceManager.GetString("InfoItemHarmIharmAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Limited harmonics.
        /// </summary>
        internal static string InfoItemHarmLimited {
            get {
                return ResourceManager.GetString("InfoItemHarmLimited", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inrush Interval.
        /// </summary>
        internal static string InfoItemInrushInterval {
            get {
                return ResourceManager.GetString("InfoItemInrushInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inrush Trigger Detected.
        /// </summary>
        internal static string InfoItemInrushTriggerDetected {
            get {
                return ResourceManager.GetString("InfoItemInrushTriggerDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inrush Trigger Direction.
        /// </summary>
        internal static string InfoItemInrushTriggerDirection {
            get {
                return ResourceManager.GetString("InfoItemInrushTriggerDirection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inrush Trigger Level.
        /// </summary>
        internal static string InfoItemInrushTriggerLevel {
            get {
                return ResourceManager.GetString("InfoItemInrushTriggerLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inrush Trigger Level I.
        /// </summary>
        internal static string InfoItemInrushTriggerLevelI123 {
            get {
                return ResourceManager.GetString("InfoItemInrushTriggerLevelI123", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inrush Trigger Level In.
        /// </summary>
        internal static string InfoItemInrushTriggerLevelIN {
            get {
                return ResourceManager.GetString("InfoItemInrushTriggerLevelIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inrush Trigger Level U.
        /// </summary>
        internal static string InfoItemInrushTriggerLevelU {
            get {
                return ResourceManager.GetString("InfoItemInrushTriggerLevelU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inrush Trigger Source.
        /// </summary>
        internal static string InfoItemInrushTriggerSource {
            get {
                return ResourceManager.GetString("InfoItemInrushTriggerSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Model.
        /// </summary>
        internal static string InfoItemInstrumentModel {
            get {
                return ResourceManager.GetString("InfoItemInstrumentModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial Number.
        /// </summary>
        internal static string InfoItemInstrumentSerial {
            get {
                return ResourceManager.GetString("InfoItemInstrumentSerial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Rating.
        /// </summary>
        internal static string InfoItemInstrumentUserData {
            get {
                return ResourceManager.GetString("InfoItemInstrumentUserData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        internal static string InfoItemInstrumentVersion {
            get {
                return ResourceManager.GetString("InfoItemInstrumentVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interrupt Intervals.
        /// </summary>
        internal static string InfoItemInterruptIntervals {
            get {
                return ResourceManager.GetString("InfoItemInterruptIntervals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interval Duration.
        /// </summary>
        internal static string InfoItemIntervalDuration {
            get {
                return ResourceManager.GetString("InfoItemIntervalDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measured Value.
        /// </summary>
        internal static string InfoItemMaxMeasValue {
            get {
                return ResourceManager.GetString("InfoItemMaxMeasValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alarm Capture.
        /// </summary>
        internal static string InfoItemMeasSettingsAlarmCapture {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsAlarmCapture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection.
        /// </summary>
        internal static string InfoItemMeasSettingsConnection {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current Direction.
        /// </summary>
        internal static string InfoItemMeasSettingsCurrentDirection {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsCurrentDirection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Events Capture.
        /// </summary>
        internal static string InfoItemMeasSettingsEventsCapture {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsEventsCapture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frequency.
        /// </summary>
        internal static string InfoItemMeasSettingsFrequency {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsFrequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frequency Sync.
        /// </summary>
        internal static string InfoItemMeasSettingsFrequencySync {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsFrequencySync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Harm. Capture.
        /// </summary>
        internal static string InfoItemMeasSettingsHarmCapture {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsHarmCapture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clamp I123.
        /// </summary>
        internal static string InfoItemMeasSettingsI123Clamp {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsI123Clamp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clamp In.
        /// </summary>
        internal static string InfoItemMeasSettingsInClamp {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsInClamp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inrush Capture.
        /// </summary>
        internal static string InfoItemMeasSettingsInrushCapture {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsInrushCapture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nominal Voltage.
        /// </summary>
        internal static string InfoItemMeasSettingsNominalVoltage {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsNominalVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile.
        /// </summary>
        internal static string InfoItemMeasSettingsProfile {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PT Clamp Type.
        /// </summary>
        internal static string InfoItemMeasSettingsPTransformer {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsPTransformer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PT Clamp Connection.
        /// </summary>
        internal static string InfoItemMeasSettingsPTransformerConn {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsPTransformerConn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RVC Capture.
        /// </summary>
        internal static string InfoItemMeasSettingsRvcCapture {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsRvcCapture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Signalling Capture.
        /// </summary>
        internal static string InfoItemMeasSettingsSignallingCapture {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsSignallingCapture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transient Capture.
        /// </summary>
        internal static string InfoItemMeasSettingsTransientCapture {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsTransientCapture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to U Range.
        /// </summary>
        internal static string InfoItemMeasSettingsUrange {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsUrange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VS Record Type.
        /// </summary>
        internal static string InfoItemMeasSettingsVSRecordType {
            get {
                return ResourceManager.GetString("InfoItemMeasSettingsVSRecordType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customer.
        /// </summary>
        internal static string InfoItemMiscCustomer {
            get {
                return ResourceManager.GetString("InfoItemMiscCustomer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download Time.
        /// </summary>
        internal static string InfoItemMiscDownloadTime {
            get {
                return ResourceManager.GetString("InfoItemMiscDownloadTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downloaded By.
        /// </summary>
        internal static string InfoItemMiscDownloadUser {
            get {
                return ResourceManager.GetString("InfoItemMiscDownloadUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View Version.
        /// </summary>
        internal static string InfoItemMiscDownloadVersion {
            get {
                return ResourceManager.GetString("InfoItemMiscDownloadVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows Version.
        /// </summary>
        internal static string InfoItemMiscWindowsVersion {
            get {
                return ResourceManager.GetString("InfoItemMiscWindowsVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of Intervals.
        /// </summary>
        internal static string InfoItemRecNrOfIntervals {
            get {
                return ResourceManager.GetString("InfoItemRecNrOfIntervals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recording Duration.
        /// </summary>
        internal static string InfoItemRecPropDuration {
            get {
                return ResourceManager.GetString("InfoItemRecPropDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Size.
        /// </summary>
        internal static string InfoItemRecPropFileSize {
            get {
                return ResourceManager.GetString("InfoItemRecPropFileSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of Channels.
        /// </summary>
        internal static string InfoItemRecPropNumberOfChannels {
            get {
                return ResourceManager.GetString("InfoItemRecPropNumberOfChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SD Card File Name.
        /// </summary>
        internal static string InfoItemRecPropSDFileName {
            get {
                return ResourceManager.GetString("InfoItemRecPropSDFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Samples per Period.
        /// </summary>
        internal static string InfoItemRecPropSMPL {
            get {
                return ResourceManager.GetString("InfoItemRecPropSMPL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Snapshot Length.
        /// </summary>
        internal static string InfoItemRecPropSnapshotLen {
            get {
                return ResourceManager.GetString("InfoItemRecPropSnapshotLen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Button Press.
        /// </summary>
        internal static string InfoItemRecPropStartButtonPress {
            get {
                return ResourceManager.GetString("InfoItemRecPropStartButtonPress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Cause.
        /// </summary>
        internal static string InfoItemRecPropStartCause {
            get {
                return ResourceManager.GetString("InfoItemRecPropStartCause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Time.
        /// </summary>
        internal static string InfoItemRecPropStartTime {
            get {
                return ResourceManager.GetString("InfoItemRecPropStartTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop Cause.
        /// </summary>
        internal static string InfoItemRecPropStopCause {
            get {
                return ResourceManager.GetString("InfoItemRecPropStopCause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop Time.
        /// </summary>
        internal static string InfoItemRecPropStopTime {
            get {
                return ResourceManager.GetString("InfoItemRecPropStopTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rubbish/Skipped Intervals.
        /// </summary>
        internal static string InfoItemRubbishIntervals {
            get {
                return ResourceManager.GetString("InfoItemRubbishIntervals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RVC Hysteresis.
        /// </summary>
        internal static string InfoItemRvcSettingsHysteresis {
            get {
                return ResourceManager.GetString("InfoItemRvcSettingsHysteresis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RVC Threshold.
        /// </summary>
        internal static string InfoItemRvcSettingsThreshold {
            get {
                return ResourceManager.GetString("InfoItemRvcSettingsThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duration [periods].
        /// </summary>
        internal static string InfoItemSignallingSettingsDuration {
            get {
                return ResourceManager.GetString("InfoItemSignallingSettingsDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frequency I.
        /// </summary>
        internal static string InfoItemSignallingSettingsFrequency1 {
            get {
                return ResourceManager.GetString("InfoItemSignallingSettingsFrequency1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frequency II.
        /// </summary>
        internal static string InfoItemSignallingSettingsFrequency2 {
            get {
                return ResourceManager.GetString("InfoItemSignallingSettingsFrequency2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Threshold.
        /// </summary>
        internal static string InfoItemSignallingSettingsThreshold {
            get {
                return ResourceManager.GetString("InfoItemSignallingSettingsThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trigger Condition.
        /// </summary>
        internal static string InfoItemWfTriggerCondition {
            get {
                return ResourceManager.GetString("InfoItemWfTriggerCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trigger Date.
        /// </summary>
        internal static string InfoItemWfTriggerDate {
            get {
                return ResourceManager.GetString("InfoItemWfTriggerDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum Value.
        /// </summary>
        internal static string InfoItemWfTriggerMaximumValue {
            get {
                return ResourceManager.GetString("InfoItemWfTriggerMaximumValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trigger Slope.
        /// </summary>
        internal static string InfoItemWfTriggerSlope {
            get {
                return ResourceManager.GetString("InfoItemWfTriggerSlope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trigger Source.
        /// </summary>
        internal static string InfoItemWfTriggerSource {
            get {
                return ResourceManager.GetString("InfoItemWfTriggerSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trigger Threshold.
        /// </summary>
        internal static string InfoItemWfTriggerThreshold {
            get {
                return ResourceManager.GetString("InfoItemWfTriggerThreshold", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        internal static string InfoItemWfTriggerValue {
            get {
                return ResourceManager.GetString("InfoItemWfTriggerValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inrush.
        /// </summary>
        internal static string InrushGroup {
            get {
                return ResourceManager.GetString("InrushGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inrush.
        /// </summary>
        internal static string InrushTable {
            get {
                return ResourceManager.GetString("InrushTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Both.
        /// </summary>
        internal static string InrushTriggerDirectionBoth {
            get {
                return ResourceManager.GetString("InrushTriggerDirectionBoth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fall.
        /// </summary>
        internal static string InrushTriggerDirectionFall {
            get {
                return ResourceManager.GetString("InrushTriggerDirectionFall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        internal static string InrushTriggerDirectionNone {
            get {
                return ResourceManager.GetString("InrushTriggerDirectionNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rise.
        /// </summary>
        internal static string InrushTriggerDirectionRise {
            get {
                return ResourceManager.GetString("InrushTriggerDirectionRise", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disabled.
        /// </summary>
        internal static string InrushTypeSignallingDisabled {
            get {
                return ResourceManager.GetString("InrushTypeSignallingDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabled.
        /// </summary>
        internal static string InrushTypeSignallingEnabled {
            get {
                return ResourceManager.GetString("InrushTypeSignallingEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inrush X.t.
        /// </summary>
        internal static string InrushXtGroup {
            get {
                return ResourceManager.GetString("InrushXtGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration.
        /// </summary>
        internal static string InstConfig {
            get {
                return ResourceManager.GetString("InstConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User has to enter valid info (.RTF extension).
        /// </summary>
        internal static string InstEnterValidInfoMessage {
            get {
                return ResourceManager.GetString("InstEnterValidInfoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Information is not valid.
        /// </summary>
        internal static string InstEnterValidInfoTitle {
            get {
                return ResourceManager.GetString("InstEnterValidInfoTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Elsalix.
        /// </summary>
        internal static string InstrumentCompany {
            get {
                return ResourceManager.GetString("InstrumentCompany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        internal static string InstrumentDescription {
            get {
                return ResourceManager.GetString("InstrumentDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The instrument with the selected serial number is not up to date. Updating the software on the instrument might be necessary for correct online view operation or to read the results stored in its memory. Do you wish to continue with online view?.
        /// </summary>
        internal static string InstrumentDoesNotSupportOnlineViewMessage {
            get {
                return ResourceManager.GetString("InstrumentDoesNotSupportOnlineViewMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Software on the instrument with the selected serial number is not up to date.
        /// </summary>
        internal static string InstrumentDoesNotSupportOnlineViewTitle {
            get {
                return ResourceManager.GetString("InstrumentDoesNotSupportOnlineViewTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A.
        /// </summary>
        internal static string InstrumentFamilyPowerQ {
            get {
                return ResourceManager.GetString("InstrumentFamilyPowerQ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ZA.
        /// </summary>
        internal static string InstrumentFamilyPowerQ4 {
            get {
                return ResourceManager.GetString("InstrumentFamilyPowerQ4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ZD.
        /// </summary>
        internal static string InstrumentFamilyPowerQ4New {
            get {
                return ResourceManager.GetString("InstrumentFamilyPowerQ4New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ZB.
        /// </summary>
        internal static string InstrumentFamilyPowerQ4Plus {
            get {
                return ResourceManager.GetString("InstrumentFamilyPowerQ4Plus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ZC.
        /// </summary>
        internal static string InstrumentFamilyPowerQ4U {
            get {
                return ResourceManager.GetString("InstrumentFamilyPowerQ4U", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to X.
        /// </summary>
        internal static string InstrumentFamilyPowerQPlus {
            get {
                return ResourceManager.GetString("InstrumentFamilyPowerQPlus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XD.
        /// </summary>
        internal static string InstrumentFamilyPowerQPlusNew {
            get {
                return ResourceManager.GetString("InstrumentFamilyPowerQPlusNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E.
        /// </summary>
        internal static string InstrumentFamilyPowerQPlusPlus {
            get {
                return ResourceManager.GetString("InstrumentFamilyPowerQPlusPlus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        internal static string InstrumentFamilyUnknown {
            get {
                return ResourceManager.GetString("InstrumentFamilyUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Volt Tracker.
        /// </summary>
        internal static string InstrumentFamilyVoltScanner {
            get {
                return ResourceManager.GetString("InstrumentFamilyVoltScanner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware.
        /// </summary>
        internal static string InstrumentFirmware {
            get {
                return ResourceManager.GetString("InstrumentFirmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hardware.
        /// </summary>
        internal static string InstrumentHardware {
            get {
                return ResourceManager.GetString("InstrumentHardware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hardware/Firmware.
        /// </summary>
        internal static string InstrumentHardwareFirmware {
            get {
                return ResourceManager.GetString("InstrumentHardwareFirmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instrument &apos;{0}&apos; is connected.
        /// </summary>
        internal static string InstrumentIsConnected {
            get {
                return ResourceManager.GetString("InstrumentIsConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Model.
        /// </summary>
        internal static string InstrumentModel {
            get {
                return ResourceManager.GetString("InstrumentModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Build number.
        /// </summary>
        internal static string InstrumentPropertiesBuildNumber {
            get {
                return ResourceManager.GetString("InstrumentPropertiesBuildNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A six-digit number uniquely identifying a version or build number.
        /// </summary>
        internal static string InstrumentPropertiesBuildNumberDescription {
            get {
                return ResourceManager.GetString("InstrumentPropertiesBuildNumberDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Company.
        /// </summary>
        internal static string InstrumentPropertiesCompany {
            get {
                return ResourceManager.GetString("InstrumentPropertiesCompany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The company name associated with the file fersion.
        /// </summary>
        internal static string InstrumentPropertiesCompanyDescription {
            get {
                return ResourceManager.GetString("InstrumentPropertiesCompanyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date created.
        /// </summary>
        internal static string InstrumentPropertiesDateManufactured {
            get {
                return ResourceManager.GetString("InstrumentPropertiesDateManufactured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The date on which the version data set information was last changed.
        /// </summary>
        internal static string InstrumentPropertiesDateManufacturedDescription {
            get {
                return ResourceManager.GetString("InstrumentPropertiesDateManufacturedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Family.
        /// </summary>
        internal static string InstrumentPropertiesFamily {
            get {
                return ResourceManager.GetString("InstrumentPropertiesFamily", resourceCulture);
            }
        }
    }
}
