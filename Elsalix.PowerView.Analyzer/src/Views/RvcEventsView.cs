using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <seealso cref="Elsalix.PowerView.Analyzer.Views.SortedFilteredXtraGridView{Elsalix.PowerView.Presentation.ClassLocalization.LocalizedPQRvc}" />
    /// <seealso cref="Elsalix.PowerView.Analyzer.ViewSnapshots.IViewSnapshotSource" />
    internal sealed class RvcEventsView : SortedFilteredXtraGridView<LocalizedPQRvc>, ICanRequestChartZoom, IViewSnapshotSource
    { 
        /// <summary>
        /// Holds the composite viewer; its grid is handed to the base view separately, so both must
        /// refer to the same viewer instance.
        /// </summary>
        private RvcViewerV3 _eventViewer;

        /// <summary>
        /// Gets the default GUI control.
        /// </summary>
        /// <returns></returns>
        public override Control GetDefaultGuiControl()
        {
            // The grid inside the viewer is registered with the base class first, then this
            // override stores the viewer itself; swapping the calls would leave the base bound to
            // the wrong control.
            RvcViewerV3 rvcViewer = new RvcViewerV3();
            base.SetSupportedGuiControl(rvcViewer.GridControl);
            this.SetSupportedGuiControl(rvcViewer);
            return rvcViewer;
        }

        /// <summary>
        /// Sets the supported GUI control.
        /// </summary>
        /// <param name="control">The control.</param>
        public override void SetSupportedGuiControl(Control control)
        {
            // A control that is not an RvcViewerV3 leaves the field null, and Control, Update and
            // the menu code then fail.
            _eventViewer = control as RvcViewerV3;
        }

        /// <summary>
        /// EC does not have tab. Control is the viewer.
        /// </summary>
        /// <value>
        /// The control.
        /// </value>
        public override Control Control { get { return _eventViewer; } }

        /// <summary>
        /// Raised when ChartLinkRequested.
        /// </summary>
        [Description("Raised when ChartLinkRequested.")]
        public event EventHandler<TableRangeEventArgs> ChartLinkRequested;

        /// <summary>
        /// Updates the specified data node.
        /// </summary>
        /// <param name="dataNode">The data node.</param>
        public override void Update(IDataNodeView dataNode)
        {
            // The list is assigned even when null; the null case only keeps LastDataNode from
            // moving to a node with no events.
            _listOfRows = GetLocalizedRowList(dataNode);

            if (_listOfRows != null)
                LastDataNode = dataNode;

            // The data source is bound only once, so later updates with a different node do not
            // rebind the grid.
            if (_eventViewer.GridControl.DataSource == null)
            {
                BindingList<LocalizedPQRvc> listRvc = new BindingList<LocalizedPQRvc>();
                // Copying into a BindingList first lets ConvertToDataTable build the table; a null
                // list from the node throws here.
                _listOfRows.ForEach(x => listRvc.Add(x));
                _eventViewer.GridControl.DataSource = DataTableHelper.ConvertToDataTable(listRvc);
            }
        }

        /// <summary>
        /// Determines whether [is record supported] [the specified record data node].
        /// </summary>
        /// <param name="recordDataNode">The record data node.</param>
        /// <returns>
        ///   <c>true</c> if [is record supported] [the specified record data node]; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            // Null-conditional count: a node with no event list gives null, which compares as
            // false, so only nodes with at least one event are supported.
            return recordDataNode.GetRvcEventList()?.Count > 0;
        }

        /// <summary>
        /// Gets the localized row list. For each instance of view, this list represents a <c>DataSource</c> for DataGridView
        /// </summary>
        /// <param name="dataNode">The data node.</param>
        /// <returns>Localized row list</returns>
        protected override BindingList<LocalizedPQRvc> GetLocalizedRowList(IDataNodeView dataNode)
        {
            return dataNode.GetRvcEventList();
        }

        /// <summary>
        /// Gets a value indicating whether [allow sorting].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [allow sorting]; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// Default implementation of sorting allows you to sort only one column at time.
        /// If you want to sort by multiple columns see <c>SortedFilteredXtraGridView</c>
        /// </remarks>
        protected override bool AllowSorting
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether [allow filtering].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [allow filtering]; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// Default implementation of filtering allows you to filter multiple columns
        /// If you want to filter only one see <c>SortedFilteredGridView</c>
        /// </remarks>
        protected override bool AllowFiltering
        {
            get { return true; }
        }


        /// <summary>
        /// Determines whether [is data supported] [the specified data node type].
        /// </summary>
        /// <param name="dataNodeType">Type of the data node.</param>
        /// <returns>
        /// True if [is data supported] [the specified data node type]; otherwise, false.
        /// </returns>
        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            // Only voltage event log nodes are shown in this view.
            return dataNodeType == DataNodeType.RvcEventsGroup;
        }


        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public override string Text
        {
            get { return Localization.GetString("ViewNameRvcEvents"); }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name
        {
            get { return Localization.GetInvariantString("ViewNameRvcEvents"); }
        }

        /// <summary>
        /// Gets the sort order.
        /// </summary>
        /// <value>
        /// The sort order.
        /// </value>
        public override int SortOrder
        {
            // Same sort order and focus priority as the signalling events view, so neither
            // outranks the other.
            get { return 500; }
        }


        /// <summary>
        /// Gets the focus priority. If some view is currently active and new node is selected. If this view has higher priority new view will be displayed.
        /// </summary>
        /// <value>
        /// The focus priority.
        /// </value>
        public override int FocusPriority
        {
            get { return 400; }
        }


        /// <summary>
        /// Simple report components.
        /// </summary>
        /// <value>
        /// The simple report components.
        /// </value>
        public override IEnumerable<ISimpleReportComponent> SimpleReportComponents
        {
            // The report contains exactly one component: the sorted and filtered grid as shown.
            get { return new SortedFilteredXtraGridViewReportComponent<LocalizedPQRvc>(this).FromSingleItem(); }
        }

        /// <summary>
        /// Appends the menu items.
        /// </summary>
        /// <param name="contextMenuStrip">The context menu strip.</param>
        protected override void AppendMenuItems(ContextMenuStrip contextMenuStrip)
        {
            base.AppendMenuItems(contextMenuStrip);

            // A separator is added only when the base added items, so the menu never starts with a
            // separator.
            if (contextMenuStrip.Items.Count > 0)
                contextMenuStrip.Items.Add(new ToolStripSeparator());

            // The range is built from the node and viewer at the time the menu opens, so it
            // reflects the current selection.
            IGetTableRange tableRange = new RvcEventsTableRange(LastDataNode, _eventViewer);

            TableToChartLink tableToChartLink = new TableToChartLink(OnChartLinkRequested, tableRange);
            tableToChartLink.AppendMenuItems(contextMenuStrip.Items);
        }


        #region IViewSnapshotSource Members

        /// <summary>
        /// Requests the high light now.
        /// </summary>
        public void RequestHighLightNow()
        {
        }


        /// <summary>
        /// Copying the delegate before the null check keeps a concurrent unsubscribe from causing a
        /// null call.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void OnChartLinkRequested(TableRangeEventArgs e)
        {
            var handler = ChartLinkRequested;
            if (null != handler)
            {
                handler.Invoke(this, e);
            }
        }


        /// <summary>
        /// Raised when ChartHighlightRequested.
        /// </summary>
        public event EventHandler<TableSelectionEventArgs> ChartHighlightRequested
        {
            // Highlight subscriptions are accepted and dropped; this view never raises the event.
            add { }
            remove { }
        }

        /// <summary>
        /// Raised when PartialDeleteRequested.
        /// </summary>
        [Description("Raised when PartialDeleteRequested.")]
        public event EventHandler<TableRangeEventArgs> PartialDeleteRequested;

        [System.Diagnostics.DebuggerStepThrough]
        private void OnPartialDeleteRequested(TableRangeEventArgs e)
        {
            var handler = PartialDeleteRequested;
            if (null != handler)
            {
                handler.Invoke(this, e);
            }
        }

        #endregion
    }
}
