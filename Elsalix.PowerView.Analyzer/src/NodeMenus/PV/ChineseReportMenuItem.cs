/*
 * Offers a context-menu action that builds and shows a Chinese report for one selected record. A
 * click first checks the selection. It then makes sure the record has analysis criteria, opening
 * the criteria editor preset to DIN_40110_3P4W when it has none, and warns when the record's
 * loaded standard differs. The report is then built on a thread-pool task, and its continuation
 * returns to the UI thread to show the report or to log and display the failure.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Reporting.PV.Chinese;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV
{
    public class ChineseReportMenuItem : NodeMenuItem
    {
        /// <summary>
        /// A new source is made on each click, and its token is handed to both the build task and
        /// its continuation.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        public ChineseReportMenuItem( ISupportTreeViewModel dataExplorer) : base(dataExplorer)
        {}

        public override MenuGroupType MenuGroupType
        {
            get { return MenuGroupType.Action; }
        }

        public override string MenuItemText
        {
            get { return Elsalix.PowerView.Presentation.Localization.GetString("ChineseReportMenuItem"); }
        }

        public override System.Drawing.Image MenuItemImage
        {
            get { return Elsalix.PowerView.Presentation.Localization.GetSmallNodeIcon("IconChineseReport"); }
        }

        protected override void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            // Only a single selected node can yield a report; with two or more selected, the click
            // does nothing.
            if (TreeView.SelectedNodes.Count != 1)
            {
                return;
            }

            // Data of any other type fails the cast and ends the click without a message.
            var pqData = TreeView.SelectedNode.DataNode.ActualData as PQ.PQDataSingleRecord;
            if (pqData == null)
            {
                return;
            }

            // Without criteria there is nothing to judge the record against, so the user must set
            // them first; closing the editor with anything but OK aborts.
            if (pqData.PQRecord.PQVoltageQualityData == null || pqData.PQRecord.PQVoltageQualityData.CriteriaList.Count == 0)

            {
                var editAnalysisCriteriaMenuItem = new EditAnalysisCriteriaMenuItem(this.DataExplorer);
                var criteriaResult =
                    editAnalysisCriteriaMenuItem.EditAnalysisCriteria(TreeView.SelectedNode.DataNode, PQStandard.DIN_40110_3P4W);

                if (criteriaResult != DialogResult.OK)
                {
                    return;
                }
            }

            // None is accepted as well, so a record with no standard set goes ahead without a
            // prompt.
            if (pqData.PQRecord.PQVoltageQualityData.PQStandard != PQStandard.DIN_40110_3P4W && pqData.PQRecord.PQVoltageQualityData.PQStandard != PQStandard.None)
            {
                var standard = Elsalix.PowerView.Presentation.Localization.GetPQStandard(PQStandard.DIN_40110_3P4W);
                var pqDataStandard = Elsalix.PowerView.Presentation.Localization.GetPQStandard(pqData.PQRecord.PQVoltageQualityData.PQStandard);
                // Cancel is the default button, so pressing Enter stops the report from being
                // made.
                if (MessageBox.Show(
                    Properties.Resources.ReportStandardDoesNotMatchLoadedSettingsMsg.FormatWith(pqDataStandard, standard),
                    Properties.Resources.ReportStandardDoesNotMatchLoadedSettingsTitle,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                {
                    return;
                }
            }

            var token = _cancellationTokenSource.Token;
            Elsalix.PowerView.Reporting.PV.Chinese.IReportGenerator report = null;
            // The report is built off the UI thread; report is assigned inside this task and read
            // by the continuation, which starts only after the task ends.
            Task.Factory.StartNew(() =>
                {
                    var reportpreconfig = new ChineseReportPreConfig(new ChineseCriteriaResults(pqData), new ChineseVarCollection(pqData));
                    report = reportpreconfig.Get();
                }, token, TaskCreationOptions.None, TaskScheduler.Default)
                .ContinueWith(task =>
                {
                    // A report that could not be made is logged and told, not dropped.
                    if (task.IsFaulted)
                    {
                        Log.WriteException(this, "Chinese report creation failed", task.Exception.InnerException);
                        MessageBox.Show(task.Exception.InnerException.Message, Localization.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // FromCurrentSynchronizationContext, taken in the click handler, makes this
                    // run on the UI thread, which the report window and message boxes need.
                    report.ShowReport();
                }, token, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public override bool SupportsNode(DataNode dataNode)
        {
            // Listed only for record nodes, and only while exactly one node is selected.
            return dataNode.DataNodeType.IsNodeTypeRecordIp()
                   && TreeView.SelectedNodes.Count == 1;
        }

        public override bool SupportsNullNode()
        {
            return false;
        }
    }
}
