/*
 * Grid view listing the transients of a record next to a preview chart of the selected one.
 * Selecting a row passes its trigger time and phase to the TransientPreview, and a data-node
 * request from the preview goes to the RecordAnalyzer as the new active record. Each Update reads
 * the node's transient list, refreshes the preview and rebuilds the grid when it has no source yet
 * or a different node brings rows. The context menu links a table range to a chart.
 * GetDefaultGuiControl has to run first, since Update uses the viewer and preview it creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal sealed class TransientTableView : SortedFilteredXtraGridView<LocalizedPQTransient>, ICanRequestChartZoom, IViewSnapshotSource
    {
        private readonly RecordAnalyzer _recordAnalyzer;
        private readonly DataNode _parentDataNode;
        private TransientViewer _transientViewer;
        private TransientPreview _transientPreview;

        public override Control Control
        {
            get
            {
                return _transientViewer;
            }
        }

        public TransientTableView(RecordAnalyzer recordAnalyzer, DataNode parent)
        {
            _recordAnalyzer = recordAnalyzer;
            _parentDataNode = parent;
        }


        public override bool ContainsData { get { return true; } }
        public override Control GetDefaultGuiControl()
        {
            // Unlike the inrush table, the provider is built from the parent node itself rather
            // than from its parent's children.
            var applicableRecordProvider = new ApplicableTransientProvider(_parentDataNode);

            _transientPreview = new TransientPreview(applicableRecordProvider);
            _transientPreview.DataNodeRequested += TransientPreviewOnDataNodeRequested;
            var control = new TransientViewer(_transientPreview);
            control.ParentEventChanged += TransientViewerOnParentEventChanged;

            // The base class receives the inner grid, while the override keeps the whole viewer
            // for Control and Update.
            base.SetSupportedGuiControl(control.GridControl);
            SetSupportedGuiControl(control);

            return control;
        }

        private void TransientPreviewOnDataNodeRequested(object sender, DataNodeWithPhasesEventArgs args)
        {
            _recordAnalyzer.OnActiveRecordRequest(args);
        }

        private void TransientViewerOnParentEventChanged(object sender, GridSelectedTransientArgs args)
        {
            // The selected row's phase becomes the preview's phase selection.
            _transientPreview.UpdatePreview(args.TriggerTime, args.Phase);
        }

        public override void SetSupportedGuiControl(Control control)
        {
            _transientViewer = control as TransientViewer;
        }

        protected override BindingList<LocalizedPQTransient> GetLocalizedRowList(IDataNodeView dataNode)
        {
            return dataNode.GetTransientList();
        }

        protected override bool AllowSorting { get { return true; } }
        protected override bool AllowFiltering { get { return true; } }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType.IsNodeTypeRecordIp();
        }

        public override void UpdateImmediately(IDataNodeView recordDataNode)
        {
            Update(recordDataNode);
        }

        /// <summary>
        /// The row list is refreshed every call, but the grid is only built while its source is
        /// still null or when a different data node brings rows.
        /// </summary>
        public override void Update(IDataNodeView dataNode)
        {
            // Read before LastDataNode is replaced, so the check below can tell whether the node
            // changed.
            var previousDataNode = LastDataNode;
            _listOfRows = GetLocalizedRowList(dataNode);

            if (_listOfRows != null)
                LastDataNode = dataNode;
            // Redraws the preview with the trigger time and phase it last received.
            _transientPreview.Refresh();
            // Example: a first call with node A builds the grid, and a second call with A leaves
            // it. A call with node B that has rows rebuilds it. A node whose list is null leaves
            // both the grid and LastDataNode as they were.
            if (_transientViewer.GridControl.DataSource == null
                || (_listOfRows != null && !ReferenceEquals(dataNode, previousDataNode)))
            {

                BindingList<PQTransientGridAdapter> gridModelAdapter = new BindingList<PQTransientGridAdapter>();
                for (int i = 0; i < _listOfRows.Count; i++)
                {
                    LocalizedPQTransient localizedPQTransient = _listOfRows[i];
                    var row = new PQTransientGridAdapter(localizedPQTransient);
                    gridModelAdapter.Add(row);
                }
                // Each rebuild replaces the grid's source with a fresh DataTable of the adapted
                // rows.
                _transientViewer.GridControl.DataSource = DataTableHelper.ConvertToDataTable(gridModelAdapter);
            }
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            if (!NodeTypeExtensions.IsNodeTypeRecordIp(recordDataNode.DataNodeType))
                return false;

            // A Record IP node only qualifies when it lists at least one transient.
            return recordDataNode.GetTransientList().Count > 0;
        }

        public override string Text { get { return Localization.GetString("TransientTable"); } }
        public override string Name { get { return Localization.GetInvariantString("TransientTable"); } }
        public override int SortOrder { get { return 600; } }
        public override int FocusPriority { get { return 500; } }


        public override IEnumerable<ISimpleReportComponent> SimpleReportComponents
        {
            get { return new SortedFilteredXtraGridViewReportComponent<LocalizedPQTransient>(this).FromSingleItem(); }
        }

        protected override void AppendMenuItems(ContextMenuStrip contextMenuStrip)
        {
            base.AppendMenuItems(contextMenuStrip);
            // A separator goes in only when the base class added items first.
            if (contextMenuStrip.Items.Count > 0)
                contextMenuStrip.Items.Add(new ToolStripSeparator());

            // The link item gets its table range from the last node with rows and the viewer, and
            // reports through OnChartLinkRequested.
            IGetTableRange recordTableView = new XtraGridViewTableRange(LastDataNode, _transientViewer);
            TableToChartLink transientTableToChartMenuItem = new TableToChartLink(OnChartLinkRequested, recordTableView);
            transientTableToChartMenuItem.AppendMenuItems(contextMenuStrip.Items);
        }


        public event EventHandler<TableRangeEventArgs> ChartLinkRequested;
        public event EventHandler<TableSelectionEventArgs> ChartHighlightRequested;

        [DebuggerStepThrough]
        private void OnChartLinkRequested(TableRangeEventArgs e)
        {
            // Copying the delegate keeps the null check and the call on the same handler list.
            var handler = ChartLinkRequested;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Raised when PartialDeleteRequested.
        /// </summary>
        [Description("Raised when PartialDeleteRequested.")]
        public event EventHandler<TableRangeEventArgs> PartialDeleteRequested;

        [DebuggerStepThrough]
        private void OnPartialDeleteRequested(TableRangeEventArgs e)
        {
            var handler = PartialDeleteRequested;
            if (handler != null) handler(this, e);
        }

        private void OnChartHighlightRequested(TableSelectionEventArgs e)
        {
            var handler = ChartHighlightRequested;
            if (handler != null) handler(this, e);
        }

        public void RequestHighLightNow()
        {
        }
    }
}
