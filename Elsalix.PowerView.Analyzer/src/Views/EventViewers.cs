/*
 * Two composite controls that each place a chart above a DataGridView in a horizontal
 * SplitContainer and expose the grid through ISupportDataGrid. EventViewer pairs the grid with a
 * MasterEventChart. SignallingEventViewer pairs it with a ChartPanel, keeps the record node and
 * chart data it was built for, and can turn the grid's current-cell changes into a
 * SelectedRowChanged event. In both, ChartVisible collapses or restores the upper panel and leaves
 * the grid filling the control.
 */
using System;
using System.Windows.Forms;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The events table of a record under the timeline of all its events (MasterEventChart);
    /// the timeline can be hidden when the listed events cannot be drawn on it.
    /// </summary>
    public class EventViewer : UserControl, Views.ISupportDataGrid
    {
        /// <summary>
        /// Horizontal orientation puts Panel1 above Panel2, so the chart sits on top and the grid
        /// below.
        /// </summary>
        private readonly SplitContainer _split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
        private readonly MasterEventChart _eventChart = new MasterEventChart { Dock = DockStyle.Fill };
        private readonly DataGridView _dataGridView = new DataGridView { Dock = DockStyle.Fill };

        public EventViewer()
        {
            _split.Panel1.Controls.Add(_eventChart);
            _split.Panel2.Controls.Add(_dataGridView);
            // Only the split container is a direct child; the chart and the grid sit inside its
            // panels.
            Controls.Add(_split);
        }

        public DataGridView DataGridView
        {
            get { return _dataGridView; }
        }

        public MasterEventChart EventChart
        {
            get { return _eventChart; }
        }

        public bool ChartVisible
        {
            get { return !_split.Panel1Collapsed; }
            // Hiding the chart collapses Panel1, so Panel2 and its grid take the whole height.
            set { _split.Panel1Collapsed = !value; }
        }
    }

    /// <summary>
    /// The signalling events table of a record under the chart of the selected event's signal.
    /// While its handler is attached, moving the current row raises SelectedRowChanged so the
    /// chart can follow.
    /// </summary>
    public class SignallingEventViewer : UserControl, Views.ISupportDataGrid
    {
        private readonly SplitContainer _split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
        private readonly ChartPanel _eventChart = new ChartPanel("SignallingEventChart") { Dock = DockStyle.Fill };
        private readonly DataGridView _dataGridView = new DataGridView { Dock = DockStyle.Fill };
        /// <summary>
        /// Lets AttachHandler and RemoveHandler keep exactly zero or one CurrentCellChanged
        /// subscription, whatever order they are called in.
        /// </summary>
        private bool _handlerAttached;

        public SignallingEventViewer(IDataNodeView dataNode)
        {
            DataNode = dataNode;
            _split.Panel1.Controls.Add(_eventChart);
            _split.Panel2.Controls.Add(_dataGridView);
            Controls.Add(_split);
        }

        public IDataNodeView DataNode { get; private set; }

        public DataGridView DataGridView
        {
            get { return _dataGridView; }
        }

        public ChartPanel EventChart
        {
            get { return _eventChart; }
        }

        /// <summary>
        /// Held for callers in this assembly; the viewer itself never reads it.
        /// </summary>
        internal IChartData ChartData { get; set; }

        public bool ChartVisible
        {
            get { return !_split.Panel1Collapsed; }
            set { _split.Panel1Collapsed = !value; }
        }

        public event EventHandler SelectedRowChanged;

        /// <summary>
        /// Repeated calls do nothing more once the handler is attached.
        /// </summary>
        public void AttachHandler()
        {
            if (_handlerAttached)
                return;
            _dataGridView.CurrentCellChanged += DataGridView_CurrentCellChanged;
            _handlerAttached = true;
        }

        public void RemoveHandler()
        {
            if (!_handlerAttached)
                return;
            _dataGridView.CurrentCellChanged -= DataGridView_CurrentCellChanged;
            _handlerAttached = false;
        }

        /// <summary>
        /// Row last reported, or -1 for no current cell. RemoveHandler does not reset it, so after
        /// reattaching, a move to that same row is not raised.
        /// </summary>
        private int _lastRow = -1;

        private void DataGridView_CurrentCellChanged(object sender, EventArgs e)
        {
            // CurrentCellChanged also fires on column moves and when the cell is cleared. Only a
            // row change gets through: moving from row 3 column 1 to row 3 column 2 raises
            // nothing, while clearing the cell after row 3 raises once, with -1 stored.
            int row = _dataGridView.CurrentCell == null ? -1 : _dataGridView.CurrentCell.RowIndex;
            if (row == _lastRow)
                return;
            _lastRow = row;
            // The grid's EventArgs are passed through, so subscribers read the new row from
            // DataGridView.CurrentCell.
            SelectedRowChanged?.Invoke(this, e);
        }
    }
}
