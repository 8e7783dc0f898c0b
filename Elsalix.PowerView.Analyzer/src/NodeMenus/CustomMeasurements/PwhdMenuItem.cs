/*
 * A menu item that lets the user choose harmonics in a dialog and then runs the PWHD calculator
 * over the selected record with that choice. After the dialog, checked nodes are unchecked and the
 * calculation runs on a background task. The record's child nodes are then rebuilt. No loading
 * message is shown during the work.
 */
using Elsalix.PowerView.Analyzer.WindowsForms;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;
using Elsalix.PowerView.PQ.Calculator.MeasurementCalculator.Pwhd;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.NodeMenus.CustomMeasurements
{
    internal sealed class PwhdMenuItem : System.Windows.Forms.ToolStripMenuItem
    {
        private readonly ISupportTreeViewModel dataExplorer;

        public PwhdMenuItem(ISupportTreeViewModel dataExplorer)
        {
            this.dataExplorer = dataExplorer;
            this.Text = Localization.GetString("ContextMenuPwhd");
        }

        protected override async void OnClick(System.EventArgs e)
        {
            base.OnClick(e);

            var dataNode = dataExplorer.TreeView.SelectedNode.DataNode;
            if (dataNode == null) return;

            var record = dataNode.ActualData as PQDataSingleRecord;
            IList<int> harmonics;
            // The selected harmonics are copied into a local variable before the form is disposed
            // at the end of the using block.
            using (var form = new PwhdSelectionForm(record))
            {
                // Cancelling returns before any node is unchecked, so the tree and record stay as
                // they were; any other dialog result goes on.
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;

                harmonics = form.SelectedHarmonics;
            }

            foreach (var node in dataNode.GetCheckedNodes())
            {
                node.CheckState = ChkState.Unchecked;
            }

            var calculator = new PwhdCalculator();

            // The harmonics list from the dialog goes to the calculator together with the record.
            await Task.Run(() =>
            {
                calculator.Process(record, harmonics);
            });

            // This runs back on the UI thread after the await.
            dataExplorer.Model.RecreateAllRecordChildNodes(dataNode);
        }
    }
}
