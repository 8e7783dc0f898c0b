/*
 * A menu item that derives per-phase voltage, demand and energy values for records wired in delta.
 * The constructor enables the item only when the selected record's wiring is Delta. On click, it
 * clears the check state of the record's checked nodes and shows a loading message. It then runs
 * seven calculators one after another on a single background task and rebuilds the record's child
 * nodes before closing the message.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PQ.Calculator;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ.Calculator.MeasurementCalculator.ThreeWireSpecific;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.NodeMenus.CustomMeasurements
{
    internal sealed class PhaseMeasurementsMenuItem : System.Windows.Forms.ToolStripMenuItem
    {
        private readonly ISupportTreeViewModel _dataExplorer;

        public PhaseMeasurementsMenuItem(ISupportTreeViewModel dataExplorer)
        {
            _dataExplorer = dataExplorer;
            Text = Localization.GetString("ContextMenuCalculatePhaseValues");

            // The null-conditional chain covers a missing selection or data node; with no single
            // record, Enabled keeps its default.
            var record = _dataExplorer.TreeView.SelectedNode?.DataNode?.ActualData as PQDataSingleRecord;
            if(record == null) return;

            // Any wiring other than Delta greys the item out.
            Enabled = record.PQRecordProperties.ActualSettingsUsed.PhaseWiring == PhaseWiring.Delta;
        }

        protected override async void OnClick(System.EventArgs e)
        {
            base.OnClick(e);

            var dataNode = _dataExplorer.TreeView.SelectedNode.DataNode;
            if (dataNode == null) return;

            var message = new AsyncLoadingMessage
            {
                Title = Localization.GetString("Warning"),
                WarningText = Localization.GetString("CalculatingData")
            };
            message.DisableCancel();
            message.Show();

            // The calculators run in list order, each given the same record, within one background
            // task.
            var processorList = new List<IPostProcess>
            {
                new PhaseVoltageCalculator(),
                new ApparentPhaseDemandCalculator(),
                new ApparentPhaseEnergyCalculator(),
                new ActivePhaseDemandCalculator(),
                new ActivePhaseEnergyCalculator(),
                new ReactivePhaseDemandCalculator(),
                new ReactivePhaseEnergyCalcualtor()
            };

            // Every checked node under the record is unchecked before its children are recreated
            // further down.
            foreach (var node in dataNode.GetCheckedNodes())
            {
                node.CheckState = ChkState.Unchecked;
            }

            // A node whose data is not a single record yields null here, and that null is passed
            // to every calculator.
            var record = dataNode.ActualData as PQDataSingleRecord;

            // Running the whole list in one task keeps the UI thread free while the loading
            // message is shown.
            await Task.Run(() =>
            {
                foreach (var calculator in processorList)
                {
                    calculator.Process(record);
                }
            });

            _dataExplorer.Model.RecreateAllRecordChildNodes(dataNode);

            message.Close();
        }
    }
}
