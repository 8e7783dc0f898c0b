/*
 * A menu item that edits the selected record's transformer derating factor settings and recomputes
 * the factor when they change. A dialog is opened with the current settings. The result is stored
 * on the record only if it is OK'd and differs from what is already there. In that case checked
 * nodes are unchecked, the calculator runs on a background task and the record's child nodes are
 * rebuilt.
 */
using System.Threading.Tasks;
using Elsalix.PowerView.Analyzer.WindowsForms;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PQ.Calculator;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.NodeMenus.CustomMeasurements
{
    internal sealed class TransformerDeratingFactorMenuItem : System.Windows.Forms.ToolStripMenuItem
    {
        private readonly ISupportTreeViewModel _dataExplorer;

        public TransformerDeratingFactorMenuItem(ISupportTreeViewModel dataExplorer)
        {
            _dataExplorer = dataExplorer;

            this.Text = Localization.GetString("ContextMenuCalculateTransformerDeratingFactor");
        }

        protected override async void OnClick(System.EventArgs e)
        {
            base.OnClick(e);

            var dataNode = _dataExplorer.TreeView.SelectedNode.DataNode;
            if (dataNode == null) return;

            var record = dataNode.ActualData as PQDataSingleRecord;

            // The dialog starts from the settings currently held in the record's actual settings.
            using (var form = new TransformerDeratingFactorForm(record.PQRecordProperties.ActualSettingsUsed.TdfCalculationSettings))
            {
                // Anything other than OK, including closing the window, leaves the record
                // unchanged.
                if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

                var result = form.Settings;
                // Settings equal to the stored ones, by deep comparison, skip the whole
                // recalculation.
                if (result.IsDeepCopyOf(record.PQRecordProperties.ActualSettingsUsed.TdfCalculationSettings)) return;
                // The new settings are placed on the record before the calculator is given that
                // record.
                record.PQRecordProperties.ActualSettingsUsed.TdfCalculationSettings = result;

                foreach (var node in dataNode.GetCheckedNodes())
                {
                    node.CheckState = ChkState.Unchecked;
                }

                TdfCalculator calculator = new TdfCalculator();
                // The await sits inside the using block, so the form is disposed only after the
                // calculation and node rebuild have finished.
                await Task.Run(() =>
                {
                    calculator.Process(record);
                });

                _dataExplorer.Model.RecreateAllRecordChildNodes(dataNode);
            }
        }
    }
}
