/*
 * Drives a single TransientChartPreview from a trigger time and a phase number. UpdatePreview
 * stores both and asks the dependent-record provider for the record at that time. When a record
 * exists, its long-waveform leaf nodes are charted and the jump button is shown; otherwise the
 * chart is cleared and the button hidden. Refresh repeats the last request, and a jump click
 * becomes DataNodeRequested carrying the stored record and phase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    public class TransientPreview
    {
        private readonly IDependentRecordProvider _transient;
        private readonly TransientChartPreview _longWaveformChartDetailViewStart;
        /// <summary>
        /// Last trigger time and phase; before any UpdatePreview call, Refresh uses
        /// DateTime.MinValue and phase 0.
        /// </summary>
        private DateTime _triggerTime;
        int   _phaseNo;

        public event EventHandler<DataNodeWithPhasesEventArgs> DataNodeRequested;

        public Control Control
        {
            get
            {
                // Each read calls GetDefaultGuiControl on the chart view again.
                return  _longWaveformChartDetailViewStart.GetDefaultGuiControl();
            }
        }
        public TransientPreview(IDependentRecordProvider transient)
        {
            _transient = transient;
            _longWaveformChartDetailViewStart = new TransientChartPreview();
            _longWaveformChartDetailViewStart.DataNodeRequest += LongWaveformChart1DetailViewStopOnDataNodeRequest;
        }

        private void LongWaveformChart1DetailViewStopOnDataNodeRequest(object sender, EventArgs dataNodeEventArgs)
        {
            // The request carries a one-element phase list, e.g. [2] after UpdatePreview(t, 2), or
            // [-1] when all phases were shown.
            List<int> phases = new List<int>();
            phases.Add(_phaseNo);
            OnDataNodeRequested(new DataNodeWithPhasesEventArgs(_longWaveformChartDetailViewStart.DataNode, phases));
        }

        private void UpdateTransient(DateTime triggerTime, TransientChartPreview view)
        {
            DataNode record = _transient.GetRecord(triggerTime);
            var empty = new List<DataNodeView>();
            view.DataNode = record;
            if (record != null)
            {
                IEnumerable<DataNodeView> dataNodeViews;
                var dataNodes = record.GetAllChildren(x => x.IsLeaf && (x.QuantityType == QuantityType.LongWaveformL || x.QuantityType == QuantityType.LongWaveformN));
              
                // A phase number of zero or more keeps only nodes of that phase, e.g. 1 keeps
                // nodes with PhaseNo 1, while a negative number keeps all of them. The query is
                // lazy and runs when UpdateImmediately enumerates it.
                if (_phaseNo >= 0)
                {
                    dataNodeViews = dataNodes.Where(y=> y.PhaseNo == _phaseNo).Select(x => x.DataNodeView);
                }
                else
                {
                    dataNodeViews = dataNodes.Select(x => x.DataNodeView);
                }

                
                _longWaveformChartDetailViewStart.SetButtonVisible();
                view.UpdateImmediately(dataNodeViews);
                view.Init();
            }
            else
            {
                // With no record at the trigger time, the chart gets an empty list and the button
                // is hidden, and DataNode was already set to null above.
                _longWaveformChartDetailViewStart.SetButtonInvisible();
                view.UpdateImmediately(empty);
            }
        }

        public void Refresh()
        {
            UpdatePreview(_triggerTime, _phaseNo);
        }

        public void UpdatePreview(DateTime triggerTime, int phaseNo)
        {

            _phaseNo = phaseNo;
            _triggerTime = triggerTime;
            UpdateTransient(triggerTime, _longWaveformChartDetailViewStart);

        }

        protected virtual void OnDataNodeRequested(DataNodeWithPhasesEventArgs e)
        {
            DataNodeRequested?.Invoke(this, e);
        }
    }
}
