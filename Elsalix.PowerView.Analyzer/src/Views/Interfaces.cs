/*
 * Declares the contracts that analyzer views and their helpers implement: adding menu and toolbar
 * items, access to grids and trees, preview updates, zoom and highlight links between tables and
 * charts, report components, snapshots, and wiring-based splitting of RMS rows into tables.
 * ISortedFilteredGridView is the central view contract. It brings together menu providers, report
 * components and snapshot access, and its update and disposal calls are driven by the presentation
 * manager.
 */
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.TreeModel;
using ReportPrinting;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Analyzer.Views.PowerPV;
using Elsalix.PowerView.Controls;
using CommonControls = Elsalix.PowerView.Controls;
using DravoTec.WinForms;

namespace Elsalix.PowerView.Analyzer.Views
{
    public interface IGetTableRange
    {
        /// <summary>
        /// Returns the current table range as event arguments, the same type that
        /// ICanRequestChartZoom carries in its link and partial delete events.
        /// </summary>
        TableRangeEventArgs GetArgs();
    }

    public interface IViewMenuProvider
    {
        /// <summary>
        /// Both methods take the caller's existing item collection and return nothing, so any items
        /// are added to that collection in place.
        /// </summary>
        void AppendMenuItems( ToolStripItemCollection menu );
        void AppendToolbarItems( ToolStripItemCollection toolbar );
    }

    internal interface ISupportGridControl
    {
        DevExpress.XtraGrid.GridControl GridControl { get; }
    }

    internal interface ISupportDataGrid
    {
        DataGridView DataGridView { get; }
    }

    public interface IClipboardMenuProvider : IViewMenuProvider
    {
        /// <summary>
        /// Adds a flag on top of the base menu and toolbar contribution, stating whether the
        /// provider takes part in the clipboard menu.
        /// </summary>
        bool SupportsClipboardMenu { get; }
    }

    /// <summary>
    /// Marked as flags so commands can be combined bitwise; each member other than None and All has
    /// a bit of its own.
    /// </summary>
    [Flags]
    public enum ClipboardCommandType
    {
        None = 0x0,
        Cut = 0x1,
        Copy = 0x2,
        Paste = 0x4,
        Delete = 0x8,
        /// <summary>
        /// All is the union of the four single commands: 0x1 | 0x2 | 0x4 | 0x8 = 0xf, so a
        /// combination such as Copy | Paste (0x6) is a subset of All.
        /// </summary>
        All = 0xf
    }

    public interface ILocalizedMenuInfo
    {
        string MenuItemText { get; }
        Image MenuItemImage { get; }
        Keys ShortcutKeys { get; }
        MenuGroupType MenuGroupType { get; }
    }

    public interface ISupportTreeViewModel
    {
        ICommandManager CommandManager { get; }
        Elsalix.PowerView.Controls.TreeViewAdv TreeView { get; }
        PresentationModel Model { get; }

        void RefreshViews( DataNode dataNode );

        ViewSnapshot CreateViewSnapshot();
    
        void CreateNewReport();
    }

    public interface IViewInfo : INotifyPropertyChanged
    {
        string Text { get; }
    }

    public interface IPreviewControl
    {
        Control GetPreviewControl();

        ChartDetailedEventView EventView { get; }
        IUpdatePreview EventPreview { get; }
    }
    public interface IUpdatePreview
    {
        /// <summary>
        /// New list is supplied if the change is on tables
        /// </summary>
        void UpdatePreview(DateTime startTime, DateTime endTime, List<int> list);
        List<TabPage> TabPages { get; }
        void Refresh();
    }

    /// <summary>
    /// The row type must implement ISupportDataGridInfo and have a parameterless constructor, so
    /// implementations can create new row instances themselves.
    /// </summary>
    public interface ISortedFilteredGridView<T> where T : ISupportDataGridInfo, new()
    {
        /// <summary>
        /// There are two update paths: one from a data node, and one from a binding list of rows
        /// that are already localized.
        /// </summary>
        void Update( IDataNodeView dataNode );
        void Update( BindingList<T> localizedList );
        void SetSupportedGuiControl( Control control );
        Control GetDefaultGuiControl();
        void Clear();

        Control Control { get; }

        bool ContainsData { get; }
        /// <summary>
        /// Menu providers are obtained per MenuGroupType, so a view can contribute different items
        /// to each group.
        /// </summary>
        IViewMenuProvider GetMenuProvider( MenuGroupType menuType );
        IClipboardMenuProvider ClipboardMenuProvider { get; }
        bool CanDisplayMultipleNodes { get; }
        IViewMenuProvider GetTabContextMenu();
        bool IsDataSupported( DataNodeType dataNodeType );
        bool IsRecordSupported( IDataNodeView recordDataNode );
        IViewContainer ParentContainer { get; }
        void Init( IViewContainer parentContainer );

