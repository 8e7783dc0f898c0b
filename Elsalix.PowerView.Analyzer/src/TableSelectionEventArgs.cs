/*
 * Carries a list of highlight ranges for a table selection. The constructor copies the input into
 * a new list, and Empty builds a fresh empty instance on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Analyzer.ViewSnapshots;

namespace Elsalix.PowerView.Analyzer
{

	public class TableSelectionEventArgs : EventArgs
	{
		private readonly List<HighlightRange> _ranges;
		public static TableSelectionEventArgs Empty => new TableSelectionEventArgs(Enumerable.Empty<HighlightRange>());
		public List<HighlightRange> Ranges => _ranges;

		public TableSelectionEventArgs(IEnumerable<HighlightRange> ranges)
		{
			_ranges = new List<HighlightRange>(ranges);
		}
	}
}
