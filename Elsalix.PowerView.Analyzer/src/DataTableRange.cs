/*
 * Builds table-range event args by pairing a fixed data node with the partial selection's StartRow
 * and EndRow. These are read anew on each GetArgs call.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer
{
	class DataTableRange : IGetTableRange
	{
		private readonly IDataNodeView _lastDataNode;
		private readonly IPartialTableRange _selectedRange;

		public DataTableRange(IDataNodeView lastDataNode, IPartialTableRange selectedRange)
		{
			_lastDataNode = lastDataNode;
			_selectedRange = selectedRange;
		}

		public TableRangeEventArgs GetArgs()
		{
			return new TableRangeEventArgs(_lastDataNode, _selectedRange.StartRow, _selectedRange.EndRow);
		}
	}
}
