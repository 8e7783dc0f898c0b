/*
 * Adds a tree menu item that creates an EN 50160 report, supplying the standard, the localized
 * icon and text, and the settings that the base click handler passes on to the report builder.
 */
using System.Drawing;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Contacts;
using Elsalix.PowerView.Reporting.EN50160;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer
{
    class CreateEN50160ReportMenuItem : CreateReportMenuItem
    {
        protected override PQStandard ReportStandard
        {
            get { return PQStandard.EN50160; }
        }

        public override Image MenuItemImage
        {
            get
            {
                return Localization.GetSmallNodeIcon("IconEN50160Report");
            }
        }

        public override string MenuItemText
        {
            get { return Localization.GetString("MenuItemCreateEN50160Report"); }
        }

        /// <summary>
        /// Seeds the settings from the record's interrupt-ignore flag and its actual start and stop
        /// times, then lets the user edit them in a contact selection dialog. Only Cancel returns
        /// null, which makes the base handler drop the report; any other result takes the settings
        /// back from the form.
        /// </summary>
        protected override object GetSettings(PQDataSingleRecord rec)
        {
            EN50160ReportSettings settings = new EN50160ReportSettings()
            {
                ReportSettingsIgnoreInterrupts = rec.PQRecord.PQVoltageQualityData.ShouldIgnoreInterrrupts,
                ActualStartTime = rec.PQRecordProperties.ActualStartTime,
                ActualStopTime = rec.PQRecordProperties.ActualStopTime,
            };

            using (var form = new ReportContactSelectionForm(settings))
            {
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return null;

                settings = (EN50160ReportSettings)form.Settings;
            }

            return settings;
        }

        public CreateEN50160ReportMenuItem(ISupportTreeViewModel dataExplorer)
            : base(dataExplorer)
        {
        }
    }
}
