/*
 * A report menu item for the Codigo de Red standard. GetSettings builds the settings from the
 * record's nominal voltage, mapped through CodigoDeRedNominalVoltage, together with a three-phase
 * short-circuit calculator and the record's actual time window. The click handler needs exactly
 * one selected node holding a single record. It opens a contact form seeded with those settings,
 * copies the chosen client and company back into them, and then shows the report form built for
 * this standard.
 */
using System.Drawing;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Contacts;
using Elsalix.PowerView.Reporting.CodigoDeRed;
using Elsalix.PowerView.Reporting.CodigoDeRed.Logic;
using Elsalix.PowerView.Reporting.IEEE519;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class CreateCodigoDeRedReportMenuItem : CreateReportMenuItem
    {
        public CreateCodigoDeRedReportMenuItem(ISupportTreeViewModel dataExplorer) : base(dataExplorer)
        {
        }


        protected override PQStandard ReportStandard => PQStandard.CodigoDeRed;

        public override Image MenuItemImage => Localization.GetSmallNodeIcon("IconCodigoDeRedReport");

        public override string MenuItemText => Localization.GetString("MenuItemCreateCodigoDeRedReport");

        protected override object GetSettings(PQDataSingleRecord rec)
        {
            // The record's nominal voltage is cast to float and passed through GetVoltage, and the
            // value it returns is used in the report.
            float nominalVoltage = new CodigoDeRedNominalVoltage().GetVoltage((float)rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage);

            // The short-circuit current is always computed automatically over all three phases,
            // whatever the record's phase type.
            return new CodigoDeRedReportSettings(new ShortCircuitCurrentCalculatorWrapper(PhaseType.ThreePhase), nominalVoltage)
            {
                ShortCurrentType = ShortCurrentType.Normal,
                ActualStartTime = rec.PQRecordProperties.ActualStartTime,
                ActualStopTime = rec.PQRecordProperties.ActualStopTime
            };

        }

        protected override void MenuItemClickedEventHandler(object sender, System.EventArgs e)
        {
            // No selection or a multiple selection does nothing.
            if (TreeView.SelectedNodes.Count != 1)
                return;
            var rec = TreeView.SelectedNode.DataNode.ActualData as PQDataSingleRecord;
            if (rec == null) return;
            var settings = GetSettings(rec);
            if (settings == null) return;

            // The settings object must implement IContacts or the cast throws; here the form
            // receives it so it can show the existing contacts.
            using (var form = new ReportContactSelectionForm((IContacts)settings))
            {
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;

                ((IContacts)settings).Client = form.Client;
                ((IContacts)settings).Company = form.Company;
            }
            // SimpleReportRecordProvider wraps just the one selected record.
            ReportFormBuilder builder = new ReportFormBuilder(new SimpleReportRecordProvider(rec), settings, ReportStandard);

            // The report form is shown modeless, so the handler returns at once.
            builder.GetForm().Show();
        }
    }
}
