/*
 * Tree menu action that edits the demand-current settings behind a Current_Harmonics_TDD channel.
 * It applies to a channel node, or to a group node through its first child. After a confirmed
 * change it stores the user-specified flag and the average current on the record's properties and
 * rebuilds the TDD channel with TddCalculator. It then refreshes the node's views and notifies
 * views to refresh dynamic views, the data cache and the chart.
 */
using System;
using System.Drawing;
using System.Linq;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PQ.Calculator;

namespace Elsalix.PowerView.Analyzer
{
    internal class ChangeDemandCurrentMenuItem : NodeMenuItem
    {
        public ChangeDemandCurrentMenuItem(ISupportTreeViewModel dataExplorer) : base(dataExplorer)
        {
        }

        public override bool SupportsNode(DataNode dataNode)
        {
            return GetTDDChannelForThisNode(dataNode) != null;
        }

        /// <summary>
        /// A group node is resolved through its first child; with no children the result is
        /// null.
        /// </summary>
        private PQ.PQChannel GetTDDChannelForThisNode(DataNode dataNode)
        {
            if (dataNode.DataNodeType == DataNodeType.Group)
            {
                dataNode = dataNode.GetAllChildren().FirstOrDefault();
            }

            PQ.PQChannel channel = dataNode?.ActualData as PQ.PQChannel;
            // A missing node, a non-channel or any other quantity type yields null, so
            // SupportsNode returns false.
            return (channel?.QuantityInfo.QuantityType != PQ.QuantityType.Current_Harmonics_TDD)
                ? null
                : channel;
        }

        public override bool SupportsNullNode()
        {
            return false;
        }

        public override MenuGroupType MenuGroupType => MenuGroupType.Action;
        public override string MenuItemText => Presentation.Localization.GetString("MenuItemTDDCalculationSettings");
        public override Image MenuItemImage => null;

        protected override void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
            // The node is resolved again on click, and a missing node or non-TDD channel ends the
            // click without changes.
            DataNode dataNode = TreeView.SelectedNode.DataNode;
            if (dataNode == null)
            {
                return;
            }

            PQ.PQChannel dataChannel = GetTDDChannelForThisNode(dataNode);
            if (dataChannel == null)
            {
                return;
            }

            // Settings are read from and written to the properties of the single record above the
            // channel's parent record.
            PQ.PQDataSingleRecord record = dataChannel.ParentRecord.ParentPQDataSingleRecord;
            PQ.PQRecordProperties recordProperties = record.PQRecordProperties;
            GetIDemSettingsForm.IDemSettings settings =
                new GetIDemSettingsForm.IDemSettings(recordProperties.UserSpecifiedTDDCurrent,
                    recordProperties.TDDAverageCurrent);

            using (GetIDemSettingsForm form = new GetIDemSettingsForm(settings))
            {
                // Cancelling the dialog leaves everything unchanged.
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }

                settings = form.Settings;
                // When both the flag and the current equal the stored values, nothing is written,
                // recalculated or refreshed.
                if (recordProperties.UserSpecifiedTDDCurrent == settings.UseCustomCurrentValue)
                {
                    if (recordProperties.TDDAverageCurrent.Equals(settings.CustomCurrent))
                    {
                        return;
                    }
                }

                recordProperties.UserSpecifiedTDDCurrent = settings.UseCustomCurrentValue;
                recordProperties.TDDAverageCurrent = settings.CustomCurrent;

                // Runs after the new values are stored on the record properties, so the rebuild
                // sees them.
                new TddCalculator().AddTDDChannel(record, false);

                DataExplorer.RefreshViews(dataNode);
                // The flags are ORed so that one notification covers dynamic views, the data cache
                // and the chart.
                SettingsHelper<ViewOptions>.Current.Display.NotifyViews(ChangedDataImpact.MustRefreshDynamicViews |
                                                                        ChangedDataImpact.MustRefreshDataCache |
                                                                        ChangedDataImpact.MustRefreshChart);
            }
        }
    }
}
