/*
 * Pairs a row span of a node's time data with the matching span on the time axis. The constructors
 * limit the row ends to valid ActualDateTime indexes and then derive Range, and Inflate reuses
 * that path.
 */
using System;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer
{
	public class TableRangeEventArgs : EventArgs
	{
		private readonly IDataNodeView _nodeView;

		public TableRangeEventArgs Inflate(int rowCount)
		{
			// For rows 10 to 20, Inflate(5) asks for rows 5 to 25; with 22 timestamps, the
			// constructor limits the upper end against index 21.
			return new TableRangeEventArgs(_nodeView, new Range<int>(RowRange.From - rowCount, RowRange.To + rowCount));
		}

		public Range<double> Range { get; private set; }
		public Range<int> RowRange { get; }
		public TableRangeEventArgs(IDataNodeView nodeView, int from, int to) : this(nodeView, new Range<int>(from, to))
		{
		}

		public TableRangeEventArgs(IDataNodeView nodeView, Range<int> range)
		{
			_nodeView = nodeView;
			RowRange = Limit(range, nodeView);
			CalculateTimeRange();
		}

		private static Range<int> Limit(Range<int> range, IDataNodeView nodeView)
		{
			var timeData = nodeView.TimeData;
			var from = Utility.Limit(range.From, 0, timeData.ActualDateTime.Length - 1);
			var to = Utility.Limit(range.To, 0, timeData.ActualDateTime.Length - 1);
			return new Range<int>(from, to);
		}

		private void CalculateTimeRange()
		{
			var timeData = _nodeView.TimeData;
			var convert = new Func<int, double>(i => timeData.ActualDateTime[i].ToOADate());
			// Fraction values replace OLE Automation dates when the time data asks for fractions.
			if (timeData.ShouldDisplayFractions)
			{
				convert = i => timeData.AsIntervalsInFractions[i];
			}
			Range = RowRange.Project(convert);
		}
	}
}
