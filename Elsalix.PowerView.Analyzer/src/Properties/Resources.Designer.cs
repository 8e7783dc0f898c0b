//------------------------------------------------------------------------------
// Strongly typed access to Properties/Resources.resx (embedded as
// Elsalix.PowerView.Analyzer.Properties.Resources.resources). The images are one shared blank
// placeholder.
//------------------------------------------------------------------------------

namespace Elsalix.PowerView.Analyzer.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("Elsalix.PowerView.Analyzer.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string CancelText => ResourceManager.GetString("CancelText", resourceCulture);

        internal static string OkText => ResourceManager.GetString("OkText", resourceCulture);

        internal static string SettingsProxy => ResourceManager.GetString("SettingsProxy", resourceCulture);

        internal static string SettingsDebug => ResourceManager.GetString("SettingsDebug", resourceCulture);

        internal static string SettingsConnection => ResourceManager.GetString("SettingsConnection", resourceCulture);

        internal static string SettingsEnvironment => ResourceManager.GetString("SettingsEnvironment", resourceCulture);

        internal static string SettingsConfig => ResourceManager.GetString("SettingsConfig", resourceCulture);

        internal static string SettingsDisplay => ResourceManager.GetString("SettingsDisplay", resourceCulture);

        internal static string SettingsTitle => ResourceManager.GetString("SettingsTitle", resourceCulture);

        internal static string DeleteCriteriaText => ResourceManager.GetString("DeleteCriteriaText", resourceCulture);

        internal static string LoadDefaultsForCHINESE => ResourceManager.GetString("LoadDefaultsForCHINESE", resourceCulture);

        internal static string LoadDefaultsForEN50160 => ResourceManager.GetString("LoadDefaultsForEN50160", resourceCulture);

        internal static string LoadDefaultsForGOST3214432145 => ResourceManager.GetString("LoadDefaultsForGOST3214432145", resourceCulture);

        internal static string ReportSavedCriteria => ResourceManager.GetString("ReportSavedCriteria", resourceCulture);

        internal static string DemandCurrentTitle => ResourceManager.GetString("DemandCurrentTitle", resourceCulture);

        internal static string DemandCurrentUseCustom => ResourceManager.GetString("DemandCurrentUseCustom", resourceCulture);

        internal static string DemandCurrentValue => ResourceManager.GetString("DemandCurrentValue", resourceCulture);

        internal static string InverterEfficiencyTitle => ResourceManager.GetString("InverterEfficiencyTitle", resourceCulture);

        internal static string InverterEfficiencyType => ResourceManager.GetString("InverterEfficiencyType", resourceCulture);

        internal static string TransformerDeratingTitle => ResourceManager.GetString("TransformerDeratingTitle", resourceCulture);

        internal static string TransformerDeratingType => ResourceManager.GetString("TransformerDeratingType", resourceCulture);

        internal static string PwhdTitle => ResourceManager.GetString("PwhdTitle", resourceCulture);

        internal static string PwhdHarmonics => ResourceManager.GetString("PwhdHarmonics", resourceCulture);

        internal static string SaveCriteriaTitle => ResourceManager.GetString("SaveCriteriaTitle", resourceCulture);

        internal static string SaveCriteriaName => ResourceManager.GetString("SaveCriteriaName", resourceCulture);

        internal static string SaveCriteriaNameTaken => ResourceManager.GetString("SaveCriteriaNameTaken", resourceCulture);

        internal static string FilterEditorTitle => ResourceManager.GetString("FilterEditorTitle", resourceCulture);

        internal static string FilterEditorInterval => ResourceManager.GetString("FilterEditorInterval", resourceCulture);

        internal static string FilterEditorPhase => ResourceManager.GetString("FilterEditorPhase", resourceCulture);

        internal static string FilterEditorPhaseNo => ResourceManager.GetString("FilterEditorPhaseNo", resourceCulture);

        internal static string FilterEditorHarmonic => ResourceManager.GetString("FilterEditorHarmonic", resourceCulture);

        internal static string FilterEditorUnit => ResourceManager.GetString("FilterEditorUnit", resourceCulture);

        internal static string FilterEditorName => ResourceManager.GetString("FilterEditorName", resourceCulture);

        internal static string FilterEditorDateTimeSplit => ResourceManager.GetString("FilterEditorDateTimeSplit", resourceCulture);

        internal static string FilterEditorInvalid => ResourceManager.GetString("FilterEditorInvalid", resourceCulture);

        internal static string SaveFilterTitle => ResourceManager.GetString("SaveFilterTitle", resourceCulture);

        internal static string ContactsTitle => ResourceManager.GetString("ContactsTitle", resourceCulture);

        internal static string ContactsAdd => ResourceManager.GetString("ContactsAdd", resourceCulture);

        internal static string ContactsDelete => ResourceManager.GetString("ContactsDelete", resourceCulture);

        internal static string ContactsNew => ResourceManager.GetString("ContactsNew", resourceCulture);

        internal static string TimeShiftTitle => ResourceManager.GetString("TimeShiftTitle", resourceCulture);

        internal static string TimeShiftStart => ResourceManager.GetString("TimeShiftStart", resourceCulture);

        internal static string SignalRescalingSignals => ResourceManager.GetString("SignalRescalingSignals", resourceCulture);

        internal static string SignalRescalingFactor => ResourceManager.GetString("SignalRescalingFactor", resourceCulture);

        internal static string AddCriteriaTitle => ResourceManager.GetString("AddCriteriaTitle", resourceCulture);

        internal static string AddCriteriaQuantity => ResourceManager.GetString("AddCriteriaQuantity", resourceCulture);

        internal static string AddCriteriaStart => ResourceManager.GetString("AddCriteriaStart", resourceCulture);

        internal static string DataExplorerText => ResourceManager.GetString("DataExplorerText", resourceCulture);

        internal static string MarkedMeasurementText => ResourceManager.GetString("MarkedMeasurementText", resourceCulture);

        internal static string CreateANewSite => ResourceManager.GetString("CreateANewSite", resourceCulture);

        internal static string DeleteRecordsText => ResourceManager.GetString("DeleteRecordsText", resourceCulture);

        internal static string DeleteRecordsWarning => ResourceManager.GetString("DeleteRecordsWarning", resourceCulture);

        internal static string EditAnalysisCriteria => ResourceManager.GetString("EditAnalysisCriteria", resourceCulture);

        internal static string ExportDialogRemoveFilter => ResourceManager.GetString("ExportDialogRemoveFilter", resourceCulture);

        internal static string ExportDialogWarning => ResourceManager.GetString("ExportDialogWarning", resourceCulture);

        internal static string ExportingWait => ResourceManager.GetString("ExportingWait", resourceCulture);

        internal static string HarmonicAnalysisAt => ResourceManager.GetString("HarmonicAnalysisAt", resourceCulture);

        internal static string NoDataAvailable => ResourceManager.GetString("NoDataAvailable", resourceCulture);

        internal static string RecordsDeletedText => ResourceManager.GetString("RecordsDeletedText", resourceCulture);

        internal static string RecordsDeletedWarning => ResourceManager.GetString("RecordsDeletedWarning", resourceCulture);

        internal static string RepairUnbalanceText => ResourceManager.GetString("RepairUnbalanceText", resourceCulture);

        internal static string RepairUnbalanceWarning => ResourceManager.GetString("RepairUnbalanceWarning", resourceCulture);

        internal static string ReportStandardDoesNotMatchLoadedSettingsMsg => ResourceManager.GetString("ReportStandardDoesNotMatchLoadedSettingsMsg", resourceCulture);

        internal static string ReportStandardDoesNotMatchLoadedSettingsTitle => ResourceManager.GetString("ReportStandardDoesNotMatchLoadedSettingsTitle", resourceCulture);

        internal static string SetInstrumentTimeText => ResourceManager.GetString("SetInstrumentTimeText", resourceCulture);

        internal static string SetInstrumentTimeWarning => ResourceManager.GetString("SetInstrumentTimeWarning", resourceCulture);

        internal static string SettingsFileversionNotSupported => ResourceManager.GetString("SettingsFileversionNotSupported", resourceCulture);

        internal static string SubEvents => ResourceManager.GetString("SubEvents", resourceCulture);

        internal static string UtcTime => ResourceManager.GetString("UtcTime", resourceCulture);

        internal static Bitmap AddHS => (Bitmap)ResourceManager.GetObject("AddHS", resourceCulture);

        internal static Bitmap BlueArrow => (Bitmap)ResourceManager.GetObject("BlueArrow", resourceCulture);

        internal static Bitmap Circle => (Bitmap)ResourceManager.GetObject("Circle", resourceCulture);

        internal static Bitmap Config => (Bitmap)ResourceManager.GetObject("Config", resourceCulture);

        internal static Bitmap CopyHS => (Bitmap)ResourceManager.GetObject("CopyHS", resourceCulture);

        internal static Bitmap CutHS => (Bitmap)ResourceManager.GetObject("CutHS", resourceCulture);

        internal static Bitmap DeleteHS => (Bitmap)ResourceManager.GetObject("DeleteHS", resourceCulture);

        internal static Bitmap ElsalixLogo => (Bitmap)ResourceManager.GetObject("ElsalixLogo", resourceCulture);

        internal static string EmeterRecorder => ResourceManager.GetString("EmeterRecorder", resourceCulture);

        internal static Bitmap FlagGreen => (Bitmap)ResourceManager.GetObject("FlagGreen", resourceCulture);

        internal static Bitmap FlagRed => (Bitmap)ResourceManager.GetObject("FlagRed", resourceCulture);

        internal static string GenRecorder => ResourceManager.GetString("GenRecorder", resourceCulture);

        internal static Bitmap Help => (Bitmap)ResourceManager.GetObject("Help", resourceCulture);

        internal static Bitmap IpAvg => (Bitmap)ResourceManager.GetObject("IpAvg", resourceCulture);

        internal static Bitmap IpMax => (Bitmap)ResourceManager.GetObject("IpMax", resourceCulture);

        internal static Bitmap IpMin => (Bitmap)ResourceManager.GetObject("IpMin", resourceCulture);

        internal static string MeasSetup => ResourceManager.GetString("MeasSetup", resourceCulture);

        internal static Bitmap NewDocumentHS => (Bitmap)ResourceManager.GetObject("NewDocumentHS", resourceCulture);

        internal static Bitmap Online => (Bitmap)ResourceManager.GetObject("Online", resourceCulture);

        internal static Bitmap PasteHS => (Bitmap)ResourceManager.GetObject("PasteHS", resourceCulture);

        internal static Bitmap PropertiesHS => (Bitmap)ResourceManager.GetObject("PropertiesHS", resourceCulture);

        internal static Bitmap Question => (Bitmap)ResourceManager.GetObject("Question", resourceCulture);

        internal static Bitmap Rectangle => (Bitmap)ResourceManager.GetObject("Rectangle", resourceCulture);

        internal static Bitmap RenameFolderHS => (Bitmap)ResourceManager.GetObject("RenameFolderHS", resourceCulture);

        internal static Bitmap Rescue => (Bitmap)ResourceManager.GetObject("Rescue", resourceCulture);

        internal static Bitmap Shapes => (Bitmap)ResourceManager.GetObject("Shapes", resourceCulture);

        internal static Bitmap TableAllSelectedHS => (Bitmap)ResourceManager.GetObject("TableAllSelectedHS", resourceCulture);

        internal static Bitmap TableExportHS => (Bitmap)ResourceManager.GetObject("TableExportHS", resourceCulture);

        internal static Bitmap TableRowSelectedHS => (Bitmap)ResourceManager.GetObject("TableRowSelectedHS", resourceCulture);

        internal static Bitmap TextboxHS => (Bitmap)ResourceManager.GetObject("TextboxHS", resourceCulture);

        internal static string TransRecorder => ResourceManager.GetString("TransRecorder", resourceCulture);

        internal static Bitmap ViewSnapshot => (Bitmap)ResourceManager.GetObject("ViewSnapshot", resourceCulture);

        internal static Bitmap WDownload => (Bitmap)ResourceManager.GetObject("WDownload", resourceCulture);

        internal static Bitmap WImport => (Bitmap)ResourceManager.GetObject("WImport", resourceCulture);

        internal static Bitmap WOpen => (Bitmap)ResourceManager.GetObject("WOpen", resourceCulture);

        internal static Bitmap WelcomeDownload => (Bitmap)ResourceManager.GetObject("WelcomeDownload", resourceCulture);

        internal static string WfRecorder => ResourceManager.GetString("WfRecorder", resourceCulture);

        internal static Bitmap ZoomIcon => (Bitmap)ResourceManager.GetObject("ZoomIcon", resourceCulture);

        internal static Bitmap connected_16 => (Bitmap)ResourceManager.GetObject("connected_16", resourceCulture);

        internal static Bitmap disconnected_16 => (Bitmap)ResourceManager.GetObject("disconnected_16", resourceCulture);

        internal static Bitmap download => (Bitmap)ResourceManager.GetObject("download", resourceCulture);

        internal static Bitmap eraser_32 => (Bitmap)ResourceManager.GetObject("eraser_32", resourceCulture);

        internal static Bitmap fb => (Bitmap)ResourceManager.GetObject("fb", resourceCulture);

        internal static Bitmap lin => (Bitmap)ResourceManager.GetObject("lin", resourceCulture);

        internal static Bitmap mean_arrow => (Bitmap)ResourceManager.GetObject("mean_arrow", resourceCulture);

        internal static Bitmap nodeSite => (Bitmap)ResourceManager.GetObject("nodeSite", resourceCulture);

        internal static Bitmap openHS => (Bitmap)ResourceManager.GetObject("openHS", resourceCulture);

        internal static Bitmap record_32 => (Bitmap)ResourceManager.GetObject("record_32", resourceCulture);

        internal static Bitmap saveHS => (Bitmap)ResourceManager.GetObject("saveHS", resourceCulture);

        internal static Bitmap stop_32 => (Bitmap)ResourceManager.GetObject("stop_32", resourceCulture);

        internal static Bitmap trigger_32 => (Bitmap)ResourceManager.GetObject("trigger_32", resourceCulture);

        internal static Bitmap trikotnikzvezda => (Bitmap)ResourceManager.GetObject("trikotnikzvezda", resourceCulture);

        internal static Bitmap tw => (Bitmap)ResourceManager.GetObject("tw", resourceCulture);

        internal static Bitmap yt => (Bitmap)ResourceManager.GetObject("yt", resourceCulture);

        internal static Bitmap zvezdatrikotnik => (Bitmap)ResourceManager.GetObject("zvezdatrikotnik", resourceCulture);

    }
}
