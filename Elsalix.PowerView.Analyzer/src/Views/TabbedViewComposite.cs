/*
 * Hosts a set of views as pages of a WinForms TabControl, showing only the views that hold data
 * and mapping the selected page back to its view. Init wraps each supported view's control in a
 * TabPage, sorts views into static and dynamic lists, initializes them and updates the static ones
 * with the record node. The tab strip is then left empty until an update call fills it. The update
 * methods refresh views and rebuild the visible pages, and the ActiveView lookup through the
 * page-to-view dictionary feeds the clipboard, menu, info and chart-state accessors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Analyzer.Reports;

namespace Elsalix.PowerView.Analyzer.Views
{
    public class TabbedViewComposite : IDisposable, IViewContainer, INotifyPropertyChanged
    {
        /// <summary>
        /// Every supported view added through AddView; each one is also in exactly one of
        /// _staticViews or _dynamicViews, and CloseView removes it from all three.
        /// </summary>
        private readonly List<View> _allViews = new List<View>();
        private readonly List<View> _staticViews = new List<View>();
        private readonly List<View> _dynamicViews = new List<View>();
        private readonly TabControl _tabsContainer;
        /// <summary>
        /// Maps every TabPage created by AddView to its view, including pages not currently shown
        /// in the tab strip, so ActiveView and the context menu can resolve a page back to its
        /// view.
        /// </summary>
        private readonly Dictionary<TabPage, View> _tabViewDictionary = new Dictionary<TabPage, View>();
        /// <summary>
        /// Record node given to the constructor; the parameterless update methods use it, while
        /// UpdateViews(IDataNodeView) uses its argument without storing it.
        /// </summary>
        private IDataNodeView _recordDataNode;
        private readonly ICommandManager _commandManager;
        private readonly IViewSnapshotManager _snapshotManager;

        public event EventHandler ActiveViewChanged;

        private void OnActiveViewChanged()
        {
            ActiveViewChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Forwards a snapshot change from any hosted view, keeping the original view as sender
        /// rather than this composite.
        /// </summary>
        protected virtual void OnSnapshotPropertyChanged(object sender, SnapshotPropertyEventArgs e)
        {
            SnapshotPropertyChanged?.Invoke(sender, e);
        }

        [Description("Raised when snapshot property has changed.")]
        public event EventHandler<SnapshotPropertyEventArgs> SnapshotPropertyChanged;

        public TabbedViewComposite(TabControl tabsContainer, IEnumerable<View> views, IDataNodeView recordDataNode, ICommandManager commandManager, IViewSnapshotManager manager)
        {
            _tabsContainer = tabsContainer;
            _recordDataNode = recordDataNode;
            _commandManager = commandManager;
            _snapshotManager = manager;

            // Handlers are attached only after Init, so adding and clearing pages during Init
            // raises no SelectedIndexChanged or ActiveViewChanged.
            Init(views);
            AttachHandlers();
        }



        private void Init(IEnumerable<View> views)
        {
            // AddView skips views that do not support the record node, so the later loops cover
            // only the accepted views.
            foreach (View v in views)
            {
                AddView(v);
            }

            Log.DebugWriteLine(this, "Updating static views");
            MDIParentForm.SetStatusText("Updating");
            MDIParentForm.SetStatusProgress(true);

            // Pages are attached to the tab control while views initialize and static views
            // update, so each view control sits inside the container during that work.
            _tabsContainer.SuspendLayout();
            _tabsContainer.TabPages.AddRange(_tabViewDictionary.Keys.ToArray());
            _tabsContainer.ResumeLayout();

            // Every accepted view is initialized with this composite as its container and
            // subscribed to snapshot changes before any static view updates.
            foreach (View v in _allViews)
            {
                v.Init(this);
                v.SnapshotDataChanged += Snapshot_SnapshotDataChanged;
            }
            foreach (View v in _staticViews)
            {
                v.Update(_recordDataNode);
            }

            MDIParentForm.SetStatusText("Ready");
            MDIParentForm.SetStatusProgress(false);

            // Clearing the pages leaves the strip empty; UpdateViewsAsync later adds back only the
            // views that contain data.
            _tabsContainer.SuspendLayout();
            _tabsContainer.TabPages.Clear();
            _tabsContainer.ResumeLayout();
        }

        private void Snapshot_SnapshotDataChanged(object sender, SnapshotPropertyEventArgs e)
        {
            OnSnapshotPropertyChanged(sender, e);
        }

        public void AddView(View viewToAdd)
        {
            // Unsupported views are ignored silently and get no tab page and no list entry.
            if (viewToAdd.IsRecordSupported(_recordDataNode))
            {
                try
                {
                    _allViews.Add(viewToAdd);
                    if (viewToAdd.IsStatic)
                    {
                        _staticViews.Add(viewToAdd);
                    }
                    else
                    {
                        _dynamicViews.Add(viewToAdd);
                    }

                    // The view's default control fills a new page titled and named after the view;
                    // that page becomes the view's key in _tabViewDictionary.
                    Control c = viewToAdd.GetDefaultGuiControl();
                    TabPage tabPage = new TabPage { UseVisualStyleBackColor = true, Text = viewToAdd.Text, Name = viewToAdd.Name };
                    tabPage.Controls.Add(c);
                    c.Dock = DockStyle.Fill;

                    _tabViewDictionary.Add(tabPage, viewToAdd);
                    // Harmonics charts register their page under (harmonic type, percent cast to
                    // int) for lookup by the click handler, and a later chart with the same key
                    // replaces the earlier page. Other voltage-quality charts instead raise
                    // HarmonicsClicked to jump to such a page.
                    if (viewToAdd is ChartVoltageQualityView chart)
                    {
                        if (chart is ChartVoltageQualityHarmonicsView voltageQualityHarmonicChart)
                        {
                            // The click handler casts its percent to int the same way, so both
                            // sides build matching tuple keys.
                            int percent = (int)voltageQualityHarmonicChart.PercentOfIntervalsToDisplay;
                            QuantityType type = voltageQualityHarmonicChart.HarmonicType;
                            _harmonicTabByQuantityAndPercent[Tuple.Create(type, percent)] = tabPage;

                        }
                        else
                        {
                            chart.HarmonicsClicked += ChartVoltageQualityView_HarmonicsClicked;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and rethrown, so the constructor's Init fails for
                    // any view whose setup throws.
                    Log.WriteException(this, "failed while adding supported view", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens a per-tab context menu on right-click, but only when the click falls on a tab
        /// header rather than on page content.
        /// </summary>
        private void _tabsContainer_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            if (_tabsContainer.TabPages.Count == 0)
            {
                return;
            }
            // Any click lower than the bottom of the first tab's header rectangle is treated as
            // being inside page content.
            if (e.Y > _tabsContainer.GetTabRect(0).Bottom)
            {
                //click somewhere outside of the tabs
                return;
            }
            for (int i = 0; i < _tabsContainer.TabPages.Count; i++)
            {
                if (_tabsContainer.GetTabRect(i).Contains(e.Location))
                {
                    ShowContextMenu(_tabsContainer.TabPages[i], e.Location);
                    return;
                }
            }
        }

        private void ShowContextMenu(TabPage tabPage, Point point)
        {
            // Pages unknown to the dictionary get no menu.
            if (!_tabViewDictionary.TryGetValue(tabPage, out View view))
            {
                return;
            }
            var contextMenu = new ContextMenuStrip();
            // The view contributes its own items first; the close item is appended after them.
            view.GetTabContextMenu().AppendMenuItems(contextMenu.Items);

            if (view.CanBeClosedIndividually)
            {
                //Append close tab menu
                if (contextMenu.Items.Count > 0)
                {
                    contextMenu.Items.Add(new ToolStripSeparator());
                }
                // A fresh ViewCloseHandler binds this composite and the clicked view to the menu
                // item's click event.
                contextMenu.Items.Add(new ToolStripMenuItem(Localization.GetString("MenuClose"), Resources.DeleteHS, new ViewCloseHandler(this, view).CloseHandler));
            }
            contextMenu.Show(_tabsContainer, point);
        }

        /// <summary>
        /// Filled by AddView for harmonics charts and read by
        /// ChartVoltageQualityView_HarmonicsClicked; the key is (QuantityType, integer percent).
        /// </summary>
        private Dictionary<Tuple<QuantityType, int>, TabPage> _harmonicTabByQuantityAndPercent = new Dictionary<Tuple<QuantityType, int>, TabPage>();

        /// <summary>
        /// Carries the view to close from a context-menu click to a delayed CloseView call on its
        /// parent composite.
        /// </summary>
        private class ViewCloseHandler
        {
            private const int RefreshDelayMs = 100;

            private readonly TabbedViewComposite _parent;
            private readonly View _view;
            public ViewCloseHandler(TabbedViewComposite parent, View viewToClose)
            {
                _parent = parent;
                _view = viewToClose;
            }

            public void CloseHandler(object sender, EventArgs e)
            {
                Close();
            }

            private void Close()
            {
                // A view that reports it cannot close now is left open, and no close is scheduled.
                if (!_view.CanCloseNow)
                {
                    return;
                }
                // CloseView is passed to PostponeTimer.Execute with a RefreshDelayMs (100) delay
                // instead of being called inside the click handler.
                PostponeTimer.Execute(() =>
                {
                    _parent.CloseView(_view);
                }, RefreshDelayMs);
            }
        }

        private void ChartVoltageQualityView_HarmonicsClicked(ChartVoltageQualityView sender, PQCriteriaResult e)
        {
            // Builds the same key as AddView. A voltage harmonic subgroup maps to VoltageHarmonic,
            // and any other quantity maps to CurrentHarmonic.
            int percent = (int)e.PQCriteria.PercentOfIntervalsToConsider;
            QuantityType type = e.PQCriteria.QuantityInfo.QuantityType == QuantityType.VoltageHarmonicSubGroup
    ? QuantityType.VoltageHarmonic
    : QuantityType.CurrentHarmonic;

            //try exact match first
            if (!_harmonicTabByQuantityAndPercent.TryGetValue(Tuple.Create(type, percent), out TabPage page))
            {
                // Without an exact match, the first registered harmonics page is used; with no
                // registrations FirstOrDefault yields a default pair whose Value is null, so
                // nothing is selected.
                page = _harmonicTabByQuantityAndPercent.FirstOrDefault().Value;
            }

            // The page is selected only when it is currently shown in this tab control; a
            // registered page hidden for lack of data is not re-added here.
            if (page != null && page.Parent == _tabsContainer)
            {
                _tabsContainer.SelectedTab = page;
            }
        }

        /// <summary>
        /// Collects report components from views that contain data, all static views first and then
        /// the dynamic ones, each group in list order.
        /// </summary>
        public List<ISimpleReportComponent> GetSimpleReportComponents()
        {
            var result = new List<ISimpleReportComponent>();
            foreach (IView v in _staticViews)
            {
                if (v.ContainsData)
                {
                    result.AddRange(v.SimpleReportComponents);
                }
            }
            foreach (IView v in _dynamicViews)
            {
                if (v.ContainsData)
                {
                    result.AddRange(v.SimpleReportComponents);
                }
            }
            return result;
        }

        private void AttachHandlers()
        {
            _tabsContainer.SelectedIndexChanged += tabsContainer_SelectedIndexChanged;
            _tabsContainer.MouseUp += _tabsContainer_MouseUp;
        }

        private void DetachHandlers()
        {
            _tabsContainer.SelectedIndexChanged -= tabsContainer_SelectedIndexChanged;
            _tabsContainer.MouseUp -= _tabsContainer_MouseUp;
        }

        /// <summary>
        /// The four internal entry points differ only in arguments: the record node used, whether
        /// dynamic views are updated (ToggleViewVisibility passes false and only recomputes which
        /// tabs show), and whether UpdateImmediately replaces Update.
        /// </summary>
        internal void UpdateViews()
        {
            UpdateViewsAsync(_recordDataNode, true, false);
        }

        internal void UpdateViewsImmediately()
        {
            UpdateViewsAsync(_recordDataNode, true, true);
        }

        internal void UpdateViews(IDataNodeView recordDataNode)
        {
            UpdateViewsAsync(recordDataNode, true, false);
        }

        internal void ToggleViewVisibility()
        {
            UpdateViewsAsync(_recordDataNode, false, false);
        }

        internal void UpdateDataOnly()
        {
            UpdateDataOnlyAsync();
        }

        /// <summary>
        /// Runs synchronously on the caller's thread. It refreshes dynamic views when asked,
        /// gathers the views holding data, and rebuilds the tab strip only when the set of pages to
        /// show differs from the pages shown. All exceptions are logged and swallowed, and the
        /// status bar is reset to Ready in every case.
        /// </summary>
        private void UpdateViewsAsync(IDataNodeView recordDataNode, bool dynamicUpdate, bool immediately)
        {
            try
            {
                Log.DebugWriteLine(this, "UpdateViewsAsync");

                bool needToUpdateVariableTabs;
                var list = new List<View>();
                // Static views are not updated here; they are only checked for data.
                foreach (View v in _staticViews)
                {
                    if (v.ContainsData)
                    {
                        list.Add(v);
                    }
                }
                foreach (View v in _dynamicViews)
                {
                    Log.DebugWriteLine(this, "Updating view: ", v.Text);
                    if (dynamicUpdate)
                    {
                        if (immediately)
                        {
                            v.UpdateImmediately(recordDataNode);
                        }
                        else
                        {
                            v.Update(recordDataNode);
                        }
                    }

                    // LongWaveformRmsValuesView is updated like other dynamic views but never gets
                    // a tab here, even when it contains data.
                    if (v.ContainsData && !(v is LongWaveformRmsValuesView))
                    {
                        list.Add(v);
                    }
                    Log.DebugWriteLine(this, "Updating view: ", v.Text, " DONE");
                }

                //now sort and display tabs
                Log.DebugWriteLine(this, "Now sorting and displaying tabs");
                // The ViewComparer order becomes the order of the tab pages when the strip is
                // rebuilt.
                list.Sort(new ViewComparer());

                TabPage currentSelected = null;

                // Remembers the selected page, falling back to the first page, so it can be
                // reselected when no focus-priority view applies.
                if (_tabsContainer.TabPages.Count > 0)
                {
                    currentSelected = _tabsContainer.TabPages[0];
                    if (_tabsContainer.SelectedTab != null)
                    {
                        currentSelected = _tabsContainer.SelectedTab;
                    }
                }
                needToUpdateVariableTabs = false;
                int minPriority = int.MaxValue;
                TabPage minPriorityView = null;
                var pages = new List<TabPage>();
                foreach (View v in list)
                {
                    TabPage pageParent = v.Control.Parent as TabPage;
                    // The strict less-than keeps the first view in sorted order among equal
                    // priorities; for priorities 5, 2, 2 the first view with 2 wins. Any view
                    // below int.MaxValue therefore produces a minPriorityView.
                    if (v.FocusPriority < minPriority)
                    {
                        minPriorityView = pageParent;
                        minPriority = v.FocusPriority;
                    }
                    // Finding a page that is needed but not shown forces a rebuild.
                    if (!_tabsContainer.TabPages.Contains(pageParent))
                    {
                        needToUpdateVariableTabs = true;
                    }
                    pages.Add(pageParent);
                }
                TabPage[] newTabPages = pages.ToArray();
                // The reverse check finds shown pages that are no longer needed. A change of order
                // alone, with the same set of pages, does not trigger a rebuild.
                if (!needToUpdateVariableTabs)
                {
                    foreach (TabPage page in _tabsContainer.TabPages)
                    {
                        if (!pages.Contains(page))
                        {
                            needToUpdateVariableTabs = true;
                            break;
                        }
                    }
                }

                if (!needToUpdateVariableTabs)
                {
                    // This early return skips the rebuild and the DoneUpdating calls, but the
                    // outer finally still resets the status bar.
                    return;
                }

                Log.DebugWriteLine(this, "Tabs visibility changed, updating");
                try
                {
                    // The control is hidden and its layout suspended while pages are cleared and
                    // re-added; the finally below restores both even if the rebuild throws.
                    _tabsContainer.Visible = false;
                    _tabsContainer.SuspendLayout();
                    _tabsContainer.TabPages.Clear();
                    _tabsContainer.TabPages.AddRange(newTabPages);
                    // The lowest focus-priority page takes the selection over the previously
                    // selected page whenever one was found.
                    if (minPriorityView != null)
                    {
                        _tabsContainer.SelectedTab = minPriorityView;
                    }
                    else if (currentSelected != null && _tabsContainer.Contains(currentSelected))
                    {
                        _tabsContainer.SelectedTab = currentSelected;
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(this, ex);
                    //fail safe
                }
                finally
                {
                    _tabsContainer.ResumeLayout();
                    _tabsContainer.Visible = true;

                    // Every view that got a tab in this pass is told that updating is done, even
                    // after a failed rebuild.
                    foreach (View v in list)
                    {
                        v.DoneUpdating();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                //fail safe
            }
            finally
            {
                Log.DebugWriteLine(this, "Updating done");
                MDIParentForm.SetStatusText("Ready");
                MDIParentForm.SetStatusProgress(false);
            }
        }

        /// <summary>
        /// Pushes online data to static and then dynamic views with the stored record node, without
        /// changing which tabs are shown.
        /// </summary>
        private void UpdateDataOnlyAsync()
        {
            Log.DebugWriteLine(this, "UpdateDataOnlyAsync");

            foreach (View v in _staticViews)
            {
                Log.DebugWriteLine(this, "Static view update");
                v.UpdateOnline(_recordDataNode);
            }
            foreach (View v in _dynamicViews)
            {
                Log.DebugWriteLine(this, "Dynamic view update");
                v.UpdateOnline(_recordDataNode);
            }
        }

        private IDataNodeView _childNode;

        /// <summary>
        /// The node is handed to UpdateSingleViewsAsync through _childNode, which that method reads
        /// and clears.
        /// </summary>
        internal void UpdateSingleViews(IDataNodeView dataNode)
        {
            _childNode = dataNode;
            UpdateSingleViewsAsync();
        }

        private void UpdateSingleViewsAsync()
        {
            IDataNodeView dataNode = _childNode;
            if (dataNode != null)
            {
                // Only dynamic views that cannot display multiple nodes are updated with the
                // single node.
                foreach (View v in _dynamicViews)
                {
                    if (!v.CanDisplayMultipleNodes)
                    {
                        Log.DebugWriteLine(this, "Dynamic " + v.Name + " update");
                        v.Update(dataNode);
                    }
                }
                _childNode = null;
                View activeView = ActiveView;
                if (activeView != null)
                {
                    // A non-null ActiveView implies a selected tab, so SelectedTab is not null
                    // here; a static active view is repainted with its children instead of being
                    // updated.
                    if (activeView.IsStatic)
                    {
                        _tabsContainer.SelectedTab.Invalidate(true);
                    }
                }

                // Each group node type brings up the tab of the first matching view. Voltage event
                // groups try EventsView and then EventsViewV3, and alarm groups try AlarmsView and
                // then AlarmsViewV3; when both views are present, the later one ends up selected.
                if (dataNode.DataNodeType == DataNodeType.RvcEventsGroup)
                {
                    AddViewToList<RvcEventsView>(_dynamicViews);
                }
                if (dataNode.DataNodeType == DataNodeType.SignallingEventsGroup)
                {
                    AddViewToList<SignallingEventsView>(_dynamicViews);
                }
                if ((dataNode.DataNodeType == DataNodeType.VoltageEventsGroup) || (dataNode.DataNodeType == DataNodeType.VoltageEventsGroupNative))
                {
                    AddViewToList<EventsView>(_dynamicViews);
                    AddViewToList<EventsViewV3>(_dynamicViews);
                }
                if (dataNode.DataNodeType == DataNodeType.AlarmsGroup)
                {
                    AddViewToList<AlarmsView>(_staticViews);
                    AddViewToList<AlarmsViewV3>(_dynamicViews);
                }
                if (dataNode.DataNodeType == DataNodeType.TransientGroup)
                {
                    AddViewToList<TransientTableView>(_dynamicViews);
                }
                if (dataNode.DataNodeType == DataNodeType.InrushGroup)
                {
                    AddViewToList<InrushTableView>(_dynamicViews);
                }
                if (dataNode.DataNodeType == DataNodeType.SystemAlarmsGroup)
                {
                    AddViewToList<SystemAlarmsView>(_staticViews);
                }
                if (dataNode.DataNodeType == DataNodeType.SystemAdvancedAlarmsGroup)
                {
                    AddViewToList<SystemAdvancedAlarmsView>(_staticViews);
                }

            }
        }

        /// <summary>
        /// Selects the page of the first view of type T in the given list, if it is not already
        /// selected; it adds nothing to any list, and only that first match is considered.
        /// </summary>
        private void AddViewToList<T>(IEnumerable<View> views)
        {
            foreach (View v in views)
            {
                if (v is T)
                {
                    if (v.Control.Parent is TabPage pageParent && _tabsContainer.SelectedTab != pageParent)
                    {
                        // Assigns through the TabPage property, which sets the tab control's
                        // SelectedTab and so raises SelectedIndexChanged.
                        TabPage = pageParent;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the status to Updating, refreshes every static view with the record node and then
        /// sets it back to Ready; dynamic views and tab visibility are untouched.
        /// </summary>
        internal void UpdateStaticViews()
        {
            MDIParentForm.SetStatusText("Updating");
            MDIParentForm.SetStatusProgress(true);
            UpdateStaticViewsAsync();
        }

        private void UpdateStaticViewsAsync()
        {
            foreach (View v in _staticViews)
            {
                Log.DebugWriteLine(this, "Static view update");
                v.Update(_recordDataNode);
            }
            MDIParentForm.SetStatusText("Ready");
            MDIParentForm.SetStatusProgress(false);
        }

        /// <summary>
        /// Raises ActiveViewChanged first, then moves keyboard focus into the rich text box when
        /// the newly active view is a ReportView.
        /// </summary>
        private void tabsContainer_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnActiveViewChanged();
            (ActiveView as ReportView)?.RichTextBox.Focus();
        }

        /// <summary>
        /// Resolves the selected page through _tabViewDictionary. It returns null when there are no
        /// tabs, no selection, or the page is not registered. Setting it goes through
        /// SetActiveTab(View).
        /// </summary>
        public View ActiveView
        {
            get
            {
                if (_tabsContainer.TabCount > 0 && _tabsContainer.SelectedTab != null)
                {
                    if (_tabViewDictionary.TryGetValue(_tabsContainer.SelectedTab, out View activeView))
                    {
                        return activeView;
                    }
                }
                return null;
            }
            set
            {
                SetActiveTab(value);
            }
        }

        /// <summary>
        /// Any exception from the active view is logged, and the shared ClipboardNotSupported
        /// default is returned as when no view is active.
        /// </summary>
        public IClipboardMenuProvider CurrentViewClipboard
        {
            get
            {
                try
                {
                    View view = ActiveView;
                    if (view != null)
                    {
                        return view.ClipboardMenuProvider;
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(this, ex);
                }
                return View.ClipboardNotSupported.Default;
            }
        }

        /// <summary>
        /// Falls back to the same ClipboardNotSupported default object when there is no active view
        /// or the lookup throws.
        /// </summary>
        public IViewMenuProvider CurrentViewMenuProvider(MenuGroupType menuGroupType)
        {
            try
            {
                View view = ActiveView;
                if (view != null)
                {
                    return view.GetMenuProvider(menuGroupType);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
            }
            return View.ClipboardNotSupported.Default;
        }

        /// <summary>
        /// Returns EmptyViewInfo.Instance when no view is active or reading ViewInfo throws.
        /// </summary>
        public IViewInfo CurrentViewInfo
        {
            get
            {
                try
                {
                    View view = ActiveView;
                    if (view != null)
                    {
                        return view.ViewInfo;
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(this, ex);
                }
                return EmptyViewInfo.Instance;
            }
        }

        /// <summary>
        /// The page is found through the control's parent rather than the dictionary, so a view
        /// whose control is not on a TabPage yields null.
        /// </summary>
        private TabPage GetTabPageByView(IView view)
        {
            if (view == null)
            {
                return null;
            }
            if (view.Control == null)
            {
                return null;
            }
            return view.Control.Parent as TabPage;
        }

        /// <summary>
        /// A page hidden for lack of data is appended to the end of the strip before being
        /// selected; views without a page are ignored.
        /// </summary>
        public void SetActiveTab(View view)
        {
            TabPage page = GetTabPageByView(view);
            if (page != null)
            {
                if (!_tabsContainer.TabPages.Contains(page))
                {
                    _tabsContainer.TabPages.Add(page);
                }
                _tabsContainer.SelectedTab = page;
            }
        }

        /// <summary>
        /// The first page whose text equals tabName exactly is selected; only currently shown pages
        /// are searched, and no match leaves the selection as it is.
        /// </summary>
        public void SetActiveTab(string tabName)
        {
            foreach (TabPage page in _tabsContainer.TabPages)
            {
                if (page.Text == tabName)
                {
                    _tabsContainer.SelectTab(page);
                    return;
                }
            }
        }

        /// <summary>
        /// Selects the first shown page whose text satisfies the predicate.
        /// </summary>
        public void SetActiveTab(Predicate<string> matchByName)
        {
            foreach (TabPage page in _tabsContainer.TabPages)
            {
                if (matchByName(page.Text))
                {
                    _tabsContainer.SelectTab(page);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the chart state only when a tab is selected and its view implements
        /// ISupportChartData; otherwise null.
        /// </summary>
        internal IChartState GetChartState()
        {
            if (_tabsContainer.TabCount == 0 || _tabsContainer.SelectedTab == null)
            {
                return null;
            }
            if (ActiveView is ISupportChartData iScd)
            {
                return iScd.ChartState;
            }
            return null;
        }

        internal void InvalidateActiveView()
        {
            View view = ActiveView;
            view?.Control.Invalidate();
        }

        #region IDisposable Members

        /// <summary>
        /// Standard dispose pattern; the finalizer call is suppressed because disposal has already
        /// been done.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are detached first so tab changes during disposal raise no events on
                // this composite.
                DetachHandlers();

                try
                {
                    // Each view is disposed before its control. An exception from any view ends
                    // the loop and is logged, leaving the remaining views as they are.
                    foreach (IView v in _allViews)
                    {
                        v.Dispose();
                        if (v.Control != null)
                        {
                            v.Control.Dispose();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(this, ex);
                }
            }
            // The disposal is logged whether or not disposing is true.
            Log.ObjectDisposed(this);
        }
        #endregion

        /// <summary>
        /// Lazy iterator: _allViews is read when the result is enumerated, not when this method is
        /// called, and views without data or without a rich component are skipped.
        /// </summary>
        internal IEnumerable<IRichReportComponent> GetRichReportComponents()
        {
            foreach (View v in _allViews)
            {
                if (v.ContainsData)
                {
                    var temp = v.RichReportComponent;
                    if (temp != null)
                    {
                        yield return temp;
                    }
                }
            }
        }

        public ICommandManager CommandManager => _commandManager;
        public IViewSnapshotManager SnapshotManager => _snapshotManager;

        /// <summary>
        /// True when any view that can be closed individually currently refuses to close; views
        /// that cannot be closed individually never block.
        /// </summary>
        public bool PreventsFromClosing
        {
            get
            {
                foreach (View v in _allViews)
                {
                    if (!v.CanBeClosedIndividually)
                    {
                        continue;
                    }

                    if (!v.CanCloseNow)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Removes the view from every list, then removes its page from the dictionary and the tab
        /// strip and disposes the page and control through InvokeIfRequired. The view itself is
        /// disposed even when it had no tab page.
        /// </summary>
        internal void CloseView(View view)
        {
            if (_allViews.Contains(view))
            {
                _allViews.Remove(view);
            }
            if (_dynamicViews.Contains(view))
            {
                _dynamicViews.Remove(view);
            }
            if (_staticViews.Contains(view))
            {
                _staticViews.Remove(view);
            }

            TabPage tabP = GetTabPageByView(view);

            if (tabP != null)
            {
                if (_tabViewDictionary.ContainsKey(tabP))
                {
                    _tabViewDictionary.Remove(tabP);
                }
                _tabsContainer.InvokeIfRequired(c => { c.TabPages.Remove(tabP); });
                tabP.InvokeIfRequired(c => { c.Dispose(); });
                view.Control.InvokeIfRequired(c => { c.Dispose(); });
            }

            view.Dispose();

        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        /// <summary>
        /// Reads and writes the tab control's selection directly; writing it raises
        /// SelectedIndexChanged and so ActiveViewChanged.
        /// </summary>
        public TabPage TabPage
        {
            get => _tabsContainer.SelectedTab;
            set => _tabsContainer.SelectedTab = value;
        }
    }
}
