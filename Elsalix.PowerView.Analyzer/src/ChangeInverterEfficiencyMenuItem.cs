/*
 * Tree-view menu item for an inverter channel, or for a group whose first descendant is one, that
 * opens a dialog to choose the inverter efficiency calculation type. After the dialog is
 * confirmed, it reruns the efficiency calculator over the owning single record on a worker thread.
 * It then tells views to refresh their dynamic views, data cache and chart. SupportsNode and the
 * click handler share the same channel lookup, so the click finds a channel wherever the item is
 * offered.
 */
using Elsalix.PQ.Calculator;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Analyzer.WindowsForms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    class ChangeInverterEfficiencyMenuItem : NodeMenuItem
    {
        public ChangeInverterEfficiencyMenuItem(ISupportTreeViewModel dataExplorer) : base(dataExplorer)
        {

        }

        public override bool SupportsNode(DataNode dataNode)
        {
            return GetInverterChannelForThisNode(dataNode) != null;
        }

        private PQChannel GetInverterChannelForThisNode(DataNode dataNode)
        {
            if (dataNode.DataNodeType == DataNodeType.Group)
            {
                // For a group, only the first child returned by GetAllChildren is checked. An
                // empty group gives null here, which the null-conditional below turns into no
                // channel.
                dataNode = dataNode.GetAllChildren().FirstOrDefault();
            }

            var channel = dataNode?.ActualData as PQChannel;
            if (channel != null && channel.QuantityInfo.QuantityType == QuantityType.INV)
            {
                return channel;
            }

            return null;
        }

        public override bool SupportsNullNode()
        {
            return false;
        }

        public override MenuGroupType MenuGroupType
        {
            get
            {
                return MenuGroupType.Action;
            }
        }

        public override string MenuItemText
        {
            get
            {
                return Localization.GetString("MenuItemEffCalculationSettings");
            }
        }

        public override System.Drawing.Image MenuItemImage
        {
            get
            {
                return Localization.GetSmallIconIpByQuantity(QuantityType.INV);
            }
        }

        /// <summary>
        /// This is async void because it is an event handler, and nothing here catches exceptions
        /// thrown by the background calculation.
        /// </summary>
        protected override async void MenuItemClickedEventHandler(object sender, System.EventArgs e)
        {
            var node = TreeView.SelectedNode.DataNode;
            if (node == null)
            {
                return;
            }

            var channel = GetInverterChannelForThisNode(node);
            if (channel == null)
            {
                return;
            }

            var parentRecord = channel.ParentRecord.ParentPQDataSingleRecord;
            var recordProperties = parentRecord.PQRecordProperties;

            // The dialog starts from the efficiency type currently stored in the record
            // properties.
            using (var frm = new InverterEfficiencySettingsForm(recordProperties.InverterEfficiencyType))
            {
                var result = frm.ShowDialog();

                // Any result other than Cancel goes on to recalculate with the type chosen in the
                // form.
                if (result == DialogResult.Cancel)
                {
                    return;
                }

                var calculator = new InverterEfficiencyCalculator(frm.InverterEfficiencyType);

                // Processing runs off the UI thread, and the await resumes on the UI thread before
                // notifying views. The form is disposed only after that point, since the await
                // sits inside the using block.
                await Task.Run(() => 
                {
                    calculator.Process(parentRecord);
                });

                // Views are notified only after Process has finished, so they rebuild from the
                // recalculated record.
                SettingsHelper<ViewOptions>.Current.Display.NotifyViews(
                    ChangedDataImpact.MustRefreshDynamicViews | ChangedDataImpact.MustRefreshDataCache | ChangedDataImpact.MustRefreshChart);
            }
        }
    }
}
