using System;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Korean.Korean;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Menu item that opens the report form for the Korean standard on the single selected record.
    /// </summary>
    internal class CreateKoreanReportMenuItem : CreateReportMenuItem
    {
        public CreateKoreanReportMenuItem(ISupportTreeViewModel dataExplorer)
            : base(dataExplorer) { }

        protected override PQStandard ReportStandard
        {
            get { return PQStandard.KOREAN; }
        }

        public override Image MenuItemImage
        {
            get { return Localization.GetSmallNodeIcon("IconKoreanReport"); }
        }

        public override string MenuItemText
        {
            get { return Localization.GetString("MenuItemCreateKoreanReport"); }
        }

        protected override object GetSettings(PQDataSingleRecord rec)
        {
            return new KoreanReportSettings();
        }

        protected override void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
            // Works only with exactly one selected node; with none or several selected the click
            // does nothing.
            if (TreeView.SelectedNodes.Count != 1)
                return;
            var rec = TreeView.SelectedNode.DataNode.ActualData as PQDataSingleRecord;
            if (rec == null)
                return;
            // Single-phase records are rejected with a warning, so the Korean form is only opened
            // for multi-phase records.
            if(rec.GetPhaseCount() == 1)
            {
                MessageBox.Show(Localization.GetString("NotSupportedForThisConnectionType"), Localization.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            var settings = GetSettings(rec);
            // A null settings result cancels the report without a message.
            if (settings == null) { return; }
            var form = new ReportFormBuilder(new SimpleReportRecordProvider(rec), settings, ReportStandard).GetForm();
            form.Show();
        }
    }
}
