/*
 * Shows a long-waveform record as a master chart of windows above a set of detail tabs for the one
 * selected window. The selected window index is kept in the view snapshot, not in a field.
 * Snapshot switches, clicks, Previous/Next buttons and data updates therefore all end in
 * RefreshCharts, which pushes that index to the master chart and the detail tabs.
 * SetSupportedGuiControl must run before InitInternal, because InitInternal needs the master view
 * and the chart's detail panel. InitInternal in turn builds the detail tabs that RefreshCharts and
 * Events_Click rely on.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Analyzer.Views.PowerPV;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Presentation.TreeModel.LongWaveformNodeView;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.Analyzer.Views
{
	internal class MasterDetailView : DelayedUpdateView, ICanZoom, ISupportChartData, IViewSnapshotSource, ICanRequestMeasurementUpdate
	{
		#region Private fields and properties

		/// <summary>
		/// Created by GetMasterView in SetSupportedGuiControl; it supplies the clicks and the name
		/// under which the selected window is stored in the snapshot.
		/// </summary>
		private LongWaveformChartMasterView _masterView;
		/// <summary>
		/// Tab host for the detail views, built in InitInternal.
		/// </summary>
		private TabbedViewComposite _detailView;
		/// <summary>
		/// Per-window view of the record node handed to every detail tab; its SelectedWindow
		/// decides which window the tabs show.
		/// </summary>
		private LongWaveformDataNodeView _waveformWindowView;
		internal IDataNodeView RecordNode;
		private MasterDetailChart _masterDetailChart;
		public LongWaveformChartDetailView DetailedChartView;
		/// <summary>
		/// The last detail view that implements ICanZoom; zoom requests and highlight regions are
		/// forwarded to it.
		/// </summary>
		private ICanZoom _detailChartView;

		#endregion

		#region Constructors

		public MasterDetailView(IDataNodeView recordNode)
		{
			RecordNode = recordNode;
		}

		#endregion

		#region IRecordSupport members

		public override bool IsRecordSupported(IDataNodeView recordDataNode)
		{
			return recordDataNode.DataNodeType == DataNodeType.RecordLongWaveform;
		}

		public override bool IsDataSupported(DataNodeType dataNodeType)
		{
			return dataNodeType == DataNodeType.LongWaveformData;
		}

		#endregion

		#region IGuiSupport members

		/// <summary>
		/// Creating the chart also binds it through SetSupportedGuiControl, so callers get a
		/// control already wired to this view.
		/// </summary>
		public override Control GetDefaultGuiControl()
		{
			var control = new MasterDetailChart();
			SetSupportedGuiControl(control);
			return control;
		}

		#endregion

		#region DelayedUpdateView members

		/// <summary>
		/// Re-raises marker events from both the master chart and the detailed chart through this
		/// view's own MarkersSet.
		/// </summary>
		private void OnMarkersSet(object sender, TooltipContextArgs e)
		{
			OnMarkersSet(e);
		}

		#endregion

		#region View members

		public override string Text => Localization.GetString("ViewNameLongWaveform");

		public override string Name => Localization.GetInvariantString("ViewNameChartLogging");

		public override int SortOrder => 300;
		public override int FocusPriority => 100;

		/// <summary>
		/// The node is stored before base.Update so anything the base class triggers reads the new
		/// record.
		/// </summary>
		public override void Update(IDataNodeView dataNode)
		{
			RecordNode = dataNode;
			base.Update(dataNode);
		}

		#endregion

		#region DelayedUpdateView members

		/// <summary>
		/// Nodes from the last UpdateNow, replayed to the master view by RefreshCharts on snapshot
		/// changes and clicks.
		/// </summary>
		private System.Collections.Generic.List<IDataNodeView> _lastSelectedNodes = new System.Collections.Generic.List<IDataNodeView>();
		protected override void UpdateNow(System.Collections.Generic.IEnumerable<IDataNodeView> dataNodes)
		{
			_lastSelectedNodes = new System.Collections.Generic.List<IDataNodeView>(dataNodes);
			int windowNo = WindowNo;
			if (windowNo < 0) // if no selectedwindow in snapshot, selecet window with trigger time
			{
				// A negative stored index defaults to window 0, or to the window at the inrush
				// trigger time when one is set, and is written back so later reads agree.
				windowNo = 0;
				if (RecordNode.RecordProperties.InrushTriggerTimeSpecified)
				{
					windowNo = GetDefaultWindowNo();
				}
				WindowNo = windowNo;
			}
			// Goes through Events_Click with a point-type hit for the current window, so the same
			// checks and refresh apply as for a user click.
			Events_Click(null, new ChartTipEventArgs(-1, WindowNo, DravoTec.WinForms.HitType.Point));
		}
		private int GetDefaultWindowNo()
		{
			return RecordNode.LongWaveformRmsTimeMeasurement.FindFirstLowerIndex(RecordNode.RecordProperties.InrushTriggerTime);
		}
		/// <summary>
		/// Repeats UpdateNow's default-window choice, then pushes the window to the master chart
		/// and, through the shared node view, to every detail tab.
		/// </summary>
		private void RefreshCharts()
		{
			int windowNo = WindowNo;
			if (windowNo < 0) // if no selectedwindow in snapshot, selecet window with trigger time
			{
				windowNo = 0;
				if (RecordNode.RecordProperties.InrushTriggerTimeSpecified)
				{
					windowNo = GetDefaultWindowNo();
				}
				WindowNo = windowNo;
			}
			_masterView.SelectedWindow = windowNo;
			_masterView.UpdateMultiple(_lastSelectedNodes);
			_masterView.Chart.HideInfoPanel();
			_waveformWindowView.SelectedWindow = windowNo;
			_detailView.UpdateViews(_waveformWindowView);
		}
		#endregion

		#region IGuiSupport members

		public override Control Control => _masterDetailChart;

		/// <summary>
		/// A control that is not a MasterDetailChart leaves _masterDetailChart null, and the master
		/// view is then given no chart control.
		/// </summary>
		public override void SetSupportedGuiControl(Control control)
		{
			_masterDetailChart = control as MasterDetailChart;
			_masterView = GetMasterView();
			_masterView.MarkersSet += OnMarkersSet;
			if (_masterDetailChart != null)
			{
				_masterView.SetSupportedGuiControl(_masterDetailChart.MasterChart);
			}
		}
		#endregion

		/// <summary>
		/// Valid windows run from 0 to NumberOfConsecutiveWf - 1; with 8 windows that is 0 to 7.
		/// </summary>
		private bool IsWindowNoLegal(int windowNo)
		{
			return windowNo >= 0 && windowNo < RecordNode.ParentRecord.PQRecordProperties.NumberOfConsecutiveWf;
		}

		/// <summary>
		/// At window 0 the candidate -1 fails IsWindowNoLegal and nothing changes; likewise
		/// NextWindow at window 7 of 8 is ignored.
		/// </summary>
		private void PrevWindow(object sender, EventArgs e)
		{
			int windowNo = WindowNo;
			windowNo--;
			if (!IsWindowNoLegal(windowNo))
			{
				return;
			}

			WindowNo--;
			Events_Click(null, new ChartTipEventArgs(-1, WindowNo, DravoTec.WinForms.HitType.Point));
		}
		private void NextWindow(object sender, EventArgs e)
		{
			int windowNo = WindowNo;
			windowNo++;
			if (!IsWindowNoLegal(windowNo))
			{
				return;
			}

			WindowNo++;
			Events_Click(null, new ChartTipEventArgs(-1, WindowNo, DravoTec.WinForms.HitType.Point));
		}

		/// <summary>
		/// The master view is initialised and hooked first; the detail tabs are then built into the
		/// chart's DetailView panel, which exists only after SetSupportedGuiControl.
		/// </summary>
		protected override void InitInternal()
		{
			SnapshotManager.ActiveSnapshotChanged += SnapshotManager_ActiveSnapshotChanged;
			_masterView.Init(ParentContainer);

			_masterView.SnapshotDataChanged += views_SnapshotDataChanged;
			AttachHandlers();
			_waveformWindowView = new DataNodeViewProvider().GetView(RecordNode);
			var detailViews = new System.Collections.Generic.List<View>(GetDetailViews());
			foreach (var v in detailViews)
			{
				var detailViewSnapsot = v as ICanZoom;
				if (detailViewSnapsot != null)
				{
					_detailChartView = detailViewSnapsot;
				}
			}
			// The nested snapshot manager files the tabs' settings under the group named here,
			// inside this view's snapshot.
			_detailView = new TabbedViewComposite(_masterDetailChart.DetailView, detailViews, _waveformWindowView,
				CommandManager, new NestedSnapshotManager(this, "LongWfDetailsView"));
			_detailView.SnapshotPropertyChanged += views_SnapshotDataChanged;

			base.InitInternal();
		}

		/// <summary>
		/// A new active snapshot may hold a different selected window, so both charts are refreshed
		/// from it.
		/// </summary>
		private void SnapshotManager_ActiveSnapshotChanged(object sender, EventArgs e)
		{
			RefreshCharts();
		}

		private void views_SnapshotDataChanged(object sender, SnapshotPropertyEventArgs e)
		{
			OnSnapshotDataChanged(e);
		}

		/// <summary>
		/// The click handler is hooked only when the master chart exposes events, and the buttons
		/// only when a MasterDetailChart is bound; DetachHandlers mirrors these checks.
		/// </summary>
		protected virtual void AttachHandlers()
		{
			if (_masterView?.ChartData?.Events != null)
			{
				_masterView.ChartData.Events.Click += Events_Click;
			}

			if (_masterDetailChart == null)
			{
				return;
			}
			_masterDetailChart.OnButtonNextClick += NextWindow;
			_masterDetailChart.OnButtonPreviousClick += PrevWindow;
		}

		private void DetachHandlers()
		{
			if (_masterView?.ChartData?.Events != null)
			{
				_masterView.ChartData.Events.Click -= Events_Click;
			}

			if (_masterDetailChart == null)
			{
				return;
			}
			_masterDetailChart.OnButtonNextClick -= NextWindow;
			_masterDetailChart.OnButtonPreviousClick -= PrevWindow;
		}

		/// <summary>
		/// Snapshot manager for the detail tabs: it stores each tab's properties as a ViewInfo
		/// inside a named group of the parent's active snapshot.
		/// </summary>
		private class NestedSnapshotManager : IViewSnapshotManager
		{
			private readonly IViewSnapshotSource _parent;
			private readonly string _groupName;

			public NestedSnapshotManager(IViewSnapshotSource parent, string groupName)
			{
				_parent = parent;
				_groupName = groupName;
			}

			/// <summary>
			/// Shares the parent's active snapshot, so switching snapshots in the parent also
			/// switches the tabs' settings.
			/// </summary>
			public ViewSnapshot ActiveSnapshot => _parent.SnapshotManager.ActiveSnapshot;

			public event EventHandler ActiveSnapshotChanged;

			public T GetViewProperty<T>(string viewName, string propertyName) where T : ViewProperty, new()
			{
				var viewProvider = new NestedPropertyProvider<T>(_parent.SnapshotManager, viewName, _groupName, propertyName);
				return viewProvider.Property;
			}

			private class NestedPropertyProvider<T> : ViewPropertyProvider<T>
				where T : ViewProperty, new()
			{
				private readonly string _viewName;

				public NestedPropertyProvider(IViewSnapshotManager manager, string viewName, string groupName, string propName) : base(manager, groupName, propName)
				{
					_viewName = viewName;
				}

				protected override ViewInfo GetActiveView()
				{
					// The base resolves the group entry; the tab's own entry is then looked up by
					// name among the group's properties.
					var group = base.GetActiveView();

					foreach (var v in group.Properties)
					{
						var existingView = v as ViewInfo;
						if (existingView != null && existingView.Name == _viewName)
						{
							return existingView;
						}
					}

					// Adding the entry on first use means later lookups for the same view name
					// reuse it rather than adding duplicates.
					var view = new ViewInfo { Name = _viewName };
					group.Properties.Add(view);
					return view;
				}
			}

			protected virtual void OnActiveSnapshotChanged()
			{
				ActiveSnapshotChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		protected virtual LongWaveformChartMasterView GetMasterView()
		{
			return new LongWaveformChartMasterView(RecordNode);
		}

		/// <summary>
		/// Each call builds new view instances, replaces DetailedChartView and subscribes its
		/// MarkersSet again. The array order becomes the tab order.
		/// </summary>
		public virtual System.Collections.Generic.IEnumerable<View> GetDetailViews()
		{
			// The filter is built from the record's phase wiring and the instrument's Dealer value
			// and is applied to the RMS values grid.
			IWiringTableFilter filter = new WiringFilterProvider(RecordNode.ParentRecord.GetPhaseWiring(),
				RecordNode.ParentRecord.PQRecordProperties.ActualInstrumentUsed.Dealer).GetWiringTableFilter();
			DetailedChartView = new LongWaveformChartDetailView(RecordNode);
			DetailedChartView.MarkersSet += OnMarkersSet;
			View vectorDiagramView = new LongWaveformVectorDiagramView<VectorSymmetryDiagram>();
			return new View[]
			{
				new RmsValuesXtraGridView(s => new RmsValuesSortPV(s, filter), false), DetailedChartView,
				new TabularDataView(), vectorDiagramView,
				new ChartHarmonicsViewWaveform(), new ChartIHarmonicsViewWaveform()
			};
		}

		#region events

		/// <summary>
		/// Callback function to detail view adjustment when user clicks on the chart
		/// </summary>
		/// <param name="sender">Sender Object.</param>
		/// <param name="e">Pass chart context information.</param>
		private void Events_Click(object sender, ChartTipEventArgs e)
		{
			Log.DebugWriteLine(this, " ----------------- * DETAIL CLICK * ----------------- ");

			// Get click relative position option 1
			double x = _masterView.ChartData.Chart.AxisX.PixelToValue(this._masterView.ChartData.Chart.PointToClient(Cursor.Position).X);
			// The explicit cast throws if the chart's X data is not a TimeMeasurement. A null
			// result is replaced by an axis built from the RMS time stamps and the trigger time.
			var xAxis = (TimeMeasurement)ChartData.GetXAxisData();

			// Get click relative position option 2
			if (xAxis == null)
			{
				// if xAxis data is not defined
				xAxis = new TimeMeasurement(RecordNode.LongWaveformRmsTimeMeasurement.ActualDateTime, RecordNode.RecordProperties.InrushTriggerTime, true);
			}
			// This cursor-based index is used only for axis hits. A point hit replaces it with
			// e.Point, and any other hit type ends the click.
			int pos = xAxis.FindFirstLowerIndex(x);

			if (e.HitType == DravoTec.WinForms.HitType.Point)
				pos = e.Point;
			else if (e.HitType != DravoTec.WinForms.HitType.Axis)
				return;

			// Rejects a negative index and the last sample; with 10 samples, indices 0 to 8 are
			// accepted and 9 is ignored.
			if (pos < 0 || pos == xAxis.NumberOfSamples - 1)
				return;

			// The window is written to the snapshot, the detailed chart and the master chart
			// before RefreshCharts runs. Listeners are told about the snapshot change afterwards.
			WindowNo = pos;
			DetailedChartView.WindowNo = WindowNo;
			_masterView.SelectedWindow = WindowNo;
			RefreshCharts();
			OnSnapshotDataChanged(new SnapshotPropertyEventArgs(Snapshot));
		}

		/// <summary>
		/// Looked up on every access under the master view's name, so WindowNo follows the active
		/// snapshot.
		/// </summary>
		private SelectedWindowSnapshot Snapshot => SnapshotManager.GetViewProperty<SelectedWindowSnapshot>(_masterView.Name, "Selected Window");

		private int WindowNo
		{
			get => Snapshot.SelectedWindow;
			set => Snapshot.SelectedWindow = value;
		}

		#endregion

		#region Overhead methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// The detail tabs are disposed first. Any exception while removing handlers is
			// swallowed so disposal continues, and the master view is disposed last.
			_detailView.Dispose();
			try
			{
				SnapshotManager.ActiveSnapshotChanged -= SnapshotManager_ActiveSnapshotChanged;
				DetachHandlers();
			}
			catch
			{
			}
			_masterView.Dispose();
			base.Dispose(disposing);
		}

		#endregion

		#region IView members
		public override void Clear()
		{
			_masterView.Clear();
		}

		public override IClipboardMenuProvider ClipboardMenuProvider => _masterView.ClipboardMenuProvider;

		public override System.Collections.Generic.IEnumerable<Reports.ISimpleReportComponent> SimpleReportComponents
		{
			get
			{
				return EnumerableHelper.Chain(new System.Collections.Generic.IEnumerable<Reports.ISimpleReportComponent>[]
				{
					SystemExtensions.FromSingleItem(new ChartPrintReport(ChartData.Chart, this)),
					_detailView.GetSimpleReportComponents()
					.Select(c =>
					{
						// Detail names get a "Detailed " prefix unless they already start with
						// "Detailed", and their print order is raised by 20000; "Harmonics" at 50
						// becomes "Detailed Harmonics" at 20050.
						string name = c.Name;
						if (!name.StartsWith("Detailed"))
							name = "Detailed " + name;
						return new Reports.SimpleReportComponentWrapper(c, name, c.ComponentPrintOrder + 20000);
					})
				});
			}
		}
		
		public override Reports.IRichReportComponent RichReportComponent
		{
			get
			{
				// The renamed master report is followed by the detail tabs' rich components inside
				// one composite section with the same title.
				var masterReportComp = Reports.RichReportHelper.Rename(_masterView.RichReportComponent, "Long waveform RMS values");
				return new Reports.CompositeRichReportComponent("Long waveform RMS values",
					EnumerableHelper.Chain(new[] { EnumerableHelper.FromSingleItem(masterReportComp), _detailView.GetRichReportComponents() }));
			}
		}
		
		public IChartData ChartData => _masterView.ChartData;
        /// <summary>
        /// The detail tabs' chart state takes precedence; the master chart's state is used only
        /// when the tabs return null.
        /// </summary>
        public IChartState ChartState => _detailView.GetChartState() ?? _masterView.ChartState;

        #endregion

        #region ISupportChartData members

        public override void DoneUpdating()
        {
            _masterView.Chart.HideInfoPanel();
        }

        #endregion

        #region ICanZoom members
        public void SetZoom(Range<double> zoom)
        {
            _detailChartView.SetZoom(zoom);
        }

        /// <summary>
        /// Highlights the regions on the master chart and, when a zoomable detail chart exists, on
        /// that chart too.
        /// </summary>
        public void SetTableHighlightRegions(System.Collections.Generic.List<AxisHighlightDefinition> regions)
        {
            ChartData.SetTableHighlightRegions(regions);
            _detailChartView?.SetTableHighlightRegions(regions);
        }
        #endregion

        public event EventHandler<TooltipContextArgs> MarkersSet;
        protected virtual void OnMarkersSet(TooltipContextArgs e)
        {
            MarkersSet?.Invoke(this, e);
        }
    }
}
