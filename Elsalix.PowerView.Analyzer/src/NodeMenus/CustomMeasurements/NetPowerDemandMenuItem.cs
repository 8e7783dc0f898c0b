/*
 * A menu item that runs the net power calculator over the selected record. The calculation runs on
 * a background task while a non-cancellable loading message is shown. Afterwards the record's
 * child nodes are rebuilt so the calculated measurements appear in the tree.
 */
using System;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.PQ.Calculator.MeasurementCalculator.NetPower;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.NodeMenus.CustomMeasurements
{
    internal sealed class NetPowerDemandMenuItem : System.Windows.Forms.ToolStripMenuItem
    {
        private readonly ISupportTreeViewModel _dataExplorer;

        public NetPowerDemandMenuItem(ISupportTreeViewModel dataExplorer)
        {
            _dataExplorer = dataExplorer;
            Text = Localization.GetString("ContextMenuNetDemand");
        }

        protected override async void OnClick(System.EventArgs e)
        {
            // Calling the base first raises Click for any other subscribers before the calculation
            // starts.
            base.OnClick(e);

            var dataNode = _dataExplorer.TreeView.SelectedNode.DataNode;
            if (dataNode == null) return;

            var record = dataNode.ActualData as PQDataSingleRecord;
            var message = new AsyncLoadingMessage
            {
                Title = Localization.GetString("Warning"),
                WarningText = Localization.GetString("CalculatingData")
            };
            // Cancel is switched off because the background task below takes no cancellation.
            message.DisableCancel();
            message.Show();

            var calculator = new NetPowerCalculator();

            await System.Threading.Tasks.Task.Run(() =>
            {
                calculator.Process(record);
            });

            // This runs after the await, back on the UI thread, so the tree model can be changed
            // here.
            _dataExplorer.Model.RecreateAllRecordChildNodes(dataNode);

            message.Close();
        }
    }
}
