/*
 * Turns the rows selected in a signalling-event grid into indices on the record's time axis,
 * running from the earliest StartTime to the latest EndTime of the selected events.
 */
using System;
using Equin.ApplicationFramework;
using System.ComponentModel;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
	internal class SignallingEventsTableRange : IGetTableRange
	{
		private readonly IDataNodeView _lastDataNode;
		private readonly ISupportDataGrid _eventViewer;

		public SignallingEventsTableRange(IDataNodeView lastDataNode, ISupportDataGrid eventViewer)
		{
			_lastDataNode = lastDataNode;
			_eventViewer = eventViewer;
		}

		public TableRangeEventArgs GetArgs()
		{
			var selectedRows = new BindingList<LocalizedPQSignallingEvent>();
			// Each selected row is expected to be bound to an ObjectView wrapping a
			// LocalizedPQSignallingEvent, and the wrapped event is collected.
			for (int i = 0; i < _eventViewer.DataGridView.SelectedRows.Count; i++)
			{
				var row = _eventViewer.DataGridView.SelectedRows[i].DataBoundItem as ObjectView<LocalizedPQSignallingEvent>;
				selectedRows.Add(row.Object);
			}

			// At least one row must be selected, because Min and Max throw on an empty list.
			DateTime minSelectedDate = selectedRows.Min(x => x.StartTime);
			DateTime maxSelectedDate = selectedRows.Max(x => x.EndTime);

			var tableRangeFinder = new NearestPointIndex(new TimeAxis(new TimeMeasurement(_lastDataNode.ParentRecord.PQTimeAxis.ActualDateTime, false)));
			int minSelectedRow = tableRangeFinder.GetIndex(minSelectedDate);
			int maxSelectedRow = tableRangeFinder.GetIndex(maxSelectedDate);

			return new TableRangeEventArgs(_lastDataNode, minSelectedRow, maxSelectedRow);
		}
	}
}
