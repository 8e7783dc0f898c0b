/*
 * Adds a tree-node menu action that opens an energy demand report for one selected record.
 * SupportsNode controls when the item appears: exactly one node must be selected, the node type
 * must pass IsNodeTypeRecordIp, and the selected record's instrument family must be MI3155. On
 * click, the record's actual start and stop times become the report's time range, and the report
 * form is built and shown without blocking.
 */
using System.Drawing;
using Itenso.TimePeriod;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting;
using Elsalix.PowerView.Reporting.EnergyDemand;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer
{
    internal class EnergyDemandReportMenuItem : NodeMenuItem
    {
        public EnergyDemandReportMenuItem(ISupportTreeViewModel dataExplorer)
            : base(dataExplorer)
        {
        }

        public override MenuGroupType MenuGroupType => MenuGroupType.Action;

        public override string MenuItemText => Localization.GetString("CreateEnergyDemandReportMenuItem");

        public override Image MenuItemImage
        {
            get
            {
                return Localization.GetSmallNodeIcon("IconEnergyDemandSmall");
            }
        }

        protected override void MenuItemClickedEventHandler(object sender, System.EventArgs e)
        {
            // The cast depends on SupportsNode having already confirmed that the selected node
            // holds a PQDataSingleRecord.
            PQDataSingleRecord recordInfo = TreeView.SelectedNode.DataNode.ActualData as PQDataSingleRecord;
            EnergyDemandSettings setting = new EnergyDemandSettings(new TimeRange(recordInfo.PQRecordProperties.ActualStartTime, recordInfo.PQRecordProperties.ActualStopTime));
            ReportFormBuilder builder = new ReportFormBuilder(new SimpleReportRecordProvider(recordInfo), setting, PQStandard.ENERGYDEMAND);
            builder.GetForm().Show();
        }

        public override bool SupportsNode(DataNode dataNode)
        {
            // The record is taken from the tree's current selection, not from the node passed in;
            // the passed node only supplies the node type.
            var selectedRecord = TreeView.SelectedNode?.DataNode.ActualData as PQDataSingleRecord;
            if (selectedRecord == null)
            {
                return false;
            }
            if (dataNode.DataNodeType.IsNodeTypeRecordIp() && TreeView.SelectedNodes.Count == 1)
            {
                return selectedRecord.PQRecordProperties.ActualInstrumentUsed != null && selectedRecord.PQRecordProperties.ActualInstrumentUsed.Family == Family.MI3155;
            }
            return false;
        }

        public override bool SupportsNullNode()
        {
            return false;
        }
    }
}
