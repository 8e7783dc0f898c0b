/*
 * Shows a preview chart of the inrush record that matches a selected trigger time, limited to
 * chosen phases. UpdatePreview stores the trigger time and phases, then UpdateInrush asks the
 * provider for the record and feeds its current leaf series to the chart. Refresh repeats this
 * with the stored values. When the chart asks for its data node, the request is passed on through
 * DataNodeRequested together with the stored phases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer.ViewControls
{
    public class InrushPreview
    {
        /// <summary>
        /// Resolves a trigger time to its inrush record, or to null when none applies.
        /// </summary>
        private readonly IDependentRecordProvider _inrush;
        private readonly ChartInrushPreview _longWaveformChartDetailViewStart;
        private DateTime _triggerTime;
        /// <summary>
        /// Phases from the last UpdatePreview; an empty sequence means all phases are shown.
        /// </summary>
        IEnumerable<int> _phases;
        public event EventHandler<DataNodeWithPhasesEventArgs> DataNodeRequested;

        public Control Control { get { return _longWaveformChartDetailViewStart.GetDefaultGuiControl(); } }

        public InrushPreview(IDependentRecordProvider inrush)
        {
            _inrush = inrush;
            
            _longWaveformChartDetailViewStart = new ChartInrushPreview();
            _longWaveformChartDetailViewStart.DataNodeRequest += LongWaveformChart1DetailViewStopOnDataNodeRequest;
        }

        /// <summary>
        /// Forwards the chart's request with the record last shown in it, which is null when the
        /// last lookup found nothing.
        /// </summary>
        private void LongWaveformChart1DetailViewStopOnDataNodeRequest(object sender, EventArgs dataNodeEventArgs)
        {
            OnDataNodeRequested(new DataNodeWithPhasesEventArgs(_longWaveformChartDetailViewStart.DataNode, _phases));
        }

        private void UpdateInrush(DateTime triggerTime, ChartInrushPreview view)
        {
            DataNode inrushRecord = _inrush.GetRecord(triggerTime);
            List<DataNodeView> dataNodeViews = new List<DataNodeView>();
            // Set before the null check, so a missing record also clears the node that later
            // requests carry.
            view.DataNode = inrushRecord;
            if (inrushRecord != null)
            {
                var inrushCurrentNodes =
                    inrushRecord.GetAllChildren(x => x.IsLeaf && (x.QuantityType == QuantityType.REVRMS || x.QuantityType == QuantityType.INRUSH));
                IEnumerable<DataNodeView> dataNodeV;
                // Example: with phases {1, 3} and leaf series on phases 1, 2 and 3, only the
                // series on phases 1 and 3 are kept.
                if (_phases.Any())
                    dataNodeV = from x in inrushCurrentNodes
                                where _phases.Any(y => y == x.PhaseNo)
                                select x.DataNodeView;
                else
                    dataNodeV = inrushCurrentNodes.Select(x => x.DataNodeView).ToList();

                _longWaveformChartDetailViewStart.SetButtonVisible();
                view.UpdateImmediately(dataNodeV);
            }
            else
            {
                _longWaveformChartDetailViewStart.SetButtonInvisible();
                view.UpdateImmediately(dataNodeViews);
            }
        }

        public void Refresh()
        {
            UpdatePreview(_triggerTime, _phases);
        }

        public void UpdatePreview(DateTime triggerTime, IEnumerable<int> phases)
        {
            _phases = phases;
            // Stored before drawing so that Refresh and chart requests reuse the same values.
            _triggerTime = triggerTime;
            UpdateInrush(triggerTime, _longWaveformChartDetailViewStart);
        }

        protected virtual void OnDataNodeRequested(DataNodeWithPhasesEventArgs e)
        {
            var handler = DataNodeRequested;
            handler?.Invoke(this, e);
        }
    }
}
