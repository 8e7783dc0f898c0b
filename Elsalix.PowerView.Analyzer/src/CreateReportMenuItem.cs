/*
 * Serves as the base for tree menu items that build a power quality report for one selected
 * record. The click handler checks the selection and makes sure analysis criteria exist. It warns
 * when the loaded criteria belong to a different standard, then asks the subclass for settings
 * through GetSettings. Finally it opens a report form built from the record provider for
 * ReportStandard.
 */
using System;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer
{
    abstract class CreateReportMenuItem : NodeMenuItem
    {
        /// <summary>
        /// Offered only for record nodes, and only when exactly one tree node is selected.
        /// </summary>
        public override bool SupportsNode(DataNode dataNode)
        {
            return dataNode.DataNodeType.IsNodeTypeRecordIp() && TreeView.SelectedNodes.Count == 1;
        }

        public override bool SupportsNullNode()
        {
            return false;
        }

        public override MenuGroupType MenuGroupType
        {
            get { return MenuGroupType.Action; }
        }

        protected abstract PQStandard ReportStandard { get; }

        protected override void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
            // The selection is checked again at click time, and a click with zero or several
            // selected nodes does nothing.
            if (TreeView.SelectedNodes.Count != 1)
                return;

            PQDataSingleRecord rec = TreeView.SelectedNode.DataNode.ActualData as PQDataSingleRecord;
            if (rec == null)
                return;

            // Missing quality data or an empty criteria list opens the criteria editor preset to
            // this report's standard, and any result other than OK stops report creation.
            if (rec.PQRecord.PQVoltageQualityData == null ||
                rec.PQRecord.PQVoltageQualityData.CriteriaList.Count == 0)
            {
                EditAnalysisCriteriaMenuItem criteriaEditor = new EditAnalysisCriteriaMenuItem(DataExplorer);
                if (criteriaEditor.EditAnalysisCriteria(TreeView.SelectedNode.DataNode, ReportStandard) != DialogResult.OK)
                    return;
            }

            // A record already analysed against another standard needs confirmation, while None
            // counts as a match. The dialog's default button is Cancel, so pressing Enter aborts.
            if (rec.PQRecord.PQVoltageQualityData.PQStandard != ReportStandard &&
                rec.PQRecord.PQVoltageQualityData.PQStandard != PQStandard.None)
            {
                string rs = Localization.GetPQStandard(ReportStandard);
                string standard = Localization.GetPQStandard(rec.PQRecord.PQVoltageQualityData.PQStandard);
                if (MessageBox.Show(Properties.Resources.ReportStandardDoesNotMatchLoadedSettingsMsg.FormatWith(standard, rs),
                                    Properties.Resources.ReportStandardDoesNotMatchLoadedSettingsTitle,
                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                    return;
            }

            var settings = GetSettings(rec);
            // A null from GetSettings means the user cancelled, and no report form is built.
            if (settings == null)
                return;

            ReportRecordProviderFactory factory = new ReportRecordProviderFactory();
            ReportFormBuilder builder = new ReportFormBuilder(factory.Get(rec, ReportStandard), settings, ReportStandard);
            builder.GetForm().Show();
        }

        /// <summary>
        /// The default settings are a plain non-null object, so a subclass that does not override
        /// this never cancels at this step.
        /// </summary>
        protected virtual object GetSettings(PQDataSingleRecord rec)
        {
            return new object();
        }

        protected CreateReportMenuItem(ISupportTreeViewModel dataExplorer)
            : base(dataExplorer)
        {
        }
    }
}
