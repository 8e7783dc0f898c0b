/*
 * Turns the rows selected in an event grid into an index range on a record's time axis. GetArgs
 * collects the start/end-time objects behind the selected rows and takes the earliest start and
 * the latest end. It maps each of these to the nearest point index on the time axis of the given
 * node's parent record. It returns both indices together with that node.
 */
using System;
using Equin.ApplicationFramework;
using System.ComponentModel;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer
{
    internal class GridViewTableRange : IGetTableRange
    {
        private readonly IDataNodeView _lastDataNode;
        private readonly ISupportDataGrid _eventViewer;
        public GridViewTableRange(IDataNodeView lastDataNode, ISupportDataGrid eventViewer)
        {           
            _lastDataNode = lastDataNode;
            _eventViewer = eventViewer;
        }

        public TableRangeEventArgs GetArgs()
        {          
            BindingList<ISupportStartEndTime> getRows = new BindingList<ISupportStartEndTime>();
            for (int i = 0; i < _eventViewer.DataGridView.SelectedRows.Count; i++)
            {
                var recordDataNode = _eventViewer.DataGridView.SelectedRows[i].DataBoundItem as ObjectView<ISupportStartEndTime>;
                getRows.Add(recordDataNode.Object);
            }
            
            // Min and Max throw on an empty sequence, so at least one row must be selected before
            // GetArgs is called.
            DateTime minStartTime = getRows.Min(x => x.StartTime);
            DateTime maxEndTime = getRows.Max(x => x.EndTime);
            NearestPointIndex axis = new NearestPointIndex(new TimeAxis(new TimeMeasurement(_lastDataNode.ParentRecord.PQTimeAxis.ActualDateTime, false)));
            var start = axis.GetIndex(minStartTime);
            var stop = axis.GetIndex(maxEndTime);

            return new TableRangeEventArgs(_lastDataNode, start, stop);
        }
    }
}
