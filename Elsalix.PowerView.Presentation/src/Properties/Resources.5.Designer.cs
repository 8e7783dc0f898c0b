namespace Elsalix.PowerView.Presentation.Properties {
    internal partial class Resources {

        internal static string NodeGroupApparentPE {
            get {
                return ResourceManager.GetString("NodeGroupApparentPE", resourceCulture);
            }
        }
        
        internal static string NodeGroupCombined {
            get {
                return ResourceManager.GetString("NodeGroupCombined", resourceCulture);
            }
        }
        
        internal static string NodeGroupDisplacementFactor {
            get {
                return ResourceManager.GetString("NodeGroupDisplacementFactor", resourceCulture);
            }
        }
        
        internal static string NodeGroupFundamental {
            get {
                return ResourceManager.GetString("NodeGroupFundamental", resourceCulture);
            }
        }
        
        internal static string NodeGroupHarmonic {
            get {
                return ResourceManager.GetString("NodeGroupHarmonic", resourceCulture);
            }
        }
        
        internal static string NodeGroupHarmonicHP {
            get {
                return ResourceManager.GetString("NodeGroupHarmonicHP", resourceCulture);
            }
        }
        
        internal static string NodeGroupHarmTHD {
            get {
                return ResourceManager.GetString("NodeGroupHarmTHD", resourceCulture);
            }
        }
        
        internal static string NodeGroupInterHarmTHD {
            get {
                return ResourceManager.GetString("NodeGroupInterHarmTHD", resourceCulture);
            }
        }
        
        internal static string NodeGroupNonFundamental {
            get {
                return ResourceManager.GetString("NodeGroupNonFundamental", resourceCulture);
            }
        }
        
        internal static string NodeGroupOther {
            get {
                return ResourceManager.GetString("NodeGroupOther", resourceCulture);
            }
        }
        
        internal static string NodeGroupPowerEnergy {
            get {
                return ResourceManager.GetString("NodeGroupPowerEnergy", resourceCulture);
            }
        }
        
        internal static string NodeGroupPowerFactor {
            get {
                return ResourceManager.GetString("NodeGroupPowerFactor", resourceCulture);
            }
        }
        
        internal static string NodeGroupPowerHarmonics {
            get {
                return ResourceManager.GetString("NodeGroupPowerHarmonics", resourceCulture);
            }
        }
        
        internal static string NodeGroupReactivePE {
            get {
                return ResourceManager.GetString("NodeGroupReactivePE", resourceCulture);
            }
        }
        
        internal static string NodeGroupSignaling {
            get {
                return ResourceManager.GetString("NodeGroupSignaling", resourceCulture);
            }
        }
        
        internal static string NodeGroupSymmetry {
            get {
                return ResourceManager.GetString("NodeGroupSymmetry", resourceCulture);
            }
        }
        
        internal static string NodeGroupTangens {
            get {
                return ResourceManager.GetString("NodeGroupTangens", resourceCulture);
            }
        }
        
        internal static string NodeGroupUIf {
            get {
                return ResourceManager.GetString("NodeGroupUIf", resourceCulture);
            }
        }
        
        internal static string NodeGroupViewSnapshots {
            get {
                return ResourceManager.GetString("NodeGroupViewSnapshots", resourceCulture);
            }
        }
        
        internal static string NominalVoltageWontFit {
            get {
                return ResourceManager.GetString("NominalVoltageWontFit", resourceCulture);
            }
        }
        
        internal static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        internal static string NonExistentUifRecord {
            get {
                return ResourceManager.GetString("NonExistentUifRecord", resourceCulture);
            }
        }
        
        internal static string NoPortsFound {
            get {
                return ResourceManager.GetString("NoPortsFound", resourceCulture);
            }
        }
        
        internal static string Normal {
            get {
                return ResourceManager.GetString("Normal", resourceCulture);
            }
        }
        
        internal static string NormalizedThreshold {
            get {
                return ResourceManager.GetString("NormalizedThreshold", resourceCulture);
            }
        }
        
        internal static string NoSyncConnectionSystems {
            get {
                return ResourceManager.GetString("NoSyncConnectionSystems", resourceCulture);
            }
        }
        
        internal static string NotApplicable {
            get {
                return ResourceManager.GetString("NotApplicable", resourceCulture);
            }
        }
        
        internal static string NotAvailable {
            get {
                return ResourceManager.GetString("NotAvailable", resourceCulture);
            }
        }
        
        internal static string NotifyWrongConnTypeMessage {
            get {
                return ResourceManager.GetString("NotifyWrongConnTypeMessage", resourceCulture);
            }
        }
        
        internal static string NotifyWrongConnTypeTitle {
            get {
                return ResourceManager.GetString("NotifyWrongConnTypeTitle", resourceCulture);
            }
        }
        
        internal static string NotMeasured {
            get {
                return ResourceManager.GetString("NotMeasured", resourceCulture);
            }
        }
        
        internal static string NotSupportedForThisConnectionType {
            get {
                return ResourceManager.GetString("NotSupportedForThisConnectionType", resourceCulture);
            }
        }
        
        internal static string NotSynchronized {
            get {
                return ResourceManager.GetString("NotSynchronized", resourceCulture);
            }
        }
        
        internal static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }
        
        internal static string NumberOfEvents {
            get {
                return ResourceManager.GetString("NumberOfEvents", resourceCulture);
            }
        }
        
        internal static string NumberOfRecordsInSite {
            get {
                return ResourceManager.GetString("NumberOfRecordsInSite", resourceCulture);
            }
        }
        
        internal static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        internal static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        internal static string OrderByStartTime {
            get {
                return ResourceManager.GetString("OrderByStartTime", resourceCulture);
            }
        }
        
        internal static string OriginalTimeChanged {
            get {
                return ResourceManager.GetString("OriginalTimeChanged", resourceCulture);
            }
        }
        
        internal static string EvmenoDataExplorerItem {
            get {
                return ResourceManager.GetString("EvmenoDataExplorerItem", resourceCulture);
            }
        }
        
        internal static string EvmenoReportMenuItem {
            get {
                return ResourceManager.GetString("EvmenoReportMenuItem", resourceCulture);
            }
        }
        
        internal static string Overcurrent {
            get {
                return ResourceManager.GetString("Overcurrent", resourceCulture);
            }
        }
        
        internal static string Overvoltage {
            get {
                return ResourceManager.GetString("Overvoltage", resourceCulture);
            }
        }
        
        internal static string ParserStateBeforeError {
            get {
                return ResourceManager.GetString("ParserStateBeforeError", resourceCulture);
            }
        }
        
        internal static string ParsingErrorCrcFailedDescription {
            get {
                return ResourceManager.GetString("ParsingErrorCrcFailedDescription", resourceCulture);
            }
        }
        
        internal static string ParsingErrorCrcFailedTroubleshooting {
            get {
                return ResourceManager.GetString("ParsingErrorCrcFailedTroubleshooting", resourceCulture);
            }
        }
        
        internal static string ParsingErrorDeleteErrorDescription {
            get {
                return ResourceManager.GetString("ParsingErrorDeleteErrorDescription", resourceCulture);
            }
        }
        
        internal static string ParsingErrorDeserializationFailedDescription {
            get {
                return ResourceManager.GetString("ParsingErrorDeserializationFailedDescription", resourceCulture);
            }
        }
        
        internal static string ParsingErrorInstrumentBusyDescription {
            get {
                return ResourceManager.GetString("ParsingErrorInstrumentBusyDescription", resourceCulture);
            }
        }
        
        internal static string ParsingErrorInstrumentBusyMessage {
            get {
                return ResourceManager.GetString("ParsingErrorInstrumentBusyMessage", resourceCulture);
            }
        }
        
        internal static string ParsingErrorInstrumentBusyTroubleshooting {
            get {
                return ResourceManager.GetString("ParsingErrorInstrumentBusyTroubleshooting", resourceCulture);
            }
        }
        
        internal static string ParsingErrorInstrumentDidNotStopOnRequestDescription {
            get {
                return ResourceManager.GetString("ParsingErrorInstrumentDidNotStopOnRequestDescription", resourceCulture);
            }
        }
        
        internal static string ParsingErrorInstrumentDidNotStopOnRequestTroubleshooting {
            get {
                return ResourceManager.GetString("ParsingErrorInstrumentDidNotStopOnRequestTroubleshooting", resourceCulture);
            }
        }
        
        internal static string ParsingErrorInstrumentEmptyDescription {
            get {
                return ResourceManager.GetString("ParsingErrorInstrumentEmptyDescription", resourceCulture);
            }
        }
        
        internal static string ParsingErrorInstrumentEmptyTroubleshooting {
            get {
                return ResourceManager.GetString("ParsingErrorInstrumentEmptyTroubleshooting", resourceCulture);
            }
        }
        
        internal static string ParsingErrorInstrumentErrDescription {
            get {
                return ResourceManager.GetString("ParsingErrorInstrumentErrDescription", resourceCulture);
            }
        }
        
        internal static string ParsingErrorInstrumentNotSupportedDescription {
            get {
                return ResourceManager.GetString("ParsingErrorInstrumentNotSupportedDescription", resourceCulture);
            }
        }
        
        internal static string ParsingErrorInstrumentNotSupportedTroubleshooting {
            get {
                return ResourceManager.GetString("ParsingErrorInstrumentNotSupportedTroubleshooting", resourceCulture);
            }
        }
        
        internal static string ParsingErrorInvalidDataLengthDescription {
            get {
                return ResourceManager.GetString("ParsingErrorInvalidDataLengthDescription", resourceCulture);
            }
        }
        
        internal static string ParsingErrorLinkNotEstablishedDescription {
            get {
                return ResourceManager.GetString("ParsingErrorLinkNotEstablishedDescription", resourceCulture);
            }
        }
        
        internal static string ParsingErrorLinkNotEstablishedTroubleshooting {
            get {
                return ResourceManager.GetString("ParsingErrorLinkNotEstablishedTroubleshooting", resourceCulture);
            }
        }
        
        internal static string ParsingErrorPortBusyDescription {
            get {
                return ResourceManager.GetString("ParsingErrorPortBusyDescription", resourceCulture);
            }
        }
        
        internal static string ParsingErrorPortBusyTroubleshooting {
            get {
                return ResourceManager.GetString("ParsingErrorPortBusyTroubleshooting", resourceCulture);
            }
        }
        
        internal static string ParsingErrorSDCardErrorDescription {
            get {
                return ResourceManager.GetString("ParsingErrorSDCardErrorDescription", resourceCulture);
            }
        }
        
        internal static string ParsingErrorSDCardResetDescription {
            get {
                return ResourceManager.GetString("ParsingErrorSDCardResetDescription", resourceCulture);
            }
        }
        
        internal static string ParsingErrorTimeoutDescription {
            get {
                return ResourceManager.GetString("ParsingErrorTimeoutDescription", resourceCulture);
            }
        }
        
        internal static string ParsingErrorTimeoutTroubleshooting {
            get {
                return ResourceManager.GetString("ParsingErrorTimeoutTroubleshooting", resourceCulture);
            }
        }
        
        internal static string ParsingErrorTransientRecordActiveDescription {
            get {
                return ResourceManager.GetString("ParsingErrorTransientRecordActiveDescription", resourceCulture);
            }
        }
        
        internal static string ParsingErrorUnknownDescription {
            get {
                return ResourceManager.GetString("ParsingErrorUnknownDescription", resourceCulture);
            }
        }
        
        internal static string ParsingErrorUnknownTroubleshooting {
            get {
                return ResourceManager.GetString("ParsingErrorUnknownTroubleshooting", resourceCulture);
            }
        }
        
        internal static string ParsingErrorUnsupportedRecordTypeDescription {
            get {
                return ResourceManager.GetString("ParsingErrorUnsupportedRecordTypeDescription", resourceCulture);
            }
        }
        
        internal static string PercentConsidered {
            get {
                return ResourceManager.GetString("PercentConsidered", resourceCulture);
            }
        }
        
        internal static string PercentOfIntervals {
            get {
                return ResourceManager.GetString("PercentOfIntervals", resourceCulture);
            }
        }
        
        internal static string PercentOfNominal {
            get {
                return ResourceManager.GetString("PercentOfNominal", resourceCulture);
            }
        }
        
        internal static string Periodics {
            get {
                return ResourceManager.GetString("Periodics", resourceCulture);
            }
        }
        
        internal static string Phase {
            get {
                return ResourceManager.GetString("Phase", resourceCulture);
            }
        }
        
        internal static string Phase0 {
            get {
                return ResourceManager.GetString("Phase0", resourceCulture);
            }
        }
        
        internal static string Phase1 {
            get {
                return ResourceManager.GetString("Phase1", resourceCulture);
            }
        }
        
        internal static string Phase2 {
            get {
                return ResourceManager.GetString("Phase2", resourceCulture);
            }
        }
        
        internal static string Phase3 {
            get {
                return ResourceManager.GetString("Phase3", resourceCulture);
            }
        }
        
        internal static string PhaseDescription {
            get {
                return ResourceManager.GetString("PhaseDescription", resourceCulture);
            }
        }
        
        internal static string PhaseDiagram {
            get {
                return ResourceManager.GetString("PhaseDiagram", resourceCulture);
            }
        }
        
        internal static string PhaseNeutralDescription {
            get {
                return ResourceManager.GetString("PhaseNeutralDescription", resourceCulture);
            }
        }
        
        internal static string PhaseNo {
            get {
                return ResourceManager.GetString("PhaseNo", resourceCulture);
            }
        }
        
        internal static string PhaseType {
            get {
                return ResourceManager.GetString("PhaseType", resourceCulture);
            }
        }
        
        internal static string PhaseTypeLine {
            get {
                return ResourceManager.GetString("PhaseTypeLine", resourceCulture);
            }
        }
        
        internal static string PhaseTypePhase {
            get {
                return ResourceManager.GetString("PhaseTypePhase", resourceCulture);
            }
        }
        
        internal static string PhaseTypeTotals {
            get {
                return ResourceManager.GetString("PhaseTypeTotals", resourceCulture);
            }
        }
        
        internal static string PhaseVoltage1 {
            get {
                return ResourceManager.GetString("PhaseVoltage1", resourceCulture);
            }
        }
        
        internal static string PhaseVoltage2 {
            get {
                return ResourceManager.GetString("PhaseVoltage2", resourceCulture);
            }
        }
        
        internal static string PhaseVoltage3 {
            get {
                return ResourceManager.GetString("PhaseVoltage3", resourceCulture);
            }
        }
        
        internal static string PhaseWiringAron {
            get {
                return ResourceManager.GetString("PhaseWiringAron", resourceCulture);
            }
        }
        
        internal static string PhaseWiringFourWire {
            get {
                return ResourceManager.GetString("PhaseWiringFourWire", resourceCulture);
            }
        }
        
        internal static string PhaseWiringInverter1W {
            get {
                return ResourceManager.GetString("PhaseWiringInverter1W", resourceCulture);
            }
        }
        
        internal static string PhaseWiringInverter3W {
            get {
                return ResourceManager.GetString("PhaseWiringInverter3W", resourceCulture);
            }
        }
        
        internal static string PhaseWiringOneWire {
            get {
                return ResourceManager.GetString("PhaseWiringOneWire", resourceCulture);
            }
        }
        
        internal static string PhaseWiringThreeWire {
            get {
                return ResourceManager.GetString("PhaseWiringThreeWire", resourceCulture);
            }
        }
        
        internal static string PhaseWiringTwoWire {
            get {
                return ResourceManager.GetString("PhaseWiringTwoWire", resourceCulture);
            }
        }
        
        internal static string PhaseWiringUnknown {
            get {
                return ResourceManager.GetString("PhaseWiringUnknown", resourceCulture);
            }
        }
        
        internal static string Phone {
            get {
                return ResourceManager.GetString("Phone", resourceCulture);
            }
        }
        
        internal static string PhoneNumber {
            get {
                return ResourceManager.GetString("PhoneNumber", resourceCulture);
            }
        }
        
        internal static string PleaseWait {
            get {
                return ResourceManager.GetString("PleaseWait", resourceCulture);
            }
        }
        
        internal static string PngFiles {
            get {
                return ResourceManager.GetString("PngFiles", resourceCulture);
            }
        }
        
        internal static string PortForwardedSuccessfully {
            get {
                return ResourceManager.GetString("PortForwardedSuccessfully", resourceCulture);
            }
        }
        
        internal static string PortIsOpen {
            get {
                return ResourceManager.GetString("PortIsOpen", resourceCulture);
            }
        }
        
        internal static string PortNotForwardedSuccessfully {
            get {
                return ResourceManager.GetString("PortNotForwardedSuccessfully", resourceCulture);
            }
        }
        
        internal static string Positive {
            get {
                return ResourceManager.GetString("Positive", resourceCulture);
            }
        }
        
        internal static string PowerInverter {
            get {
                return ResourceManager.GetString("PowerInverter", resourceCulture);
            }
        }
        
        internal static string PowerMeasurementMethod {
            get {
                return ResourceManager.GetString("PowerMeasurementMethod", resourceCulture);
            }
        }
        
        internal static string PQStandardCHINESE {
            get {
                return ResourceManager.GetString("PQStandardCHINESE", resourceCulture);
            }
        }
        
        internal static string PQStandardEN_50160 {
            get {
                return ResourceManager.GetString("PQStandardEN_50160", resourceCulture);
            }
        }
        
        internal static string PQStandardGOST_P_54149_2010 {
            get {
                return ResourceManager.GetString("PQStandardGOST_P_54149_2010", resourceCulture);
            }
        }
        
        internal static string PQStandardEVMENO {
            get {
                return ResourceManager.GetString("PQStandardEVMENO", resourceCulture);
            }
        }
        
        internal static string PQStandardUnknown {
            get {
                return ResourceManager.GetString("PQStandardUnknown", resourceCulture);
            }
        }
        
        internal static string Pretrigger {
            get {
                return ResourceManager.GetString("Pretrigger", resourceCulture);
            }
        }
        
        internal static string PreviewEventDetails {
            get {
                return ResourceManager.GetString("PreviewEventDetails", resourceCulture);
            }
        }
        
        internal static string PrintSelectSomeDataMsg {
            get {
                return ResourceManager.GetString("PrintSelectSomeDataMsg", resourceCulture);
            }
        }
        
        internal static string PrintSelectSomeDataTitle {
            get {
                return ResourceManager.GetString("PrintSelectSomeDataTitle", resourceCulture);
            }
        }
        
        internal static string Processing {
            get {
                return ResourceManager.GetString("Processing", resourceCulture);
            }
        }
        
        internal static string ProfileDefault {
            get {
                return ResourceManager.GetString("ProfileDefault", resourceCulture);
            }
        }
        
        internal static string ProfileValvatec {
            get {
                return ResourceManager.GetString("ProfileValvatec", resourceCulture);
            }
        }
        
        internal static string ProfileValvatec31Phase {
            get {
                return ResourceManager.GetString("ProfileValvatec31Phase", resourceCulture);
            }
        }
        
        internal static string ProfileValvatec33Phase {
            get {
                return ResourceManager.GetString("ProfileValvatec33Phase", resourceCulture);
            }
        }
        
        internal static string ProfileBrisatec {
            get {
                return ResourceManager.GetString("ProfileBrisatec", resourceCulture);
            }
        }
        
        internal static string ProfileLimited {
            get {
                return ResourceManager.GetString("ProfileLimited", resourceCulture);
            }
        }
        
        internal static string ProfileStandard {
            get {
                return ResourceManager.GetString("ProfileStandard", resourceCulture);
            }
        }
        
        internal static string PropertyActualMeasurementData {
            get {
                return ResourceManager.GetString("PropertyActualMeasurementData", resourceCulture);
            }
        }
        
        internal static string PropertyActualMeasurementDataDescription {
            get {
                return ResourceManager.GetString("PropertyActualMeasurementDataDescription", resourceCulture);
            }
        }
        
        internal static string PropertyCategoryBasicInfo {
            get {
                return ResourceManager.GetString("PropertyCategoryBasicInfo", resourceCulture);
            }
        }
        
        internal static string PropertyCategoryBasicTypeInfo {
            get {
                return ResourceManager.GetString("PropertyCategoryBasicTypeInfo", resourceCulture);
            }
        }
        
        internal static string PropertyCategoryConversionConstants {
            get {
                return ResourceManager.GetString("PropertyCategoryConversionConstants", resourceCulture);
            }
        }
        
        internal static string PropertyCategoryCustomer {
            get {
                return ResourceManager.GetString("PropertyCategoryCustomer", resourceCulture);
            }
        }
        
        internal static string PropertyCategoryDetailedInfo {
            get {
                return ResourceManager.GetString("PropertyCategoryDetailedInfo", resourceCulture);
            }
        }
        
        internal static string PropertyCategoryEventDetails {
            get {
                return ResourceManager.GetString("PropertyCategoryEventDetails", resourceCulture);
            }
        }
        
        internal static string PropertyCategoryEventSettings {
            get {
                return ResourceManager.GetString("PropertyCategoryEventSettings", resourceCulture);
            }
        }
        
        internal static string PropertyCategoryEventTimes {
            get {
                return ResourceManager.GetString("PropertyCategoryEventTimes", resourceCulture);
            }
        }
        
        internal static string PropertyCategoryInstrumentDefinition {
            get {
                return ResourceManager.GetString("PropertyCategoryInstrumentDefinition", resourceCulture);
            }
        }
        
        internal static string PropertyCategoryMeasurementSettings {
            get {
                return ResourceManager.GetString("PropertyCategoryMeasurementSettings", resourceCulture);
            }
        }
        
        internal static string PropertyCategoryMisc {
            get {
                return ResourceManager.GetString("PropertyCategoryMisc", resourceCulture);
            }
        }
        
        internal static string PropertyCategoryQuantityInfo {
            get {
                return ResourceManager.GetString("PropertyCategoryQuantityInfo", resourceCulture);
            }
        }
        
        internal static string PropertyCategoryRecordTimes {
            get {
                return ResourceManager.GetString("PropertyCategoryRecordTimes", resourceCulture);
            }
        }
        
        internal static string PropertyCategoryTimeAxisData {
            get {
                return ResourceManager.GetString("PropertyCategoryTimeAxisData", resourceCulture);
            }
        }
        
        internal static string PropertyGain {
            get {
                return ResourceManager.GetString("PropertyGain", resourceCulture);
            }
        }
        
        internal static string PropertyGainDescription {
            get {
                return ResourceManager.GetString("PropertyGainDescription", resourceCulture);
            }
        }
        
        internal static string PropertyID {
            get {
                return ResourceManager.GetString("PropertyID", resourceCulture);
            }
        }
        
        internal static string PropertyIDDescription {
            get {
                return ResourceManager.GetString("PropertyIDDescription", resourceCulture);
            }
        }
        
        internal static string PropertyIsSingleHarmonic {
            get {
                return ResourceManager.GetString("PropertyIsSingleHarmonic", resourceCulture);
            }
        }
        
        internal static string PropertyIsSingleHarmonicDescription {
            get {
                return ResourceManager.GetString("PropertyIsSingleHarmonicDescription", resourceCulture);
            }
        }
        
        internal static string PropertyName {
            get {
                return ResourceManager.GetString("PropertyName", resourceCulture);
            }
        }
        
        internal static string PropertyNameDescription {
            get {
                return ResourceManager.GetString("PropertyNameDescription", resourceCulture);
            }
        }
        
        internal static string PropertyNoiseCorrection {
            get {
                return ResourceManager.GetString("PropertyNoiseCorrection", resourceCulture);
            }
        }
        
        internal static string PropertyNoiseCorrectionDescription {
            get {
                return ResourceManager.GetString("PropertyNoiseCorrectionDescription", resourceCulture);
            }
        }
        
        internal static string PropertyOffset {
            get {
                return ResourceManager.GetString("PropertyOffset", resourceCulture);
            }
        }
        
        internal static string PropertyOffsetDescription {
            get {
                return ResourceManager.GetString("PropertyOffsetDescription", resourceCulture);
            }
        }
        
        internal static string PropertyPhaseType {
            get {
                return ResourceManager.GetString("PropertyPhaseType", resourceCulture);
            }
        }
        
        internal static string PropertyPhaseTypeDescription {
            get {
                return ResourceManager.GetString("PropertyPhaseTypeDescription", resourceCulture);
            }
        }
        
        internal static string PropertyQuantityCategory {
            get {
                return ResourceManager.GetString("PropertyQuantityCategory", resourceCulture);
            }
        }
        
        internal static string PropertyQuantityCategoryDescription {
            get {
                return ResourceManager.GetString("PropertyQuantityCategoryDescription", resourceCulture);
            }
        }
        
        internal static string PropertyQuantityType {
            get {
                return ResourceManager.GetString("PropertyQuantityType", resourceCulture);
            }
        }
        
        internal static string PropertyQuantityTypeDescription {
            get {
                return ResourceManager.GetString("PropertyQuantityTypeDescription", resourceCulture);
            }
        }
        
        internal static string PropertyUnit {
            get {
                return ResourceManager.GetString("PropertyUnit", resourceCulture);
            }
        }
        
        internal static string PropertyUnitDescription {
            get {
                return ResourceManager.GetString("PropertyUnitDescription", resourceCulture);
            }
        }
        
        internal static string PropertyUnitPrefix {
            get {
                return ResourceManager.GetString("PropertyUnitPrefix", resourceCulture);
            }
        }
        
        internal static string PropertyUnitPrefixDescription {
            get {
                return ResourceManager.GetString("PropertyUnitPrefixDescription", resourceCulture);
            }
        }
        
        internal static string ProxyTypeAutomatic {
            get {
                return ResourceManager.GetString("ProxyTypeAutomatic", resourceCulture);
            }
        }
        
        internal static string ProxyTypeHTTPS {
            get {
                return ResourceManager.GetString("ProxyTypeHTTPS", resourceCulture);
            }
        }
        
        internal static string ProxyTypeNoProxy {
            get {
                return ResourceManager.GetString("ProxyTypeNoProxy", resourceCulture);
            }
        }
        
        internal static string ProxyTypeSOCKS4 {
            get {
                return ResourceManager.GetString("ProxyTypeSOCKS4", resourceCulture);
            }
        }
        
        internal static string ProxyTypeSOCKS5 {
            get {
                return ResourceManager.GetString("ProxyTypeSOCKS5", resourceCulture);
            }
        }
        
        internal static string PVSlopeANY {
            get {
                return ResourceManager.GetString("PVSlopeANY", resourceCulture);
            }
        }
        
        internal static string PVSlopeFALL {
            get {
                return ResourceManager.GetString("PVSlopeFALL", resourceCulture);
            }
        }
        
        internal static string PVSlopeNONE {
            get {
                return ResourceManager.GetString("PVSlopeNONE", resourceCulture);
            }
        }
        
        internal static string PVSlopeRISE {
            get {
                return ResourceManager.GetString("PVSlopeRISE", resourceCulture);
            }
        }
        
        internal static string PVTriggerSourceALARMS {
            get {
                return ResourceManager.GetString("PVTriggerSourceALARMS", resourceCulture);
            }
        }
        
        internal static string PVTriggerSourceENVELOPE {
            get {
                return ResourceManager.GetString("PVTriggerSourceENVELOPE", resourceCulture);
            }
        }
        
        internal static string PVTriggerSourceENVELOPEI {
            get {
                return ResourceManager.GetString("PVTriggerSourceENVELOPEI", resourceCulture);
            }
        }
        
        internal static string PVTriggerSourceENVELOPEU {
            get {
                return ResourceManager.GetString("PVTriggerSourceENVELOPEU", resourceCulture);
            }
        }
        
        internal static string PVTriggerSourceEVENTS {
            get {
                return ResourceManager.GetString("PVTriggerSourceEVENTS", resourceCulture);
            }
        }
        
        internal static string PVTriggerSourceEVENTSALARMS {
            get {
                return ResourceManager.GetString("PVTriggerSourceEVENTSALARMS", resourceCulture);
            }
        }
        
        internal static string PVTriggerSourceINTERVAL {
            get {
                return ResourceManager.GetString("PVTriggerSourceINTERVAL", resourceCulture);
            }
        }
        
        internal static string PVTriggerSourceLEVEL {
            get {
                return ResourceManager.GetString("PVTriggerSourceLEVEL", resourceCulture);
            }
        }
        
        internal static string PVTriggerSourceLEVELI {
            get {
                return ResourceManager.GetString("PVTriggerSourceLEVELI", resourceCulture);
            }
        }
        
        internal static string PVTriggerSourceLEVELU {
            get {
                return ResourceManager.GetString("PVTriggerSourceLEVELU", resourceCulture);
            }
        }
        
        internal static string PVTriggerSourceMANUAL {
            get {
                return ResourceManager.GetString("PVTriggerSourceMANUAL", resourceCulture);
            }
        }
        
        internal static string QCategoryCrestFactor {
            get {
                return ResourceManager.GetString("QCategoryCrestFactor", resourceCulture);
            }
        }
        
        internal static string QCategoryCurrent {
            get {
                return ResourceManager.GetString("QCategoryCurrent", resourceCulture);
            }
        }
        
        internal static string QCategoryDateTime {
            get {
                return ResourceManager.GetString("QCategoryDateTime", resourceCulture);
            }
        }
        
        internal static string QCategoryDisplacementFactor {
            get {
                return ResourceManager.GetString("QCategoryDisplacementFactor", resourceCulture);
            }
        }
        
        internal static string QCategoryEnergy {
            get {
                return ResourceManager.GetString("QCategoryEnergy", resourceCulture);
            }
        }
        
        internal static string QCategoryFlicker {
            get {
                return ResourceManager.GetString("QCategoryFlicker", resourceCulture);
            }
        }
        
        internal static string QCategoryFrequency {
            get {
                return ResourceManager.GetString("QCategoryFrequency", resourceCulture);
            }
        }
        
        internal static string QCategoryNone {
            get {
                return ResourceManager.GetString("QCategoryNone", resourceCulture);
            }
        }
        
        internal static string QCategoryPower {
            get {
                return ResourceManager.GetString("QCategoryPower", resourceCulture);
            }
        }
        
        internal static string QCategoryPowerFactor {
            get {
                return ResourceManager.GetString("QCategoryPowerFactor", resourceCulture);
            }
        }
        
        internal static string QCategorySystem {
            get {
                return ResourceManager.GetString("QCategorySystem", resourceCulture);
            }
        }
        
        internal static string QCategoryTangens {
            get {
                return ResourceManager.GetString("QCategoryTangens", resourceCulture);
            }
        }
        
        internal static string QCategoryTHD {
            get {
                return ResourceManager.GetString("QCategoryTHD", resourceCulture);
            }
        }
        
        internal static string QCategoryUnderOverVoltage {
            get {
                return ResourceManager.GetString("QCategoryUnderOverVoltage", resourceCulture);
            }
        }
        
        internal static string QCategoryUnsymmetry {
            get {
                return ResourceManager.GetString("QCategoryUnsymmetry", resourceCulture);
            }
        }
        
        internal static string QCategoryVoltage {
            get {
                return ResourceManager.GetString("QCategoryVoltage", resourceCulture);
            }
        }
        
        internal static string QSignNegative {
            get {
                return ResourceManager.GetString("QSignNegative", resourceCulture);
            }
        }
        
        internal static string QSignNone {
            get {
                return ResourceManager.GetString("QSignNone", resourceCulture);
            }
        }
        
        internal static string QSignPositive {
            get {
                return ResourceManager.GetString("QSignPositive", resourceCulture);
            }
        }
        
        internal static string QTypeActiveEnergy {
            get {
                return ResourceManager.GetString("QTypeActiveEnergy", resourceCulture);
            }
        }
        
        internal static string QTypeActiveEnergyNegative {
            get {
                return ResourceManager.GetString("QTypeActiveEnergyNegative", resourceCulture);
            }
        }
        
        internal static string QTypeActiveEnergyPositive {
            get {
                return ResourceManager.GetString("QTypeActiveEnergyPositive", resourceCulture);
            }
        }
        
        internal static string QTypeActivePower {
            get {
                return ResourceManager.GetString("QTypeActivePower", resourceCulture);
            }
        }
        
        internal static string QTypeActivePowerNegative {
            get {
                return ResourceManager.GetString("QTypeActivePowerNegative", resourceCulture);
            }
        }
        
        internal static string QTypeActivePowerPositive {
            get {
                return ResourceManager.GetString("QTypeActivePowerPositive", resourceCulture);
            }
        }
        
        internal static string QTypeActivePowerSum {
            get {
                return ResourceManager.GetString("QTypeActivePowerSum", resourceCulture);
            }
        }
        
        internal static string QTypeActivePowerSumNegative {
            get {
                return ResourceManager.GetString("QTypeActivePowerSumNegative", resourceCulture);
            }
        }
    }
}
