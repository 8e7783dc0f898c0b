/*
 * Sets up Stimulsoft globally. The license key is set once, report export and editing options are
 * applied, and the designer localization file matching the UI language is loaded.
 */
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.V3.Common;
using Stimulsoft.Base;
using Stimulsoft.Report;
using System;

namespace Elsalix.PowerView.Reporting
{
    public static class StimulsoftReportInitializer
    {

        public static void RegisterStimulsoftReports()
        {
            // StiLicense.Key is static, so one assignment covers every report in the process.
            StiLicense.Key = "<STIMULSOFT_LICENSE_KEY>";
        }

        public static void InitializeReports()
        {
            ReportUtil.SetExportEmptySpaceAtBottom();
            ReportUtil.GlobalMakeReportEditable(true);
            try
            {
                String languageName = Presentation.Localization.CurrentCulture.TwoLetterISOLanguageName;
                // The path is built with a backslash separator. For example, a language of "de"
                // loads BaseDirectory + "Localization\de.xml".
                StiOptions.Localization.Load(AppDomain.CurrentDomain.BaseDirectory + "Localization" + '\\' + languageName + ".xml");
            }catch(Exception)
            {
                //If there are problems with localization, proceed with ordinary English rep.
            } 
        }
    }
}
