/*
 * Grid view listing the inrush events of a record next to a preview chart of the selected event.
 * GetDefaultGuiControl wires the parts: selecting a grid row updates the InrushPreview with its
 * trigger time and channels, and a data-node request from the preview goes to the RecordAnalyzer.
 * Update fills the grid from the node's inrush list only while the grid has no data source, and
 * the context menu offers a link from a table range to a chart. GetDefaultGuiControl must run
 * before Update, since Update works on the viewer it creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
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
    internal sealed class InrushTableView : SortedFilteredXtraGridView<LocalizedPQInrush>, ICanRequestChartZoom, IViewSnapshotSource
    {
        private readonly RecordAnalyzer _recordAnalyzer;
        private readonly DataNode _parentDataNode;
        private InrushTableViewer _inrushViewer;
        private InrushPreview _inrushPreview;

        public override Control Control
        {
            get
            {
                return _inrushViewer;
            }
        }

        public InrushTableView(RecordAnalyzer recordAnalyzer, DataNode parent)
        {
            _recordAnalyzer = recordAnalyzer;
            _parentDataNode = parent;
        }


        public override bool ContainsData { get { return true; } }
        public override Control GetDefaultGuiControl()
        {
            // The provider is built from the children of the parent node's parent, and the preview
            // looks up the record for each trigger time there.
            var applicableRecordProvider = new ApplicableInrushProvider(_parentDataNode.Parent.DataNodes);

            _inrushPreview = new InrushPreview(applicableRecordProvider);
            _inrushPreview.DataNodeRequested += InrushPreviewOnDataNodeRequested;
            var control = new InrushTableViewer(_inrushPreview);
            control.ParentEventChanged += TransientViewerOnParentEventChanged;

            // The base class receives the inner grid, while the override stores the whole viewer
            // that Control returns.
            base.SetSupportedGuiControl(control.GridControl);
            SetSupportedGuiControl(control);

            return control;
        }

        /// <summary>
        /// Passes the requested node and its phases on so the analyzer can make it the active
        /// record.
        /// </summary>
        private void InrushPreviewOnDataNodeRequested(object sender, DataNodeWithPhasesEventArgs args)
        {
            _recordAnalyzer.OnActiveRecordRequest(args);
        }

        private void TransientViewerOnParentEventChanged(object sender, GridSelectedInrushArgs args)
        {
            // The channels of the selected row become the phase filter of the preview.
            _inrushPreview.UpdatePreview(args.TriggerTime, args.Channels);
        }

        public override void SetSupportedGuiControl(Control control)
        {
            _inrushViewer = control as InrushTableViewer;
        }

        protected override BindingList<LocalizedPQInrush> GetLocalizedRowList(IDataNodeView dataNode)
        {
            return dataNode.GetInrushList();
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

        public override void Update(IDataNodeView dataNode)
        {
            // Rows are read on every call, but LastDataNode only moves when the node returned a
            // list.
            _listOfRows = GetLocalizedRowList(dataNode);

            if (_listOfRows != null)
                LastDataNode = dataNode;

            
            // Once a data source is set, later updates leave the grid as it is.
            if (_inrushViewer.GridControl.DataSource == null)
            {
                // Example: with CurrentMax values 12.5, 340 and 87, the formatter is built from
                // the range 12.5 to 340.
                var min = _listOfRows.Min(x => x.CurrentMax);
                var max = _listOfRows.Max(x => x.CurrentMax);
                FloatingPointFormatter formater = new RangeBasedFloatingPoint(min, max);
                var gridModelAdapter = new BindingList<PQInrushGridAdapter>();
                
                foreach (LocalizedPQInrush localizedPQTransient in _listOfRows)
                {
                    var row = new PQInrushGridAdapter(localizedPQTransient);
                    gridModelAdapter.Add(row);
                }
                // The adapters are turned into a DataTable, which is what the grid binds to.
                _inrushViewer.GridControl.DataSource = DataTableHelper.ConvertToDataTable(gridModelAdapter);
                // Column captions take the unit information of the first row.
                _inrushViewer.SetColumnText(gridModelAdapter.FirstOrDefault().UnitInfo);
                _inrushViewer.SetValuePattern(formater);
            }
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            if (!NodeTypeExtensions.IsNodeTypeRecordIp(recordDataNode.DataNodeType))
                return false;

            // A Record IP node is only supported when it has at least one inrush row.
            return recordDataNode.GetInrushList().Count > 0;
        }

        public override string Text { get { return Localization.GetString("InrushTable"); } }
        public override string Name { get { return Localization.GetInvariantString("InrushTable"); } }
        public override int SortOrder { get { return 600; } }
        public override int FocusPriority { get { return 500; } }


        public override IEnumerable<ISimpleReportComponent> SimpleReportComponents
        {
            get { return new SortedFilteredXtraGridViewReportComponent<LocalizedPQInrush>(this).FromSingleItem(); }
        }

        protected override void AppendMenuItems(ContextMenuStrip contextMenuStrip)
        {
            base.AppendMenuItems(contextMenuStrip);
            // A separator is added only when the base class already put items in the menu.
            if (contextMenuStrip.Items.Count > 0)
                contextMenuStrip.Items.Add(new ToolStripSeparator());

            // The link item gets its table range from the last node with rows and the viewer, and
            // reports through OnChartLinkRequested.
            IGetTableRange recordTableView = new XtraGridViewTableRange(LastDataNode, _inrushViewer);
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
