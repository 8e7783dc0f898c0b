/*
 * A report menu item for the IEEE 519 standard. GetSettings builds settings around a short-circuit
 * calculator made from the record and uses the record's nominal voltage as the bus voltage. It
 * also marks the advanced report as supported for long enough records with the matching interval
 * duration. The click handler takes exactly one selected single record, gets client and company
 * from a contact form, and then shows the report form.
 */
using System.Drawing;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Contacts;
using Elsalix.PowerView.Reporting.IEEE519;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class CreateIEEE519MenuItem : CreateReportMenuItem
    {
        public CreateIEEE519MenuItem(ISupportTreeViewModel dataExplorer) : base(dataExplorer)
        {
        }

        protected override PQStandard ReportStandard => PQStandard.IEEE519;

        public override Image MenuItemImage => Localization.GetSmallNodeIcon("IconIEEE519Report");

        public override string MenuItemText => Localization.GetString("MenuItemCreateIEEE519");

        protected override object GetSettings(PQDataSingleRecord rec)
        {
            var settings = new IEEE519ReportSettings(new ShortCircuitCurrentCalculatorWrapper(rec))
            {
                ReportSettingsBusVoltage = rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage,
                ShortCurrentType = ShortCurrentType.Normal
            };

            // Both conditions must hold. For example, a two-day record with IntervalDuration equal
            // to 3 enables the advanced report, while a 23-hour record or one with any other
            // interval duration leaves the flag at its default.
            if (rec.PQRecordProperties.Duration >= System.TimeSpan.FromDays(1) &&
                rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration == 3d)
                settings.IsAdvancedReportSupported = true;

            return settings;
        }

        protected override void MenuItemClickedEventHandler(object sender, System.EventArgs e)
        {
            if (TreeView.SelectedNodes.Count != 1)
                return;
            var rec = TreeView.SelectedNode.DataNode.ActualData as PQDataSingleRecord;
            if (rec == null) return;
            // GetSettings here always returns a new object, so no null check follows.
            var settings = GetSettings(rec);

            using (var form = new ReportContactOnlyForm())
            {
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;

                ((IContacts)settings).Client = form.Client;
                ((IContacts)settings).Company = form.Company;
            }

            // The report uses only the selected record, wrapped in SimpleReportRecordProvider.
            ReportFormBuilder builder = new ReportFormBuilder(new SimpleReportRecordProvider(rec), settings, ReportStandard);

            builder.GetForm().Show();
        }
    }
}
