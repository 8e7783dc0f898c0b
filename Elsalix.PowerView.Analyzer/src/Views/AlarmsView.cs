/*
 * Shows a data node's alarm list in a sortable, filterable grid inside an AlarmViewer control, and
 * lets selected table ranges be sent to a chart. The grid base class is handed the viewer's inner
 * DataGridView, while Control exposes the whole viewer. Before each alarm list is read, the node's
 * alarm filter is set from the display option for native events. The same option decides whether
 * the AlarmType column appears. The view reports itself as one report component and adds
 * chart-link entries to the grid's context menu.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
  internal sealed class AlarmsView : 
    SortedFilteredGridView<LocalizedPQAlarm>, 
    ICanRequestChartZoom,
    IView,
    IDisposable, 
    IViewSnapshotSource
  {
    /// <summary>
    /// Set only by SetSupportedGuiControl; null before that call or when the control passed in was
    /// not an AlarmViewer.
    /// </summary>
    private AlarmViewer _alarmViewer;

    public override System.Windows.Forms.Control Control => this._alarmViewer;

    /// <summary>
    /// The new viewer goes through SetSupportedGuiControl before it is returned, so the base class
    /// already has its grid.
    /// </summary>
    public override System.Windows.Forms.Control GetDefaultGuiControl()
    {
      AlarmViewer alarmViewer = new AlarmViewer();
      this.SetSupportedGuiControl(alarmViewer);
      return alarmViewer;
    }

    /// <summary>
    /// A control of any other type leaves _alarmViewer null and returns without calling the base,
    /// so this call gives the base class no grid.
    /// </summary>
    public override void SetSupportedGuiControl(System.Windows.Forms.Control control)
    {
      this._alarmViewer = control as AlarmViewer;
      if (this._alarmViewer == null)
        return;
      base.SetSupportedGuiControl((System.Windows.Forms.Control) this._alarmViewer.DataGridView);
    }

    /// <summary>
    /// The filter is set on the node before GetAlarmList is called, so the option in effect at call
    /// time decides which filter the list is read with.
    /// </summary>
    protected override System.ComponentModel.BindingList<LocalizedPQAlarm> GetLocalizedRowList(IDataNodeView dataNode)
    {
      if (SettingsHelper<ViewOptions>.Current.Display.ShowNativeEventsInRecordAnalyzer)
        dataNode.SetAlarmFilter(AlarmType.Unknown);
      else
        dataNode.SetAlarmFilter((AlarmType) 65534);
      return dataNode.GetAlarmList();
    }

    public override void Update(System.ComponentModel.BindingList<LocalizedPQAlarm> localizedList)
    {
      base.Update(localizedList);
      // Chart visibility is left as it was when no node has been shown yet or the list is empty;
      // otherwise only the first row decides it.
      if (this.LastDataNode == null || localizedList.Count == 0)
        return;
      if (localizedList[0] != null)
        this._alarmViewer.ChartVisible = false;
      else
        this._alarmViewer.ChartVisible = true;
    }

    protected override DataGridInfo GetDataGridInfo(LocalizedPQAlarm instance)
    {
      // Keeps the columns in step with the filter chosen in GetLocalizedRowList: when native
      // events are hidden, the AlarmType column is removed.
      DataGridInfo dataGridInfo = base.GetDataGridInfo(instance);
      return SettingsHelper<ViewOptions>.Current.Display.ShowNativeEventsInRecordAnalyzer ? dataGridInfo : dataGridInfo.WithoutColumns("AlarmType");
    }

    protected override bool AllowSorting => true;

    protected override bool AllowFiltering => true;

    public override bool IsDataSupported(DataNodeType dataNodeType)
    {
      return dataNodeType == (DataNodeType) 1073741824L/*0x40000000*/ || dataNodeType == (DataNodeType) 2147483648L/*0x80000000*/;
    }

    /// <summary>
    /// Transient records are never offered; for others the filter is reset to AlarmType.Unknown and
    /// the view is offered only if that leaves at least one alarm.
    /// </summary>
    public override bool IsRecordSupported(IDataNodeView recordDataNode)
    {
      if (recordDataNode.DataNodeType == DataNodeType.RecordTransient)
        return false;
      // The filter stays set on the node, and a later GetLocalizedRowList call sets it again from
      // the display option.
      recordDataNode.SetAlarmFilter(AlarmType.Unknown);
      return recordDataNode.GetAlarmList().Count > 0;
    }

    public override string Text => Localization.GetString("ViewNameAlarms");

    public override string Name => Localization.GetInvariantString("ViewNameAlarms");

    public override bool IsStatic => true;

    public override int SortOrder => 600;

    public override int FocusPriority => 500;

    public override System.Collections.Generic.IEnumerable<ISimpleReportComponent> SimpleReportComponents
    {
      get
      {
        // The grid is wrapped in the base class's grid report component and reported as exactly
        // one report component.
        return EnumerableHelper.FromSingleItem<ISimpleReportComponent>(new SortedFilteredGridView<LocalizedPQAlarm>.SortedFilteredGridViewReportComponent<LocalizedPQAlarm>(this));
      }
    }

    protected override void AppendMenuItems(ContextMenuStrip contextMenuStrip)
    {
      base.AppendMenuItems(contextMenuStrip);
      // A separator is added only when the base class added items, so the menu never begins with
      // one.
      if (contextMenuStrip.Items.Count > 0)
        contextMenuStrip.Items.Add(new System.Windows.Forms.ToolStripSeparator());
      // The range is built from the node and viewer current when the menu is built.
      IGetTableRange range = new GridViewTableRange(this.LastDataNode, this._alarmViewer);
      new TableToChartLink(new System.Action<TableRangeEventArgs>(this.OnChartLinkRequested), range).AppendMenuItems(contextMenuStrip.Items);
    }

    public void RequestHighLightNow()
    {
    }

    [System.Diagnostics.DebuggerStepThrough]
    private void OnChartLinkRequested(TableRangeEventArgs e)
    {
      // Chart-link requests from the menu reach ChartLinkRequested subscribers with this view as
      // sender; with no subscribers nothing happens.
      this.ChartLinkRequested?.Invoke(this, e);
    }

    [Description("Raised when ChartLinkRequested.")]
    public event EventHandler<TableRangeEventArgs> ChartLinkRequested;

    public event EventHandler<TableSelectionEventArgs> ChartHighlightRequested;

    [Description("Raised when PartialDeleteRequested.")]
    public event EventHandler<TableRangeEventArgs> PartialDeleteRequested;
  }
}
