/*
 * A context-menu item that turns the current direction presentation on or off for the record above
 * the selected tree node. The constructor reads the record's current flag to set the check mark
 * and attaches the click handler. On click, the handler first checks that the record's non-neutral
 * current measurements each have a matching current-range measurement. Only then does it flip the
 * flag on the record's properties and ask the display settings to refresh views, caches and
 * charts.
 */
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using System;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.NodeMenus.CustomMeasurements
{
    internal sealed class CurrentDirectionMenuItem : ToolStripMenuItem
    {
        private readonly ISupportTreeViewModel _dataExplorer;

        public CurrentDirectionMenuItem(ISupportTreeViewModel dataExplorer)
        {
            _dataExplorer = dataExplorer;

            // With no parent record node the constructor returns here, so the item keeps no text,
            // check mark or click handler.
            if(_dataExplorer.TreeView.ParentRecordNode == null) return;
            // The flag stays null when ActualData is null, and in that case Checked is left at its
            // default below.
            bool? currentEnabled = ((PQDataSingleRecord)_dataExplorer.TreeView.ParentRecordNode.ActualData)?.PQRecordProperties.EnableCurrentDirectionPresentation;

            Image = null;
            Text = Localization.GetString("ContextMenuSetCurrentDirectionPresentation");
            if (currentEnabled != null) Checked = currentEnabled.Value;
            Click += MenuItemClickedEventHandler;
        }

        private void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
            PQDataSingleRecord record = ((PQDataSingleRecord)_dataExplorer.TreeView.ParentRecordNode.ActualData);
            if(record == null) return;

            // Both queries count only measurements of this one interval type, so the two counts
            // are comparable.
            IntervalType type = IntervalType._50sAvgP1_5s;
            var currentMeasurements = record.PQRecord.GetMeasurements(measurement => measurement.QuantityType == QuantityType.Current && measurement.PhaseType != PhaseType.Neutral, x => x == type);
            var currentRangeMeasurements = record.PQRecord.GetMeasurements(measurement => measurement.QuantityType == QuantityType.CurrentRange && measurement.PhaseType != PhaseType.Neutral, x => x == type);

            // There must be one range measurement per current measurement. For example, three
            // phase currents with three ranges pass, while three currents with no ranges, or none
            // of either, show the warning.
            if (currentRangeMeasurements.Count != currentMeasurements.Count || currentRangeMeasurements.Count == 0)
            {
                MessageBox.Show(Localization.GetString("CurrentRangeWarning"), Localization.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The toggle is stored on the record's properties, so every view of that record sees
            // the new state.
            record.PQRecordProperties.EnableCurrentDirectionPresentation = !record.PQRecordProperties.EnableCurrentDirectionPresentation;
            
            var dataNode = _dataExplorer.TreeView.SelectedNode.DataNode;
            if (dataNode == null) return;
            // The views are only notified when the selected node carries a data node.
            SettingsHelper<ViewOptions>.Current.Display.NotifyViews(ChangedDataImpact.MustRefreshDynamicViews | ChangedDataImpact.MustRefreshDataCache | ChangedDataImpact.MustRefreshChart | ChangedDataImpact.MustInvalidateActiveView);
        }
    }
}