        ICommandManager CommandManager { get; }
        IViewInfo ViewInfo { get; }

        IEnumerable<ISimpleReportComponent> SimpleReportComponents { get; }
        IRichReportComponent RichReportComponent { get; }

        /// <returns>True if view is disposed, False otherwise</returns>
        bool Disposed { get; }

        /// <returns>True if view can be orientated, False otherwise</returns>
        bool IsStatic { get; }

        /// <returns>True if view can be closed individually, not in Close All set</returns>
        bool CanBeClosedIndividually { get; }

        /// <returns>True if view can be closed now, False otherwise</returns>
        bool CanCloseNow { get; }

        string Name { get; }
        string Text { get; }
        int SortOrder { get; }
        int FocusPriority { get; }

        #region Methods done by PresentationManager
        /// <summary>
        /// Disposes all managed and unmanaged resources of the CustomTableView
        /// </summary>
        /// <remarks>CALLED BY PRESENTATION MANAGER</remarks>
        void Dispose();
        /// <remarks>CALLED BY PRESENTATION MANAGER</remarks>

        void DoneUpdating();
        /// <remarks>CALLED BY PRESENTATION MANAGER</remarks>
        void UpdateOnline( IDataNodeView dataNode );
        /// <remarks>CALLED BY PRESENTATION MANAGER</remarks>
        void UpdateImmediately( IDataNodeView recordDataNode );
        #endregion

        #region View Snapshot API
        /// <summary>
        /// Together with Name, these members match those of IViewSnapshotSource, although this
        /// interface does not inherit it.
        /// </summary>
        event EventHandler<SnapshotPropertyEventArgs> SnapshotDataChanged;
        IViewSnapshotManager SnapshotManager { get; }
        #endregion
    }

    /// <summary>
    /// Table-side half of the table-to-chart link. The view raises events that carry a table range
    /// or selection to request chart linking, highlighting or partial deletion.
    /// </summary>
    internal interface ICanRequestChartZoom : IView
    {
        void RequestHighLightNow();
        event EventHandler<TableRangeEventArgs> ChartLinkRequested;
        event EventHandler<TableSelectionEventArgs> ChartHighlightRequested;
        event EventHandler<TableRangeEventArgs> PartialDeleteRequested;
    }

    /// <summary>
    /// Chart-side half of the link. It takes a zoom range of doubles and a list of axis highlight
    /// regions, and gets chart data and state access through ISupportChartData.
    /// </summary>
    internal interface ICanZoom : ISupportChartData
    {
        void SetZoom( Range<double> zoom );

        void SetTableHighlightRegions( List<AxisHighlightDefinition> regions );
    }

    /// <summary>
    /// ChartState exposes the IChartState zoom and pan flags next to the chart data.
    /// </summary>
    internal interface ISupportChartData : IView
    {
        IChartData ChartData { get; }

        IChartState ChartState { get; }
    }

    /// <summary>
    /// Builds the set of views and also exposes a RecordAnalyzer and a TableToChartZoomHighlight
    /// instance.
    /// </summary>
    internal interface IViewsFactory
    {
        IEnumerable<View> CreateViews();
        RecordAnalyzer RecordAnalyzer { get; }
        TableToChartZoomHighlight TableToChartZoom { get; }
    }

    internal interface IToggleChart
    {
        void Toggle( Chart chart, int toggleNumber );
    }

    internal interface ISupportJumpToRecord
    {
        void SetButtonVisible();
        void SetButtonInvisible();
    }
}

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    internal interface IVfdFilter
    {
        /// <summary>
        /// A filter reports whether it supports a given MultipleIntervals value and supplies text
        /// describing what it supports.
        /// </summary>
        bool IsSupported( MultipleIntervals intervals );

        string GetDescriptionSupported();
    }

    public interface IProvideWiringFilter
    {
        IWiringTableFilter GetWiringTableFilter();
    }

    public interface IWiringTableFilter
    {
        /// <summary>
        /// Decide receives one row along with an array of row lists, one list per table.
        /// GetNumOfTables and GetTableHeader(i) describe those same tables by index.
        /// </summary>
        void Decide( QuantityInfo qInfo, List<LocalizedRmsSingleRow>[] tables, LocalizedRmsSingleRow singleRow );

        int GetNumOfTables();

        IRmsTableHeaderInfo GetTableHeader( int i );
    }

    public interface IRmsTableHeaderInfo
    {
        string Name { get; }
        /// <summary>
        /// Takes the target table plus two indices, one for the table and one for the header row
        /// being inserted.
        /// </summary>
        void InsertHeaderRow( TypedDataTable table, int tableIndex, int tableHeaderIndex );
    }
}
