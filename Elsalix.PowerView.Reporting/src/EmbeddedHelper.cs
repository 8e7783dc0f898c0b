/*
 * Loads Stimulsoft report templates that are embedded as resources in this assembly and sets
 * process-wide viewer and export options. The PQStandard overload maps a standard to a template
 * name and then uses the same lookup.
 */
using System;
using System.Linq;
using System.Reflection;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting
{
    internal static class EmbeddedHelper
    {
        public static StiReport LoadReportFrom(string resource, IStiGlobalizationManager globalizationMgr)
        {
            var report = new StiReport();

            Assembly thisExe = Assembly.GetExecutingAssembly();

            // Picks the first resource whose name contains the given text, so a short or shared
            // fragment can match a different template; with no match First throws
            // InvalidOperationException.
            var file = thisExe
                .GetManifestResourceNames()
                .First(r => r.Contains(resource));

            // The manager is attached before the template is loaded from the resource.
            if (globalizationMgr != null)
                report.GlobalizationManager = globalizationMgr;
            report.LoadReportFromResource(thisExe, file);
            report.IsEditedInViewer = true;
            report.CacheAllData = true;
            return report;
        }

        public static StiReport LoadReportFrom(PQStandard standard, IStiGlobalizationManager globalizationMgr)
        {
            return LoadReportFrom(ReportUtil.GetTemplateFileName(standard), globalizationMgr);
        }

        public static void GlobalMakeReportEditable(bool editable)
        {
            // StiOptions values are static, so they apply to every viewer opened afterwards, not
            // just one report.
            StiOptions.Viewer.Windows.ShowFindTool = true;
            StiOptions.Viewer.Windows.ShowContextMenu = true;
            StiOptions.Viewer.Windows.ShowThumbsPanel = true;
            StiOptions.Viewer.Windows.ShowEditorTool = editable;
            StiOptions.Viewer.Windows.ShowSelectTool = editable;
            StiOptions.Viewer.Windows.ShowPageDesignButton = false;
            StiOptions.Viewer.Windows.ShowPageDeleteButton = editable;
            StiOptions.Viewer.Windows.ShowPageNewButton = editable;
        }

        public static void SetExportEmptySpaceAtBottom()
        {
            // Also static: exports keep the empty space at the bottom of pages.
            StiOptions.Export.Word.RemoveEmptySpaceAtBottom = false;
            StiOptions.Export.RichText.RemoveEmptySpaceAtBottom = false;
            StiOptions.Export.Excel.RemoveEmptySpaceAtBottom = false;
	        StiOptions.Export.Html.RemoveEmptySpaceAtBottom = false;
            new Stimulsoft.Report.Export.StiPdfExportSettings().AllowEditable = Stimulsoft.Report.Export.StiPdfAllowEditable.Yes;
        }
    }
}
