/*
 * Turns the rows selected in a grid into a pair of indexes on the record's time axis for chart
 * linking. GetArgs takes the earliest start and the latest end over the selected rows of the
 * focused view. It then maps both times to the nearest points of the parent record's time axis.
 */
using System;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class XtraGridViewTableRange : IGetTableRange
    {
        private readonly IDataNodeView _lastDataNode;
        private readonly ISupportGridControl _eventViewer;

        public XtraGridViewTableRange(IDataNodeView lastDataNode, ISupportGridControl eventViewer)
        {
            _lastDataNode = lastDataNode;
            _eventViewer = eventViewer;
        }

        public TableRangeEventArgs GetArgs()
        {
            var startActualTime = DateTime.MaxValue;
            var endActualTime = DateTime.MinValue;

            // The focused view must be a DevExpress GridView, or the explicit cast throws; with no
            // selection the loop is skipped and DateTime.MaxValue and DateTime.MinValue reach
            // GetIndex unchanged.
            var selectedIndexes = ((DevExpress.XtraGrid.Views.Grid.GridView)_eventViewer.GridControl.FocusedView).GetSelectedRows();

            foreach (var selectedIndex in selectedIndexes)
            {
                var row = _eventViewer.GridControl.FocusedView.GetRow(selectedIndex);

                DateTime startActual;
                DateTime endActual;
                // A row from a DataTable is read through its StartTime and EndTime columns; any
                // other row must implement ISupportStartEndTime, such as
                // LocalizedPQEventGridAdapter or PQAlarmGridAdapter, or the cast throws.
                if (row is System.Data.DataRowView rowView)
                {
                    startActual = Convert.ToDateTime(rowView.Row["StartTime"]);
                    endActual = Convert.ToDateTime(rowView.Row["EndTime"]);
                }
                else
                {
                    var localizedRow = (ISupportStartEndTime)row;
                    startActual = localizedRow.StartTime;
                    endActual = localizedRow.EndTime;
                }

                // Rows spanning a to b and c to d, with a before c and b before d, give start a
                // and end d, even if the rows are not adjacent.
                if (startActual < startActualTime)
                    startActualTime = startActual;

                if (endActual > endActualTime)
                    endActualTime = endActual;
            }

            var record = _lastDataNode.ParentRecord;
            var nearestPointIndex = new NearestPointIndex(new TimeAxis(new TimeMeasurement(record.PQTimeAxis.ActualDateTime, false)));
            var startActualIndex = nearestPointIndex.GetIndex(startActualTime);
            var endActualIndex = nearestPointIndex.GetIndex(endActualTime);

            var argsActual = new TableRangeEventArgs(_lastDataNode, startActualIndex, endActualIndex);
            return argsActual;
        }

    }
}
