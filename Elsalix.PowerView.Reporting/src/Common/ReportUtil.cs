/*
 * Static helpers around Stimulsoft reports. They map a PQ standard to a template embedded as an
 * assembly resource and load it. They swap fonts for cultures that need them and set global viewer
 * and export options. They also save and restore editable report fields through one temporary
 * file. The StiOptions setters change static library settings, so they apply process-wide rather
 * than per report. SaveEditableFields writes the same path that LoadEditableFields reads and then
 * deletes, so a save must come before a load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Export;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Reporting.Common
{
    public static class ReportUtil
    {
        /// <summary>
        /// Only cultures listed in the table change fonts, and ko-KR maps to Malgun Gothic. Any
        /// other culture returns before the report is touched.
        /// </summary>
        internal static void UseLocalizedStyle(StiReport report)
        {
            var languageFonts = new Dictionary<String, String>
            {
                {"ko-KR", "Malgun Gothic"}
            };

            string activeLocale = Localization.CurrentCulture.Name;

            if (!languageFonts.TryGetValue(activeLocale, out string fontName))
            {
                return;
            }

            foreach (var item in report.Styles)
            {
                if (item is StiStyle stiStyle)
                {
                    // Style fonts also shrink by one point, so 10 pt becomes 9 pt, while chart
                    // fonts below keep their size.
                    stiStyle.Font = new System.Drawing.Font(fontName, stiStyle.Font.Size - 1, stiStyle.Font.Style);
                }
            }
            
            // Chart fonts aren't covered by the styles, so each chart title is set here. For
            // axis-area charts, the tick labels and titles of both axes are set as well.
            foreach (var item in report.GetComponents())
            {
                if (item is StiChart stiChart)
                {
                    var chartTitle = stiChart.Title;
                    chartTitle.Font = new System.Drawing.Font(fontName, chartTitle.Font.Size, chartTitle.Font.Style);

                    if (stiChart.Area is Stimulsoft.Report.Chart.StiAxisArea stiAxisArea)
                    {
                        var xLabel = ((Stimulsoft.Report.Chart.StiAxis)stiAxisArea.XAxis).Area.XAxis.Labels;
                        xLabel.Font = new System.Drawing.Font(fontName, xLabel.Font.Size, xLabel.Font.Style);

                        var yLabel = ((Stimulsoft.Report.Chart.StiAxis)stiAxisArea.YAxis).Area.YAxis.Labels;
                        yLabel.Font = new System.Drawing.Font(fontName, yLabel.Font.Size, yLabel.Font.Style);

                        var xLabelTitle = ((Stimulsoft.Report.Chart.StiAxis)stiAxisArea.XAxis).Title;
                        xLabelTitle.Font = new System.Drawing.Font(fontName, xLabelTitle.Font.Size, xLabelTitle.Font.Style);

                        var yLabelTitle = ((Stimulsoft.Report.Chart.StiAxis)stiAxisArea.YAxis).Title;
                        yLabelTitle.Font = new System.Drawing.Font(fontName, yLabelTitle.Font.Size, yLabelTitle.Font.Style);
                    }
                }
            }
        }


        /// <summary>
        /// PQStandard.None maps to an empty string, and any standard not listed throws
        /// NotImplementedException.
        /// </summary>
        internal static string GetTemplateFileName(PQStandard standard)
        {
            return standard switch
            {
                PQStandard.EN50160 => "EN50160.mrt",
                PQStandard.GOST_P_54149_2010 => "GOST.mrt",
                PQStandard.CHINESE => "CHINESE.mrt",
                PQStandard.EVMENO => "EVMENO.mrt",
                PQStandard.KOREAN => "KOREAN.mrt",
                PQStandard.KOREAN_V2 => "KOREAN_V2.mrt",
                PQStandard.ENERGY => "ENERGY.mrt",
                PQStandard.ENERGYDEMAND => "ENERGYDEMAND.mrt",
                PQStandard.LANRIMEX => "LANRIMEX.mrt",
                PQStandard.CodigoDeRed => "CODIGO_DE_RED.mrt",
                PQStandard.Custom => "CUSTOM.mrt",
                PQStandard.RALRAREL => "RALRAREL.mrt",

                PQStandard.None => "",
                _ => throw new NotImplementedException(),
            };
        }

        public static StiReport LoadReportFrom(string resource, IStiGlobalizationManager globalizationMgr)
        {
            StiReport report = new StiReport();
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Takes the first manifest resource, in manifest order, whose name contains the given
            // text. First throws InvalidOperationException when none matches.
            string resourceName = assembly.GetManifestResourceNames().First(r => r.Contains(resource));
            // A null manager leaves the report's own globalization manager in place.
            if (globalizationMgr != null)
                report.GlobalizationManager = globalizationMgr;
            report.LoadReportFromResource(assembly, resourceName);
            report.IsEditedInViewer = true;
            report.CacheAllData = true;

            // The font swap runs after loading, so it reaches the template's styles and
            // components.
            UseLocalizedStyle(report);
            return report;
        }

        public static StiReport LoadReportFrom(PQStandard standard, IStiGlobalizationManager globalizationMgr)
        {
            String file = GetTemplateFileName(standard);
            return (LoadReportFrom(file, globalizationMgr));
        }

        /// <summary>
        /// Leaves six export formats visible in the Windows viewer: Excel, Excel XML, HTML, HTML5,
        /// PDF and Word. It also hides the save-document button.
        /// </summary>
        private static void ExportOptionsEnable()
        {
            StiOptions.Viewer.Windows.Exports.ShowBmp = false;
            StiOptions.Viewer.Windows.Exports.ShowCsv = false;
            StiOptions.Viewer.Windows.Exports.ShowDbf = false;
            StiOptions.Viewer.Windows.Exports.ShowDif = false;
            StiOptions.Viewer.Windows.Exports.ShowExcel = true;
            StiOptions.Viewer.Windows.Exports.ShowExcelXml = true;
            StiOptions.Viewer.Windows.Exports.ShowGif = false;
            StiOptions.Viewer.Windows.Exports.ShowHtml = true;
            StiOptions.Viewer.Windows.Exports.ShowHtml5 = true;
            StiOptions.Viewer.Windows.Exports.ShowJpeg = false;
            StiOptions.Viewer.Windows.Exports.ShowMetafile = false;
            StiOptions.Viewer.Windows.Exports.ShowMht = false;
            StiOptions.Viewer.Windows.Exports.ShowOds = false;
            StiOptions.Viewer.Windows.Exports.ShowOdt = false;
            StiOptions.Viewer.Windows.Exports.ShowPcx = false;
            StiOptions.Viewer.Windows.Exports.ShowPdf = true;
            StiOptions.Viewer.Windows.Exports.ShowPng = false;
            StiOptions.Viewer.Windows.Exports.ShowPowerPoint = false;
            StiOptions.Viewer.Windows.Exports.ShowRtf = false;
            StiOptions.Viewer.Windows.Exports.ShowSvg = false;
            StiOptions.Viewer.Windows.Exports.ShowSvgz = false;
            StiOptions.Viewer.Windows.Exports.ShowSylk = false;
            StiOptions.Viewer.Windows.Exports.ShowText = false;
            StiOptions.Viewer.Windows.Exports.ShowTiff = false;
            StiOptions.Viewer.Windows.Exports.ShowWord = true;
            StiOptions.Viewer.Windows.Exports.ShowXml = false;
            StiOptions.Viewer.Windows.Exports.ShowXps = false;
            StiOptions.Viewer.Windows.ShowSaveDocumentFileButton = false;
        }

        /// <summary>
        /// Only the editor, select, page-delete and page-new tools follow the editable flag; the
        /// other viewer settings are fixed. The export menu is configured first.
        /// </summary>
        public static void GlobalMakeReportEditable(Boolean editable)
        {
            ExportOptionsEnable();

            StiOptions.Viewer.Windows.ShowBookmarksPanel = false;
            StiOptions.Viewer.Windows.ShowParametersButton = false;
            StiOptions.Viewer.Windows.ShowFindTool = true;
            StiOptions.Viewer.Windows.ShowContextMenu = true;
            StiOptions.Viewer.Windows.ShowThumbsPanel = false;
            StiOptions.Viewer.Windows.ShowEditorTool = editable;
            StiOptions.Viewer.Windows.ShowSelectTool = editable;
            StiOptions.Viewer.Windows.ShowPageDesignButton = false;
            StiOptions.Viewer.Windows.ShowPageDeleteButton = editable;
            StiOptions.Viewer.Windows.ShowPageNewButton = editable;
            StiOptions.Viewer.Windows.AllowAnimation = false;
            StiOptions.Appearance.ShowFormsHelp = false;
        }

        /// <summary>
        /// Keeps trailing empty page space in Word, RTF, Excel and HTML exports.
        /// </summary>
        public static void SetExportEmptySpaceAtBottom()
        {
            StiOptions.Export.Word.RemoveEmptySpaceAtBottom = false;
            StiOptions.Export.RichText.RemoveEmptySpaceAtBottom = false;
            StiOptions.Export.Excel.RemoveEmptySpaceAtBottom = false;
            StiOptions.Export.Html.RemoveEmptySpaceAtBottom = false;
            new StiPdfExportSettings().AllowEditable = StiPdfAllowEditable.Yes;
            new StiWordExportSettings().UsePageHeadersAndFooters = false;
        }

        public static void LoadEditableFields(StiReport report)
        {
            try
            {
                // Reads the fields from the shared temp file and then deletes it, so each saved
                // set is read at most once.
                report.LoadEditableFields(UserFolders.GetTemporaryFilePath("Temp", "rep_var", ".tmp"));
                System.IO.File.Delete(UserFolders.GetTemporaryFilePath("Temp", "rep_var", ".tmp"));
            }
            catch
            {
                // Any failure, including a missing temp file, is logged and swallowed, and the
                // report keeps its current field values.
                Log.WriteLine("PV was unable to load report editable fields.");
            }
        }

        public static void SaveEditableFields(Stimulsoft.Report.Viewer.StiViewerControl control)
        {
            // An active editor is closed before the fields are written.
            if (control.IsEditorActivated)
                control.CloseEditor();
            try
            {
                // A viewer without a report writes nothing. Save failures go only to the debug
                // log.
                control.Report?.SaveEditableFields(UserFolders.GetTemporaryFilePath("Temp", "rep_var", ".tmp"));
            }
            catch
            {
                Log.DebugWriteLine("PV was unable to save report editable fields.");
            }
        }
    }
}
