/*
 * Turns the rows selected in an event grid into a range of indices on the record's time axis. Each
 * row spans StartTime to StartTime plus Duration. The earliest start and the latest end are mapped
 * to their nearest time-axis indices and returned together with the data node.
 */
using System;
using DevExpress.XtraGrid.Views.Grid;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class RvcEventsTableRange : IGetTableRange
    {
        private readonly IDataNodeView _lastDataNode;
        private readonly ISupportGridControl _eventViewer;

        public RvcEventsTableRange(IDataNodeView lastDataNode, ISupportGridControl eventViewer)
        {
            _lastDataNode = lastDataNode;
            _eventViewer = eventViewer;
        }

        public TableRangeEventArgs GetArgs()
        {
            int[] selectedTableRows = ((GridView)_eventViewer.GridControl.DefaultView).GetSelectedRows();

            // The bounds start at the opposite extremes so the first row sets both; with no
            // selected rows they stay at MaxValue and MinValue.
            DateTime minSelectedDate = DateTime.MaxValue;
            DateTime maxSelectedDate = DateTime.MinValue;

            foreach (int row in selectedTableRows)
            {
                var g = (GridView) _eventViewer.GridControl.DefaultView;
                var v = (System.Data.DataRowView)g.GetRow(row);

                DateTime startTime = Convert.ToDateTime(v["StartTime"]);
                var duration = (TimeSpan)v["Duration"];
                DateTime endTime = startTime + duration;

                if (startTime < minSelectedDate)
                {
                    minSelectedDate = startTime;
                }

                if (endTime > maxSelectedDate)
                {
                    maxSelectedDate = endTime;
                }
            }

            // Both bounds are mapped to the nearest point on the record's PQ time axis, not to the
            // grid's own row numbers.
            var tableRangeFinder = new NearestPointIndex(new TimeAxis(new TimeMeasurement(_lastDataNode.ParentRecord.PQTimeAxis.ActualDateTime, false)));
            int minSelectedRow = tableRangeFinder.GetIndex(minSelectedDate);
            int maxSelectedRow = tableRangeFinder.GetIndex(maxSelectedDate);

            return new TableRangeEventArgs(_lastDataNode, minSelectedRow, maxSelectedRow);
        }
    }
}
