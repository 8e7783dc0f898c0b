using System.Drawing;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Contacts;
using Elsalix.PowerView.Reporting.Ralrarel;
using Elsalix.PowerView.Reporting.Ralrarel.Characteristics;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Builds the Ralrarel report over the record's time span, asking for client and company first.
    /// </summary>
    internal class CreateRalrarelReportMenuItem : CreateReportMenuItem
    {
        public CreateRalrarelReportMenuItem(ISupportTreeViewModel dataExplorer) : base(dataExplorer)
        {
        }

        protected override PQStandard ReportStandard => PQStandard.RALRAREL;

        public override Image MenuItemImage => Localization.GetSmallNodeIcon("IconRALRARELReport");

        public override string MenuItemText => Localization.GetString("MenuItemCreateRalrarelReport");

        protected override object GetSettings(PQDataSingleRecord rec)
        {
            return new RalrarelReportSettings((float)rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage, new ReactivePowerCharacteristicsProvider())
            {
                ActualStartTime = rec.PQRecordProperties.ActualStartTime,
                ActualStopTime = rec.PQRecordProperties.ActualStopTime
            };
        }

        protected override void MenuItemClickedEventHandler(object sender, System.EventArgs e)
        {
            if (TreeView.SelectedNodes.Count != 1)
                return;
            var rec = TreeView.SelectedNode.DataNode.ActualData as PQDataSingleRecord;
            if (rec == null) return;
            var settings = (RalrarelReportSettings)GetSettings(rec);

            using (var form = new ReportContactSelectionForm(settings))
            {
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;

                settings.Client = form.Client;
                settings.Company = form.Company;
            }
            new ReportFormBuilder(new SimpleReportRecordProvider(rec), settings, ReportStandard).GetForm().Show();
        }
    }
}
