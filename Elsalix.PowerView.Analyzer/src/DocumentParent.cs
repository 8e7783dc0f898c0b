/*
 * Hosts one open measurement file as a docking form: a data explorer tree on the left, optional
 * harmonics and measurement tool windows, an annotation explorer, and one RecordAnalyzer window
 * per record node. Explorer events (check state, selection, data changes) create, activate or
 * refresh analyzers, which are kept in a lock-guarded dictionary keyed by DataNode. Events raised
 * by the analyzers come back here for tooltips, value measurement, annotation editing and partial
 * record deletion. The Edit and Action menus and toolbars are rebuilt from whichever pane is
 * active. Closing runs through OnFormClosing and IsReadyToClose, which ask about annotations and
 * unsaved changes, then close the analyzers and the explorer. The _closing flag makes the
 * dictionary accessors return nothing while this happens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DravoTec.WinForms;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Analyzer.WindowsForms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Common.Fourier;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.Export;
using Elsalix.PowerView.Presentation.Export.ExporterType;
using Elsalix.PowerView.Presentation.FileOperations;
using Elsalix.PowerView.Presentation.ModelCommands;
using Elsalix.PowerView.Presentation.TreeModel;
using WeifenLuo.WinFormsUI.Docking;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Document window for one file; OnLoad must run before any analyzer is created, because new
    /// analyzers take the data explorer's command manager.
    /// </summary>
    public class DocumentParent : BaseDocument
    {
        /// <summary>
        /// One analyzer per record node; entries are added when an analyzer is created and removed
        /// when it closes, always under _recAnalyzersLock.
        /// </summary>
        private readonly Dictionary<DataNode, RecordAnalyzer> _recordAnalyzers = new Dictionary<DataNode, RecordAnalyzer>();
        /// <summary>
        /// Guards every access to _recordAnalyzers made through the helper methods in the
        /// dictionary region.
        /// </summary>
        private readonly object _recAnalyzersLock = new object();
        private DataWelcome _dataWelcome;
        /// <summary>
        /// Set at the start of OnFormClosing and reset if the close is cancelled; while true,
        /// lookup, add and remove do nothing, and enumeration yields nothing unless evenIfClosing
        /// is passed.
        /// </summary>
        private bool _closing;
        /// <summary>
        /// Created in OnLoad and set to null in IndividualAnalyzersReadyToClose after the explorer
        /// is closed.
        /// </summary>
        protected DataExplorer dataExplorer;
        private HarmonicsAnalysisForm _harmAnalysisForm; // harmonics form
        /// <summary>
        /// Created only when the harmonic analysis display option is on; otherwise null, and each
        /// new RecordAnalyzer receives null.
        /// </summary>
        private MarkedMeasurementForm _valMeasDistanceForm;
        private AnnotationExplorer _annotationExplorer;
        private AnnotationStatusView _annotationStatusView;
        /// <summary>
        /// Either a harmonics renderer or a dummy one, chosen in OnLoad; disposed in OnFormClosing.
        /// </summary>
        private ITooltipRenderer _tooltipRenderer;
        /// <summary>
        /// Set in the finally block of LoadDelayed; RebuildMenuItems does nothing until then.
        /// </summary>
        private bool _initDone;
        private bool suspendViewsUpdate; // if this flag == true then the views will not be created and updated
        /// <summary>
        /// Set by CloseUnconditionally so OnFormClosing skips the save and annotation prompts of
        /// IsReadyToClose.
        /// </summary>
        private bool _shouldReallyClose;

        private System.ComponentModel.IContainer components = null;
        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
        private MenuStrip menuStripAnalyzer;
        private ToolStripMenuItem editToolStripMenu;
        private ToolStripMenuItem actionToolStripMenu;

        /// <summary>
        /// Lazy iterator over the tool windows that were actually created, in a fixed order; it is
        /// evaluated again on every enumeration, so windows created later are picked up.
        /// </summary>
        public IEnumerable<BaseToolbar> ToolWindows
        {
            get
            {
                if (dataExplorer != null) { yield return dataExplorer; }
                if (_harmAnalysisForm != null) { yield return _harmAnalysisForm; }
                if (_valMeasDistanceForm != null) { yield return _valMeasDistanceForm; }
                if (_annotationExplorer != null) { yield return _annotationExplorer; }
            }
        }

        public DataExplorer DataExplorer => dataExplorer;

        public IToolbarManager ToolbarManager { get; set; }

        /// <summary>
        /// Prefers the command manager of the analyzer in front unless the explorer is the active
        /// content; a null result or the DummyCommandManager singleton falls back to the explorer's
        /// manager, so commands always reach a real undo stack.
        /// </summary>
        public ICommandManager CommandManager
        {
            get
            {
                if (dockPanel.ActiveContent != dataExplorer)
                {
                    RecordAnalyzer recAnalyzer = GetActiveAnalyzer();
                    ICommandManager result = recAnalyzer?.GetActiveCommandManager();
                    if (result != null && !ReferenceEquals(result, DummyCommandManager.Instance))
                    {
                        return result;
                    }
                }
                return dataExplorer.CommandManager;
            }
        }

        /// <summary>
        /// Hides the tooltip when there is no chart tip, when the hit is neither a value nor a
        /// tooltip area, or when the point or series index is negative (for example -1 when the
        /// cursor is between series).
        /// </summary>
        private void recAnalyzer_TooltipRequested(object sender, TooltipContextArgs e)
        {
            ChartTipEventArgs chartTipInfo = e.Context.ChartTipInfo;
            // No tooltip if data point and series are not defined
            if (chartTipInfo == null ||
                ((chartTipInfo.HitType != HitType.Value) && (chartTipInfo.HitType != HitType.ToolTip))
                || (chartTipInfo.Point < 0 || chartTipInfo.Series < 0))
            {
                _tooltipRenderer.HideTooltip();
                return;
            }

            // The renderer's Update result decides visibility, so a hit that yields no content
            // still hides the tooltip.
            if (_tooltipRenderer.Update(e.Context))
            {
                _tooltipRenderer.ShowTooltip();
            }
            else
            {
                _tooltipRenderer.HideTooltip();
            }
        }

        #region Dictionary and thread lock methods
        /// <summary>
        /// Returns null both when no analyzer exists for the node and while the form is closing;
        /// only the lookup runs inside the lock.
        /// </summary>
        private RecordAnalyzer GetRecordAnalyzerByNode(DataNode recordNode)
        {
            RecordAnalyzer result = null;
            bool ok = false;

            lock (_recAnalyzersLock)
            {
                if (!_closing)
                {
                    ok = _recordAnalyzers.TryGetValue(recordNode, out result);
                }
            }

            if (ok)
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Does nothing while closing; CloseRecordAnalyzers removes its own entries during that
        /// phase.
        /// </summary>
        private void RemoveAnalyzer(DataNode dataNode)
        {
            lock (_recAnalyzersLock)
            {
                if (!_closing && _recordAnalyzers.ContainsKey(dataNode))
                {
                    _recordAnalyzers.Remove(dataNode);
                }
            }
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate node, so callers add only after
        /// GetRecordAnalyzerByNode has returned null; while closing, nothing is added.
        /// </summary>
        private void AddRecordAnalyzer(DataNode recordNode, RecordAnalyzer recordView)
        {
            lock (_recAnalyzersLock)
            {
                if (!_closing)
                {
                    _recordAnalyzers.Add(recordNode, recordView);
                }
            }
        }

        /// <summary>
        /// Because this is an iterator, the lock is held from the first MoveNext until enumeration
        /// ends, so the caller's loop body runs with the lock taken; the monitor is reentrant, so
        /// the other helpers still work from the same thread.
        /// </summary>
        private IEnumerable<RecordAnalyzer> GetAllRecordAnalyzers(bool evenIfClosing)
        {
            lock (_recAnalyzersLock)
            {
                if (_closing && !evenIfClosing)
                {
                    yield break;
                }
                foreach (var recPair in _recordAnalyzers.Where(kvp => kvp.Value != null))
                {
                    yield return recPair.Value;
                }
            }
        }

        /// <summary>
        /// Default form used by option changes: yields no analyzers once closing has started.
        /// </summary>
        private IEnumerable<RecordAnalyzer> GetAllRecordAnalyzers()
        {
            return GetAllRecordAnalyzers(false);
        }
        #endregion

        /// <summary>
        /// Returns null when the front document of the inner dock panel is not a RecordAnalyzer or
        /// there is none.
        /// </summary>
        internal RecordAnalyzer GetActiveAnalyzer()
        {
            return MDIParentForm.GetDocumentInFront(dockPanel) as RecordAnalyzer;
        }

        /// <summary>
        /// Falls back to the record that contains the selected tree node, creating or activating
        /// its analyzer; returns null when nothing under a record is selected.
        /// </summary>
        private RecordAnalyzer GetActiveAnalyzerOrCreateIt()
        {
            var recordAnalyzer = GetActiveAnalyzer();
            if (recordAnalyzer != null)
            {
                return recordAnalyzer;
            }

            return GetCurrentRecordNode() != null ? CreateOrActivateRecordAnalyzerByNode(GetCurrentRecordNode()) : null;
        }

        /// <summary>
        /// If we asked to close that means clicking "no" on save dialog
        /// so we need to revert all changes to views.
        /// The method tests if all record analyzers can be closed and returns that result.
        /// </summary>
        /// <returns>True if all record analyzers can be closed (even after reverting changes)</returns>
        protected bool TryCloseRecordAnalyzers()
        {
            return CloseRecordAnalyzers(true);
        }

        /// <summary>
        /// Walks the dictionary under the lock; with allowCancel, the first analyzer that
        /// PreventsFromClosing stops the loop and the ones already processed stay closed. Example:
        /// three analyzers where the second refuses, so the first is closed and removed, two remain
        /// and the result is false. Without allowCancel every analyzer is closed.
        /// </summary>
        private bool CloseRecordAnalyzers(bool allowCancel)
        {
            // Can't really cancel if not allowCancel, so the loop will fully execute
            lock (_recAnalyzersLock)
            {
                List<DataNode> forRemoval = new List<DataNode>();
                foreach (var kvp in _recordAnalyzers)
                {
                    if (kvp.Value != null)
                    {
                        if (allowCancel && kvp.Value.PreventsFromClosing)
                        {
                            break;
                        }
                        // Handlers are detached first so events the analyzer raises while being
                        // forced closed no longer reach this form's handlers, such as the
                        // annotation prompt in recAnalyzer_FormClosing.
                        DetachRecordAnalyzerHandlers(kvp.Value);
                        kvp.Value.ForceClose();
                        forRemoval.Add(kvp.Key);
                    }
                }
                // Keys are removed after the loop because a Dictionary cannot be modified while it
                // is being enumerated.
                foreach (var key in forRemoval)
                {
                    _recordAnalyzers.Remove(key);
                }
                return _recordAnalyzers.Count == 0; // Means all record analyzers have closed
            }
        }

        public PresentationModel Model { get; set; } // Class which contains all of the business logic and the presentation logic

        /// <summary>
        /// Tool windows are not built here but in OnLoad; the constructor only sets up the dock
        /// panel, the model and the toolbar manager.
        /// </summary>
        public DocumentParent(PresentationModel model, IToolbarManager toolbarManager)
        {
            Log.DebugWriteLine(this, "DocumentParent init");

            Font = System.Drawing.SystemFonts.MessageBoxFont;
            AutoScaleMode = AutoScaleMode.None;
            InitializeComponent();
            Model = model;
            ToolbarManager = toolbarManager;
            Text = model.FileName;
            dockPanel.Theme = new DockPanelTheme();
            dockPanel.ShowAutoHideContentOnHover = true;
        }

        /// <summary>
        /// Public entry point without a post-load callback.
        /// </summary>
        internal RecordAnalyzer CreateOrActivateRecordAnalyzerByNode(DataNode recordNode)
        {
            return CreateOrActivateRecordAnalyzerByNode(recordNode, null);
        }

        /// <summary>
        /// A new analyzer receives the explorer's command manager, the callback and the measurement
        /// form, is registered, wired and shown in the inner dock panel; an existing one is
        /// activated and the callback runs on it at once.
        /// </summary>
        private RecordAnalyzer CreateOrActivateRecordAnalyzerByNode(DataNode recordNode, Action<RecordAnalyzer> postLoadCallback)
        {
            RecordAnalyzer recordView = GetRecordAnalyzerByNode(recordNode);

            if (recordView == null)
            {
                // Needs dataExplorer to exist, which holds only after OnLoad.
                recordView = new RecordAnalyzer(recordNode, dataExplorer.CommandManager, postLoadCallback, _valMeasDistanceForm);
                AddRecordAnalyzer(recordNode, recordView);
                AttachRecordAnalyzerHandlers(recordView);
                recordView.Show(dockPanel);
                // _dataWelcome is cleared in PostLoadActions, so this close is skipped unless it
                // has been assigned.
                _dataWelcome?.Close();
            }
            else
            {
                recordView.Activate();
                if (postLoadCallback != null) postLoadCallback(recordView);
            }

            return recordView;
        }

        /// <summary>
        /// Must subscribe exactly the events that DetachRecordAnalyzerHandlers removes; keep both
        /// lists in step when adding an event.
        /// </summary>
        private void AttachRecordAnalyzerHandlers(RecordAnalyzer recAnalyzer)
        {
            if (recAnalyzer != null)
            {
                recAnalyzer.ActiveRecordRequest += RecAnalyzerOnActiveRecordRequest;
                recAnalyzer.FormClosing += recAnalyzer_FormClosing;
                recAnalyzer.ActiveViewChanged += recAnalyzer_ActiveViewChanged;
                recAnalyzer.StartedEditingAnnotations += recAnalyzer_StartedEditingAnnotations;
                recAnalyzer.ViewSnapshotDataChanged += recAnalyzer_ViewSnapshotDataChanged;
                recAnalyzer.TooltipRequested += recAnalyzer_TooltipRequested;
                recAnalyzer.MeasurementRequested += RecAnalyzerOnMeasurementRequested;
                recAnalyzer.PartialDeleteRequested += recAnalyzer_PartialDeleteRequested;
            }
        }

        /// <summary>
        /// Forwards the analyzer's record and phase request to the explorer so its tree view
        /// follows.
        /// </summary>
        private void RecAnalyzerOnActiveRecordRequest(object sender, DataNodeWithPhasesEventArgs eventArgs)
        {
            dataExplorer.SetViewByPhases(eventArgs);
        }

        /// <summary>
        /// Uses the measurement renderer of the analyzer in front, not the sender's; returns early
        /// when nothing is hovered.
        /// </summary>
        private async void RecAnalyzerOnMeasurementRequested(object sender, TooltipContextArgs e)
        {
            var data = e.Context.HoveredChartData;
            if (data == null)
            {
                return;
            }

            var renderer = GetActiveAnalyzer()?.ValueMeasurementRenderer;
            if (renderer != null)
            {
                await renderer.UpdateAsync(data);
            }
        }

        /// <summary>
        /// Ignores senders that are not analyzers; otherwise the explorer switches to the editing
        /// snapshot of that analyzer's record.
        /// </summary>
        private void recAnalyzer_StartedEditingAnnotations(object sender, EventArgs e)
        {
            RecordAnalyzer ra = sender as RecordAnalyzer;
            if (ra == null) { return; }
            DataExplorer.SwitchToEditingViewSnapshot(new DataNodeEventArgs(ra.RecordDataNode));
        }

        /// <summary>
        /// Does nothing if the explorer is gone or disposing, or the sender is not an analyzer.
        /// </summary>
        private void recAnalyzer_PartialDeleteRequested(object sender, TableRangeEventArgs e)
        {
            if(dataExplorer == null || dataExplorer.Disposing)
            {
                return;
            }

            var analyzer = sender as RecordAnalyzer;
            if(analyzer == null)
            {
                return;
            }

            // The tree selection is cleared before the delete command runs; the command goes
            // through the CommandManager property, which picks the active analyzer's manager or
            // the explorer's.
            dataExplorer.TreeView.SelectedNode = null;
            CommandManager.Execute(new TreeViewEditCommand(dataExplorer.TreeView, new PartialRecordDeleteCommand(analyzer.RecordDataNode, e.RowRange)));
        }

        /// <summary>
        /// Mirror of AttachRecordAnalyzerHandlers; removing a handler that is not subscribed has no
        /// effect in C#.
        /// </summary>
        private void DetachRecordAnalyzerHandlers(RecordAnalyzer recAnalyzer)
        {
            if (recAnalyzer != null)
            {
                recAnalyzer.ActiveRecordRequest -= RecAnalyzerOnActiveRecordRequest;
                recAnalyzer.FormClosing -= recAnalyzer_FormClosing;
                recAnalyzer.ActiveViewChanged -= recAnalyzer_ActiveViewChanged;
                recAnalyzer.StartedEditingAnnotations -= recAnalyzer_StartedEditingAnnotations;
                recAnalyzer.ViewSnapshotDataChanged -= recAnalyzer_ViewSnapshotDataChanged;
                recAnalyzer.TooltipRequested -= recAnalyzer_TooltipRequested;
                recAnalyzer.MeasurementRequested -= RecAnalyzerOnMeasurementRequested;
                recAnalyzer.PartialDeleteRequested -= recAnalyzer_PartialDeleteRequested;
            }
        }

        // When nodes are removed from the model, close all relevant RecordAnalyzer windows
        private void model_NodesRemoved(object sender, TreeModelEventArgs e)
        {
            // Null or empty removal lists are ignored.
            if (e.Children == null || e.Children.Length == 0)
            {
                return;
            }

            foreach (var dataNode in e.Children)
            {
                // Null entries are skipped; nodes without an open analyzer produce no close.
                if (dataNode != null)
                {
                    (GetRecordAnalyzerByNode(dataNode) as Form)?.Close();
                }
            }
        }

        /// <summary>
        /// The toolstrip is refreshed whenever the view inside an analyzer changes.
        /// </summary>
        private void recAnalyzer_ActiveViewChanged(object sender, EventArgs e)
        {
            MDIParentForm.MainForm.UpdateToolstrip();
        }

        /// <summary>
        /// Order on close: ask about annotations, detach handlers, uncheck the record and its
        /// children, drop the unsaved snapshot, unregister the analyzer, then validate the undo
        /// stack.
        /// </summary>
        private void recAnalyzer_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // If the closing event is handled and cancelled by one of the windows that closing event
            // will bubble up because this main form listens to closing event of all windows.
            // That is why we need this check.
            if (e.Cancel)
            {
                return;
            }
            RecordAnalyzer recordView = sender as RecordAnalyzer;
            if (recordView != null)
            {
                // Asks only when the analyzer has unsaved annotations; Yes stores the active
                // snapshot in the record before the window goes.
                if (ShouldSaveAnnotationsFor(recordView))
                {
                    recordView.AddActiveSnapshotToRecord();
                }
                DetachRecordAnalyzerHandlers(recordView);
                DataNode recordNode = recordView.RecordDataNode;
                if (dataExplorer != null)
                {
                    try
                    {
                        // TreeUpdateBegin and TreeUpdateEnd bracket the uncheck loop, and the
                        // finally block makes sure the tree update is ended even if unchecking
                        // throws.
                        dataExplorer.TreeUpdateBegin();
                        foreach (var child in recordNode.GetAllChildren())
                        {
                            child.CheckState = ChkState.Unchecked;
                        }
                        // Children are unchecked before the record node itself.
                        recordNode.CheckState = ChkState.Unchecked;
                        DataExplorer.RemoveUnsavedSnapshot(new DataNodeEventArgs(recordNode));
                    }
                    finally
                    {
                        dataExplorer.TreeUpdateEnd();
                    }
                }
                // This is a no-op while the form is closing, since CloseRecordAnalyzers handles
                // removal then.
                RemoveAnalyzer(recordNode);
            }
            // Runs for any sender, after the analyzer has been unregistered.
            dataExplorer?.CommandManager.ValidateUndoStack();
            // Forces a full garbage collection after each analyzer window closes.
            GC.Collect();
        }

        /// <summary>
        /// Reports the snapshot of the analyzer in front rather than the sender's, or null when no
        /// analyzer is in front.
        /// </summary>
        private void recAnalyzer_ViewSnapshotDataChanged(object sender, EventArgs e)
        {
            var analyzer = GetActiveAnalyzer();
            if (analyzer != null)
            {
                OnViewSnapshotDataChanged(analyzer.GetViewSnapshot());
            } else
            {
                OnViewSnapshotDataChanged(null);
            }
        }

        public event EventHandler<ViewSnapshots.ViewSnapshotEventArgs> ViewSnapshotDataChanged;

        /// <summary>
        /// Copies the delegate to a local before invoking, so a handler removed on another thread
        /// between check and call does not cause a null reference.
        /// </summary>
        protected virtual void OnViewSnapshotDataChanged(ViewSnapshot vs)
        {
            var handler = ViewSnapshotDataChanged;
            handler?.Invoke(this, new ViewSnapshots.ViewSnapshotEventArgs(vs));
        }

        /// <summary>
        /// Build order: explorer, annotation explorer and its status view, then the harmonics and
        /// measurement windows when enabled, then LoadDelayed, which attaches the handlers to all
        /// of these.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Log.DebugWriteLine(this, "Creating data explorer");
            dataExplorer = new DataExplorer(Model);
            dataExplorer.Show(dockPanel, DockState.DockLeft);
            Log.DebugWriteLine(this, "Creating data explorer", " done");

            // The annotations of the active analyzer's snapshot, kept in step by the status view.
            _annotationExplorer = new AnnotationExplorer();
            _annotationExplorer.Show(dockPanel, DockState.DockRightAutoHide);
            _annotationStatusView = new AnnotationStatusView(this, _annotationExplorer);

            if (ViewOptions.Current.Display.ShowHarmonicAnalysis)
            {
                Log.DebugWriteLine(this, "Creating harm. analyzer form");
                _harmAnalysisForm = new HarmonicsAnalysisForm();
                _harmAnalysisForm.Show(dockPanel, DockState.DockLeftAutoHide);


                // The measurement form is built only under the same harmonic analysis option, so
                // with the option off each analyzer gets no measurement form.
                _valMeasDistanceForm = new MarkedMeasurementForm();
                _valMeasDistanceForm.Show(dockPanel, DockState.DockLeftAutoHide);
                Log.DebugWriteLine(this, "Creating annotation explorer", " done");

                // The harmonics tooltip renderer draws into the harmonics form created just above.
                _tooltipRenderer = new HarmonicsTooltipRenderer(_harmAnalysisForm, new HarmonicNumberToggler(), new HarmonicsPopupSorter());
            }
            else
            {
                // A renderer is assigned once the tool windows are built, so the tooltip handler
                // calls it without null checks.
                _tooltipRenderer = new DummyTooltipRenderer();
            }


            // Runs after every tool window exists, because AttachHandlers subscribes only to
            // windows that are not null.
            LoadDelayed();
        }

        /// <summary>
        /// PostLoadActions runs first so subclasses prepare state before handlers are attached;
        /// _initDone is set in finally so menus can be rebuilt even if a step throws.
        /// </summary>
        private void LoadDelayed()
        {
            try
            {
                PostLoadActions();
                AttachHandlers();
                dataExplorer.Select();
                if (ViewOptions.Current.Display.OpenRecordAutomaticallyIfOnlyOneInFile)
                {
                    // Example: a file with exactly one record gets that record checked and its
                    // analyzer opened and filled; a file with two records opens nothing.
                    if (Model.PQDataManager.GetRecordsList().Count == 1)
                    {
                        DataNode recordNode = Model.FindNodeByActualData(Model.PQDataManager.GetRecordsList()[0]);
                        if (recordNode != null)
                        {
                            recordNode.CheckState = ChkState.Checked;
                            CreateOrUpdateRecordAnalyzer(recordNode);
                        }
                    }
                }
            }
            finally
            {
                _initDone = true;
            }
        }

        /// <summary>
        /// Shared by the panel's content and document events and the explorer's Enter and Leave
        /// events.
        /// </summary>
        private void dockPanel_ActiveContentChanged(object sender, EventArgs e)
        {
            MDIParentForm.MainForm.UpdateToolstrip();
        }

        /// <summary>
        /// Guards: not before load, not while the main form is disposing, and only when this
        /// document is the main form's active document.
        /// </summary>
        public void RebuildMenuItems()
        {
            if (!_initDone)
            {
                return;
            }
            if (MDIParentForm.MainForm.StartedDisposing)
            {
                Log.DebugWriteLine(this, "Main form already started disposing !!!");
                return;
            }
            if (DockPanel == null || MDIParentForm.MainForm.GetActiveDocument() != this)
            {
                return;
            }

            // The two flags tell whether the analyzer has focus or is only the visible document;
            // both decide which view supplies menus.
            RecordAnalyzer recAnalyzer = GetActiveVisibleAnalyzer(out var recAnalyzerActive, out var recAnalyzerVisible);

            // Defaults that supply no clipboard or view items until an analyzer's view takes over.
            IClipboardMenuProvider clipboardProvider = Views.View.ClipboardNotSupported.Default;
            IViewMenuProvider viewMenuProvider = Views.View.ClipboardNotSupported.Default;
            // The panel's ActiveContent follows focus only where its window hooks work (not under
            // Mono); the explorer holding the focus is the active content.
            var activeContent = dataExplorer.ContainsFocus ? dataExplorer : dockPanel.ActiveContent;

            if (recAnalyzer != null)
            {
                // && binds tighter than ||: the view supplies menus when the analyzer is active,
                // or when it is visible and no content is active.
                if (recAnalyzerActive || recAnalyzerVisible && activeContent == null)
                {
                    clipboardProvider = recAnalyzer.CurrentViewClipboard;
                    viewMenuProvider = recAnalyzer.CurrentViewMenuProvider(MenuGroupType.Action);
                }
            }
            // Falls back to the explorer's node clipboard whenever the view has no clipboard menu
            // or the explorer is active.
            if (!clipboardProvider.SupportsClipboardMenu || activeContent == dataExplorer)
            {
                clipboardProvider = dataExplorer.CurrentNodeClipboard;
            }

            // The dropdowns are cleared before the ToolbarManager check, so with no manager the
            // Edit and Action menus are left empty.
            editToolStripMenu.DropDownItems.Clear();
            actionToolStripMenu.DropDownItems.Clear();

            var editToolStrip = new ToolStrip();
            var actionToolStrip = new ToolStrip();

            if (ToolbarManager == null)
            {
                return;
            }

            // Order of items: the manager's own items, then clipboard, then explorer, then view
            // items are appended after them.
            ToolbarManager.PrepareMainMenuItems(MenuGroupType.Edit, editToolStripMenu.DropDownItems);
            ToolbarManager.PrepareMainMenuItems(MenuGroupType.Action, actionToolStripMenu.DropDownItems);

            clipboardProvider.AppendMenuItems(editToolStripMenu.DropDownItems);
            clipboardProvider.AppendToolbarItems(editToolStrip.Items);

            dataExplorer.AppendMenuItems(MenuGroupType.Edit, editToolStripMenu.DropDownItems, editToolStrip.Items);

            dataExplorer.AppendMenuItems(MenuGroupType.Action, actionToolStripMenu.DropDownItems, actionToolStrip.Items);

            viewMenuProvider.AppendMenuItems(actionToolStripMenu.DropDownItems);
            viewMenuProvider.AppendToolbarItems(actionToolStrip.Items);

            if (recAnalyzer != null)
            {
                // The display options are global, so they are overwritten here to reflect the
                // analyzer in front of this document.
                ViewOptions.Current.Display.ShouldEnableFilteringForIntervalType = recAnalyzer.ShouldEnableIntervalFilter;
                var chartState = recAnalyzer.GetChartState();
                // A signalling events view shows chart options even when it has no chart state.
                if (recAnalyzer.ActiveView is SignallingEventsView)
                {
                    ViewOptions.Current.Display.ChartOptionsVisible = true;
                }
                else
                {
                    ViewOptions.Current.Display.ChartOptionsVisible = chartState != null;
                }

                // Without chart state, zoom and pan are turned off.
                if (chartState != null)
                {
                    ViewOptions.Current.Display.ChartZoomMode = chartState.Zoom;
                    ViewOptions.Current.Display.ChartPanMode = chartState.Pan;
                }
                else
                {
                    ViewOptions.Current.Display.ChartZoomMode = false;
                    ViewOptions.Current.Display.ChartPanMode = false;
                }
            }
            else
            {
                // With no analyzer, interval filtering and chart options are turned off.
                ViewOptions.Current.Display.ShouldEnableFilteringForIntervalType = DisplayViewOptions.NoIntervalTypeFiltering;
                ViewOptions.Current.Display.ChartOptionsVisible = false;
            }

            // Pairs each menu group with the toolstrip built for it.
            var groups = new MenuGroupList
            {
                { MenuGroupType.Action, actionToolStrip },
                { MenuGroupType.Edit, editToolStrip }
            };
            // ToolbarManager is known to be non-null here because of the earlier return.
            ToolbarManager?.Update(groups);
        }

        /// <summary>
        /// DockPanel is the panel that hosts this document, dockPanel is the inner one. Returns
        /// null unless this form is the outer panel's active document, then prefers the inner
        /// active content (active and visible) over the inner active document (visible only).
        /// Analyzers that are not registered or already disposed are rejected.
        /// </summary>
        private RecordAnalyzer GetActiveVisibleAnalyzer(out bool recordAnalyzerActive, out bool recordAnalyzerVisible)
        {
            recordAnalyzerActive = false;
            recordAnalyzerVisible = false;
            if (DockPanel == null || DockPanel.ActiveDocument != this)
            {
                // It is not safe to call dockPanel.ActiveDocument to get active parent form
                // Because that crashes with NullReferenceException sometimes
                return null;
            }

            RecordAnalyzer recAnalyzer = null;

            recAnalyzer = dockPanel.ActiveContent as RecordAnalyzer;
            if (recAnalyzer != null)
            {
                recordAnalyzerActive = true;
                recordAnalyzerVisible = true;
            }
            else
            {
                recAnalyzer = dockPanel.ActiveDocument as RecordAnalyzer;
                recordAnalyzerVisible = recAnalyzer != null;
            }

            // An analyzer that has been unregistered, for example one being reopened, is not used
            // for menus.
            if (!_recordAnalyzers.ContainsValue(recAnalyzer))
            {
                recAnalyzer = null;
            }

            if (recAnalyzer != null && recAnalyzer.FormDisposed)
            {
                recAnalyzer = null;
            }
            return recAnalyzer;
        }

        /// <summary>
        /// Convenience overload that discards the active and visible flags.
        /// </summary>
        private RecordAnalyzer GetActiveVisibleAnalyzer()
        {
            bool a, b;
            return GetActiveVisibleAnalyzer(out a, out b);
        }

        /// <summary>
        /// Falls back to EmptyViewInfo.Instance so callers never receive null.
        /// </summary>
        public IViewInfo GetViewInfo()
        {
            RecordAnalyzer recAnalyzer = GetActiveVisibleAnalyzer();
            return recAnalyzer != null ? recAnalyzer.CurrentViewInfo : EmptyViewInfo.Instance;
        }

        #region Virtual Methods

        // The subclass has the opportunity to execute stuff after the form has been loaded
        protected virtual void PostLoadActions()
        {
            // The base implementation leaves no welcome window.
            _dataWelcome = null;
        }
        #endregion

        // Analyzer has to be created here in the DocumentParent because it has to be able to respond to events from dataExplorer.
        // Adding event handlers so DocumentParent can respond to events from dataExplorer
        private void dataExplorer_RecordSubnodesCheckStateChanged(object sender, DataNodeEventArgs e)
        {
            // Every check state change in a record's subtree creates or refreshes that record's
            // analyzer.
            CreateOrUpdateRecordAnalyzer(e.DataNode);
        }

        /// <summary>
        /// Skipped entirely while views are suspended; otherwise a full UpdateViews follows
        /// creation or activation.
        /// </summary>
        private void CreateOrUpdateRecordAnalyzer(DataNode dataNode)
        {
            if (!suspendViewsUpdate)
            {
                var analyzer = CreateOrActivateRecordAnalyzerByNode(dataNode);
                analyzer.UpdateViews();
            }
        }

        /// <summary>
        /// Selection only refreshes an analyzer that is already open; it never creates one.
        /// </summary>
        private void dataExplorer_RecordSubnodesSelectionChanged(object sender, DataNodeEventArgs e)
        {
            // This if is true when checked checkbox is changed
            if (!suspendViewsUpdate)
            {
                if (e.DataNode == null)
                {
                    return;
                }
                // Example: selecting a channel node resolves to its parent record, and that
                // record's analyzer updates the view for the channel.
                DataNode recordDataNode = e.DataNode.GetParentRecordNode();
                if (recordDataNode != null)
                {
                    RecordAnalyzer analyzer = GetRecordAnalyzerByNode(recordDataNode);
                    if (analyzer != null)
                    {
                        Log.DebugWriteLine(this, "dataExplorer_RecordSubnodesSelectionChanged");
                        analyzer.UpdateSingleViews(e.DataNode.DataNodeView);
                        // With FocusRecordAnalyzerOnClick set, the analyzer is brought forward
                        // unless it is already the active document.
                        if (ViewOptions.Current.Display.FocusRecordAnalyzerOnClick && analyzer != dockPanel.ActiveDocument)
                        {
                            analyzer.Activate();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the voltage quality results of the record even when no analyzer is open, so they
        /// are computed again on next use.
        /// </summary>
        private void dataExplorer_RecordSubnodesDataChanged(object sender, DataNodeEventArgs e)
        {
            // This if is true when checked checkbox is changed and this event is not needed
            if (!suspendViewsUpdate)
            {
                if (e.DataNode == null)
                {
					return;
                }
                DataNode recordDataNode = e.DataNode.GetParentRecordNode();
                if (recordDataNode != null)
                {
                    recordDataNode.DataNodeView.ClearVoltageQualityResults();
                    RecordAnalyzer analyzer = GetRecordAnalyzerByNode(recordDataNode);
                    if (analyzer != null)
                    {
                        Log.DebugWriteLine(this, "dataExplorer_RecordSubnodesSelectionChanged");
                        // Static views update first, then the other views update immediately
                        // rather than being deferred.
                        analyzer.UpdateStaticViews();
                        analyzer.UpdateViewsImmediately();
                    }
                }
            }
        }

        private void dataExplorer_TreeSelectionChanged(object sender, EventArgs e)
        {
            MDIParentForm.MainForm.UpdateToolstrip();
        }

        // These methods are used to decouple update views so we do not update views when we already know data is not suitable (eg. when the records are not sequential in time)
        protected void SuspendViewsUpdate()
        {
            suspendViewsUpdate = true;
        }

        protected void ResumeViewsUpdate()
        {
            suspendViewsUpdate = false;
        }

        /// <summary>
        /// Called once from LoadDelayed; DetachHandlers removes the same subscriptions, including
        /// the one on the global display options, which would otherwise keep this form reachable
        /// from those options.
        /// </summary>
        private void AttachHandlers()
        {
            if (dataExplorer != null)
            {
                dataExplorer.RecordSubnodesCheckStateChanged += dataExplorer_RecordSubnodesCheckStateChanged;
                dataExplorer.RecordSubnodesSelectionChanged += dataExplorer_RecordSubnodesSelectionChanged;
                dataExplorer.RecordSubnodesDataChanged += dataExplorer_RecordSubnodesDataChanged;
                dataExplorer.TreeSelectionChanged += dataExplorer_TreeSelectionChanged;
                // Where the panel's ActiveContent does not follow focus (Mono), the explorer's
                // focus changes the menus.
                dataExplorer.Enter += dockPanel_ActiveContentChanged;
                dataExplorer.Leave += dockPanel_ActiveContentChanged;
                // Closing the explorer, like the other tool windows, is turned into hiding it.
                dataExplorer.FormClosing += ToolWindow_FormClosing;

                dataExplorer.GetViewSnapshotRequested += dataExplorer_ViewSnapshotRequested;
                dataExplorer.SetViewSnapshotRequested += dataExplorer_SetViewSnapshotRequested;
                dataExplorer.CreateReportRequested += dataExplorer_CreateReportRequested;

            }
            if (_harmAnalysisForm != null)
            {
                _harmAnalysisForm.FormClosing += ToolWindow_FormClosing;
            }
            if (_valMeasDistanceForm != null)
            {
                _valMeasDistanceForm.FormClosing += ToolWindow_FormClosing;
            }
            if (_annotationExplorer != null)
            {
                _annotationExplorer.FormClosing += ToolWindow_FormClosing;
            }
            if (Model != null)
            {
                Model.FileNameChanged += model_FileNameChanged;
                Model.FileContentsChanged += model_FileContentsChanged;
                Model.NodesRemoved += model_NodesRemoved;
                Model.ViewSnapshotAdded += model_ViewSnapshotAdded;
            }
            if (dockPanel != null)
            {
                dockPanel.ActiveContentChanged += dockPanel_ActiveContentChanged;
                dockPanel.ActiveDocumentChanged += DockPanelOnActiveDocumentChanged;
            }

            // Global options reach every open document through this subscription.
            ViewOptions.Current.Display.DataChanged += GlobalViewOptions_DataChanged;
        }

        /// <summary>
        /// The analyzer that comes to the front restores its value measurement display.
        /// </summary>
        private void DockPanelOnActiveDocumentChanged(object sender, EventArgs e)
        {
            GetActiveAnalyzer()?.ValueMeasurementRenderer?.Restore();
        }

        /// <summary>
        /// May run twice during a close (from IndividualAnalyzersReadyToClose and OnFormClosing);
        /// after the first run dataExplorer is null and the remaining removals have no effect.
        /// </summary>
        private void DetachHandlers()
        {
            if (dataExplorer != null)
            {
                dataExplorer.RecordSubnodesCheckStateChanged -= dataExplorer_RecordSubnodesCheckStateChanged;
                dataExplorer.RecordSubnodesSelectionChanged -= dataExplorer_RecordSubnodesSelectionChanged;
                dataExplorer.RecordSubnodesDataChanged -= dataExplorer_RecordSubnodesDataChanged;
                dataExplorer.TreeSelectionChanged -= dataExplorer_TreeSelectionChanged;
                dataExplorer.Enter -= dockPanel_ActiveContentChanged;
                dataExplorer.Leave -= dockPanel_ActiveContentChanged;
                dataExplorer.FormClosing -= ToolWindow_FormClosing;

                dataExplorer.GetViewSnapshotRequested -= dataExplorer_ViewSnapshotRequested;
                dataExplorer.SetViewSnapshotRequested -= dataExplorer_SetViewSnapshotRequested;
                dataExplorer.CreateReportRequested -= dataExplorer_CreateReportRequested;
            }
            if (_harmAnalysisForm != null)
            {
                _harmAnalysisForm.FormClosing -= ToolWindow_FormClosing;
            }
            if (_valMeasDistanceForm != null)
            {
                _valMeasDistanceForm.FormClosing -= ToolWindow_FormClosing;
            }
            if (_annotationExplorer != null)
            {
                _annotationExplorer.FormClosing -= ToolWindow_FormClosing;
            }
            if (Model != null)
            {
                Model.FileNameChanged -= model_FileNameChanged;
                Model.FileContentsChanged -= model_FileContentsChanged;
                Model.NodesRemoved -= model_NodesRemoved;
                Model.ViewSnapshotAdded -= model_ViewSnapshotAdded;
            }
            if (dockPanel != null)
            {
                dockPanel.ActiveContentChanged -= dockPanel_ActiveContentChanged;
                dockPanel.ActiveDocumentChanged -= DockPanelOnActiveDocumentChanged;
            }

            ViewOptions.Current.Display.DataChanged -= GlobalViewOptions_DataChanged;
        }
        #region Event handlers

        private void model_FileNameChanged(object sender, EventArgs e)
        {
            // Repaints the host so the tab title picks up the Text getter's new value.
            Parent.Refresh();
        }

        /// <summary>
        /// Re-posts itself to the UI thread with BeginInvoke when raised from another thread, then
        /// refreshes only when docked as a document.
        /// </summary>
        private void model_FileContentsChanged(object sender, EventArgs e)
        {
            // Sender will be null in the case of the records check state changes
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<EventArgs>(model_FileContentsChanged), sender, e);
                return;
            }
            if (DockState == DockState.Document)
            {
                Parent.Refresh();
            }
        }

        /// <summary>
        /// Called when the view snapshot is mannualy added so the model
        /// can notify the main GUI.
        /// </summary>
        private void model_ViewSnapshotAdded(object sender, PQDataSingleRecord.ViewSnapshotEventArgs e)
        {
            // Returns without switching when the snapshot has no node in the tree.
            DataNode vsn = Model.FindNodeByActualData(e.ViewSnapshot);
            if (vsn != null)
            {
                dataExplorer.SwitchToViewSnapshot(new ViewSnapshotEventArgs(vsn));
            }
        }

        /// <summary>
        /// Derived from the model: a file name gets " *" while unsaved (myfile.pvz becomes
        /// "myfile.pvz *"), and a document with no file name always shows the localized
        /// new-document text with " *". The setter stores base.Text, which the getter does not
        /// read.
        /// </summary>
        public override string Text
        {
            get
            {
                if (Model?.FileName != null)
                {
                    return Model.FileShouldBeSaved ? Model.FileName + " *" : Model.FileName;
                }

                return Localization.GetString("NewDocument") + " *";
            }

            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Each impact flag is tested on its own, so one change can cache-clear, repaint, reopen,
        /// recalculate and refresh in this order.
        /// </summary>
        private void GlobalViewOptions_DataChanged(object sender, DataChangedEventArgs e)
        {
            if ((e.Impact & ChangedDataImpact.MustRefreshDataCache) > 0)
            {
                // Only checked record nodes have their data caches invalidated.
                Model.GetCheckedNodes().Where(x => x.DataNodeType.IsNodeTypeRecord()).ForEach(x =>
                {
                    x.DataNodeView.InvalidateCache();
                });
            }
            if ((e.Impact & ChangedDataImpact.MustRefreshDataExplorer) > 0)
            {
                dataExplorer.TreeView.Invalidate(); // Repaint check boxes we might want to show them or to hide them
            }
            // Reopening applies only to the record that contains the selected tree node and only
            // if its analyzer is open.
            if ((e.Impact & ChangedDataImpact.MustReopenRecord) > 0)
            {
                var selectedNode = dataExplorer.TreeView.SelectedNode?.DataNode;
                selectedNode = selectedNode?.GetParentRecordNode();
                if (selectedNode != null)
                {
                    RecordAnalyzer analyzer = GetRecordAnalyzerByNode(selectedNode);
                    if (analyzer != null)
                    {
                        // Unregistering before Close means the closing handler's own
                        // RemoveAnalyzer finds nothing to remove; the node is then set back to
                        // checked.
                        RemoveAnalyzer(selectedNode);
                        analyzer.Close();
                        selectedNode.CheckState = ChkState.Checked;
                    }
                }
            }

            // Clears the quality results of the selected node itself, not its parent record.
            if ((e.Impact & ChangedDataImpact.MustRecalculateEN50160) > 0)
            {
                var selectedNode = dataExplorer.TreeView.SelectedNode?.DataNode;
                if (selectedNode != null)
                {
                    selectedNode.DataNodeView.ClearVoltageQualityResults();
                }
            }

            // Both refresh flags are handled in one pass; with both set, each analyzer gets a
            // static update followed by an immediate update.
            if ((e.Impact & (ChangedDataImpact.MustRefreshStaticViews | ChangedDataImpact.MustRefreshDynamicViews)) > 0)
            {
                foreach (var analyzer in GetAllRecordAnalyzers())
                {
                    if ((e.Impact & ChangedDataImpact.MustRefreshStaticViews) > 0)
                    {
                        analyzer.UpdateStaticViews();
                    }
                    if ((e.Impact & ChangedDataImpact.MustRefreshDynamicViews) > 0)
                    {
                        analyzer.UpdateViewsImmediately();
                    }
                }
            }
            // Every open analyzer re-evaluates which of its views are shown.
            if ((e.Impact & ChangedDataImpact.MustHideEmptyViews) > 0)
            {
                foreach (var analyzer in GetAllRecordAnalyzers())
                {
                    analyzer.ToggleViewVisibility();
                }
            }
            // Pushes the global zoom and pan options into the chart state of the analyzer in
            // front.
            if ((e.Impact & ChangedDataImpact.MustToggleChartState) > 0)
            {
                // The chart whose state the menus show follows the zoom and pan options.
                var chartState = GetActiveVisibleAnalyzer()?.GetChartState();
                if (chartState != null)
                {
                    chartState.Zoom = ViewOptions.Current.Display.ChartZoomMode;
                    chartState.Pan = ViewOptions.Current.Display.ChartPanMode;
                }
            }
        }

        public event EventHandler<FormToggleVisibilityEventArgs> ToolWindowVisibilityChanged;

        /// <summary>
        /// Throws when the window is null, which is what a sender that is not a BaseToolbar becomes
        /// in PreventToolWindowClosing.
        /// </summary>
        protected void OnToolWindowVisibilityChanged(Control toolWindow, bool isNowOpen, FormClosingEventArgs e)
        {
            if (toolWindow == null)
            {
                throw new ArgumentException("Tool window does not inherit from Control");
            }
            ToolWindowVisibilityChanged?.Invoke(this, new FormToggleVisibilityEventArgs(toolWindow, isNowOpen, e));
        }

        /// <summary>
        /// Toggles only the first tool window whose Name matches; an unknown name or a window that
        /// was never created changes nothing. The event uses CloseReason.None because no real close
        /// happens.
        /// </summary>
        internal void ToggleVisibility(string toolWindowName)
        {
            foreach (BaseToolbar baseToolbar in ToolWindows)
            {
                if (baseToolbar.Name == toolWindowName)
                {
                    baseToolbar.IsHidden = !baseToolbar.IsHidden;
                    OnToolWindowVisibilityChanged(baseToolbar, !baseToolbar.IsHidden, new FormClosingEventArgs(CloseReason.None, false));
                    if (!baseToolbar.IsHidden)
                    {
                        baseToolbar.Show();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Returns false for unknown names and for tool windows that were not created.
        /// </summary>
        internal bool IsToolWindowVisible(string toolWindowName)
        {
            foreach (BaseToolbar baseToolbar in ToolWindows)
            {
                if (baseToolbar.Name == toolWindowName)
                {
                    return !baseToolbar.IsHidden;
                }
            }
            return false;
        }

        /// <summary>
        /// Turns a close into a hide: listeners are told the window is no longer open, the close is
        /// cancelled and the instance is kept for later ToggleVisibility calls.
        /// </summary>
        private void PreventToolWindowClosing(Object sender, FormClosingEventArgs e)
        {
            BaseToolbar tw = sender as BaseToolbar;
            OnToolWindowVisibilityChanged(tw, false, e);
            e.Cancel = true;
            tw.IsHidden = true;
        }

        private void ToolWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            PreventToolWindowClosing(sender, e);
        }

        /// <summary>
        /// _closing is set before the checks so the dictionary helpers stop handing out analyzers;
        /// that is why the annotation prompts use GetAllRecordAnalyzers(true). A refused close
        /// cancels the event and clears _closing again.
        /// </summary>
        protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            _closing = true;
            Log.DebugWriteLine(this, "FormClosing", " request");
            if (_shouldReallyClose || IsReadyToClose)
            {
                // Without allowCancel every remaining analyzer is closed regardless of
                // PreventsFromClosing.
                CloseRecordAnalyzers(false);
                DetachHandlers();
                Model.Dispose();
                // OnLoad may have ended before assigning a renderer (a tool window failed to build).
                _tooltipRenderer?.Dispose();
                Log.DebugWriteLine(this, "FormClosing", " success");
            }
            else
            {
                e.Cancel = true;
                _closing = false;
            }
        }

        public void CloseUnconditionally()
        {
            // Setting the flag before Close makes OnFormClosing skip the prompts.
            _shouldReallyClose = true;
            Close();
        }

        /// <summary>
        /// Not a plain query: reading it may show dialogs, save the file, close analyzers and close
        /// the explorer. Order: annotations, then the model's unsaved state, then the analyzers;
        /// any exception is logged and counts as not ready.
        /// </summary>
        public bool IsReadyToClose
        {
            get
            {
                try
                {
                    CreateAnnotationsIfNeeded();
                    if (!ModelReadyToClose())
                    {
                        return false;
                    }
                    if (!IndividualAnalyzersReadyToClose())
                    {
                        return false;
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    Log.WriteException(this, ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Yes returns the outcome of the save, so a failed save keeps the form open; No or any
        /// other answer allows closing without saving.
        /// </summary>
        private bool ModelReadyToClose()
        {
            if (!Model.FileShouldBeSaved)
            {
                return true;
            }
            Log.DebugWriteLine(this, "FormClosing", " not ready to close ", "(model changed)");
            DialogResult result = MessageBox.Show(Localization.CheckIfFileShouldBeSaved(Model.FileName), Localization.GetString("MessageFileShouldBeSavedTitle"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
            switch (result)
            {
                case DialogResult.Cancel:
                    return false;
                case DialogResult.Yes:
                    return SaveToCurrentFileIfDefined();
                case DialogResult.No:
                    return true;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Stores the active snapshot of every analyzer with unsaved annotations, closing or not.
        /// </summary>
        private void CreateViewSnapshotsWhereNeeded()
        {
            foreach (var analyzer in GetAllRecordAnalyzers(true))
            {
                if (analyzer.HasUnsavedAnnotations)
                {
                    analyzer.AddActiveSnapshotToRecord();
                }
            }
        }

        /// <summary>
        /// Asks at most once: the first analyzer with unsaved annotations triggers the question,
        /// Yes saves snapshots for all of them, and the loop stops either way. Example: three
        /// analyzers, two with annotations, give one dialog.
        /// </summary>
        private void CreateAnnotationsIfNeeded()
        {
            foreach (var analyzer in GetAllRecordAnalyzers(true))
            {
                if (analyzer.HasUnsavedAnnotations)
                {
                    DialogResult res = MessageBox.Show(Localization.GetString("ChartContainsAnnotsMessage"), Localization.GetString("ChartContainsAnnotsTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    if (res == DialogResult.Yes)
                    {
                        CreateViewSnapshotsWhereNeeded();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// No dialog appears when the analyzer has no unsaved annotations.
        /// </summary>
        private bool ShouldSaveAnnotationsFor(RecordAnalyzer analyzer)
        {
            if (!analyzer.HasUnsavedAnnotations) return false;
            DialogResult result = MessageBox.Show(Localization.GetString("ChartContainsAnnotsMessage"), Localization.GetString("ChartContainsAnnotsTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            return result == DialogResult.Yes;
        }

        /// <summary>
        /// Handlers are detached before the explorer is closed so ToolWindow_FormClosing no longer
        /// cancels its close and turns it into a hide.
        /// </summary>
        private bool IndividualAnalyzersReadyToClose()
        {
            if (!TryCloseRecordAnalyzers())
            {
                Log.DebugWriteLine(this, "FormClosing", " not ready to close ", "(report changed)");
                return false;
            }
            DetachHandlers();
            Log.DebugWriteLine(this, "Closing data explorer");
            if (dataExplorer != null)
            {
                dataExplorer.Close();
                dataExplorer = null;
            }
            return true;
        }

        internal IEnumerable<DataNode> GetSiteNodes()
        {
            return dataExplorer.GetSiteNodes();
        }

        /// <summary>
        /// Starts in the last used folder, or in My Documents when that folder no longer exists,
        /// and remembers the choice. folderName is inserted between the chosen folder and the file
        /// name, and the application extension is forced. Example: picking C:\data\a.txt with
        /// folderName "site" gives C:\data\site\a plus the application extension.
        /// </summary>
        private string GetSaveFileName(string defaultFileName = "", string folderName = "")
        {
            string result = null;
            using (var saveFileDialog = new SaveFileDialog())
            {
                string initialDirectory = ViewOptions.Current.Environment.LastOpenDialogPath;
                try
                {
                    if (!System.IO.Directory.Exists(initialDirectory))
                    {
                        initialDirectory = UserFolders.GetMyDocumentsPath();
                        ViewOptions.Current.Environment.LastOpenDialogPath = initialDirectory;
                    }
                    saveFileDialog.InitialDirectory = initialDirectory;
                }
                catch (Exception e)
                {
                    Log.WriteException(this, e);
                    // Any failure while checking the folder leaves the dialog without an initial
                    // directory.
                    saveFileDialog.InitialDirectory = "";
                }
                saveFileDialog.DefaultExt = Localization.ApplicationFileTypeExtension;
                saveFileDialog.AddExtension = true;
                saveFileDialog.Filter = Localization.PowerViewFilesExtensionFilters;
                saveFileDialog.FileName = defaultFileName;
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    result = System.IO.Path.GetDirectoryName(saveFileDialog.FileName) + "\\" + folderName + "\\" + System.IO.Path.GetFileName(saveFileDialog.FileName);
                    // The remembered folder includes the inserted folderName.
                    ViewOptions.Current.Environment.LastOpenDialogPath = System.IO.Path.GetDirectoryName(result);

                    string ext = "." + Localization.ApplicationFileTypeExtension;
                    string ext2 = System.IO.Path.GetExtension(result);
                    // Path.GetExtension returns an empty string for names without an extension, so
                    // those also get the extension appended; only the chosen name's extension is
                    // lowercased for the comparison.
                    if (ext2 != null && ext2.ToLower() != ext)
                    {
                        string pth = System.IO.Path.GetDirectoryName(result);
                        if (!pth.EndsWith("\\")) { pth += "\\"; }
                        result = pth + System.IO.Path.GetFileNameWithoutExtension(result) + ext;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Updated only after a successful save.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Returns false when there is no model, the dialog is cancelled, or the save throws (the
        /// exception is logged).
        /// </summary>
        internal bool SaveToFileWithDialog(string defaultFileName = "", string folderName = "")
        {
            if (Model != null)
            {
                string fileName = GetSaveFileName(defaultFileName, folderName) ;
                if (fileName != null)
                {
                    try
                    {
                        return SaveToFile(fileName);
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(this, ex);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Saves in place when the model has a file name whose folder still exists; otherwise asks
        /// for a name. After an exception it logs, opens the dialog, and this call returns false.
        /// </summary>
        internal bool SaveToCurrentFileIfDefined()
        {
            if (Model != null)
            {
                try
                {
                    if (Model.FileName != null && System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(Model.FileName)))
                    {
                        return SaveToFile(Model.FileName);
                    }
                    return SaveToFileWithDialog();
                }
                catch (Exception ex)
                {
                    Log.WriteException(this, ex);
                    SaveToFileWithDialog();
                }
            }
            return false;
        }

        /// <summary>
        /// Shows a wait cursor, creates the target folder, writes the data, and copies .REC files
        /// alongside when every record comes from a PQBoxGridClass instrument. On success it clears
        /// the unsaved flag, repaints and stores FileName; on failure it logs the exception and its
        /// inner exception, shows an error box and returns false.
        /// </summary>
        private bool SaveToFile(string fileName)
        {
            Cursor = Cursors.WaitCursor;
            bool result = false;
            try
            {
                UserFolders.CreateFolderIfNotFound(fileName);

                var pqFileManager = new PQFileManager(Model.PQData);
                pqFileManager.SaveToFile(fileName, true);

                // All returns true for an empty record list, so a file with no records also enters
                // this branch and finds no files to copy.
                if (Model.PQData.PQDataRecords.All(x => x.PQRecordProperties.ActualInstrumentUsed.Dealer == Dealer.PQBoxGridClass))
                {
                    //Add .rec files in the same folder as the output file
                    var directoryName = System.IO.Path.GetDirectoryName(fileName);

                    var binaryRecFilesFolders = GetFiles();
                    if (binaryRecFilesFolders.Any())
                    {
                        foreach (var binaryRecFilesFolder in binaryRecFilesFolders)
                        {
                            // Only the file name is kept, so folder structure is flattened; two
                            // files with the same name go to the same destination.
                            var destinationPath = System.IO.Path.Combine(directoryName, System.IO.Path.GetFileName(binaryRecFilesFolder));

                            try
                            {
                                // File.Copy without overwrite raises IOException when the
                                // destination exists; that file is logged and skipped and the loop
                                // continues.
                                System.IO.File.Copy(binaryRecFilesFolder, destinationPath);
                            } catch (System.IO.IOException ex)
                            {
                                Log.WriteException(this, ex);
                            }
                        }
                    }
                }

                // This function set for existing files to not ask 'save' if the files are not modified            
                Model.FileShouldBeSaved = false;
                // Repaint model to see the file name changed in the tabpage title if saved to a new file name ( "NewDocument" -> myfile.pvz )
                Invalidate();
                result = true;
                FileName = fileName;
            }
            catch (Exception ex)
            {
                Log.WriteException(this, "While saving", ex);
                Log.WriteException(this, "Serialization error", ex.InnerException);
                MessageBox.Show(Localization.GetString("ErrorSavingPqDataMsg"), Localization.GetString("ErrorSavingPqDataTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor = Cursors.Default;
            return result;
        }

        /// <summary>
        /// Searches for *.REC recursively under each existing BinaryFileFolder of the records when
        /// any record has one, otherwise under the existing folders of the records' OriginalPath. If that finds
        /// nothing, the distinct OriginalPath folders are searched, so empty binary folders fall
        /// back to them.
        /// </summary>
        private IEnumerable<string> GetFiles()
        {

            // Null or empty binary folders are dropped, but repeated folders are not, so a folder
            // listed by two records is searched twice and its files appear twice.
            var binaryRecFilesFolders = Model.PQData.PQDataRecords.Select(x => x.PQRecordProperties.BinaryFileFolder).Where(x => !x.IsNullOrEmpty()).ToList();
            List<string> files = new List<string>();
            if (binaryRecFilesFolders.Any())
            {
                files.AddRange(binaryRecFilesFolders.Where(System.IO.Directory.Exists).SelectMany(folder => System.IO.Directory.GetFiles(folder, "*.REC", System.IO.SearchOption.AllDirectories)));
            }
            else
            {
                // Path.GetDirectoryName returns null for a null path, which the filter removes;
                // folders are not de-duplicated here.
                var folders = Model.PQData.PQDataRecords.Select(x => System.IO.Path.GetDirectoryName(x.PQRecordProperties.OriginalPath)).Where(x => !x.IsNullOrEmpty()).ToList();
                if (folders.Any())
                {
                    foreach (var folder in folders.Where(System.IO.Directory.Exists))
                    {
                        files.AddRange(System.IO.Directory.GetFiles(folder, "*.REC", System.IO.SearchOption.AllDirectories));
                    }

                }
            }

            // Example: binary folders exist but contain no .REC files, so the search falls back to
            // the distinct original-path folders.
            if (files.IsEmpty())
            {
                var distinctFolders = Model.PQData.PQDataRecords.Select(x => System.IO.Path.GetDirectoryName(x.PQRecordProperties.OriginalPath)).Where(x => !x.IsNullOrEmpty()).Distinct().ToList();
                
                if(distinctFolders.Any())
                {
                    foreach (var folder in distinctFolders.Where(System.IO.Directory.Exists))
                    {
                        files.AddRange(System.IO.Directory.GetFiles(folder, "*.REC", System.IO.SearchOption.AllDirectories));
                    }
                }
            }
           
            return files;
        }


        /// <summary>
        /// Does nothing without a selected tree node; otherwise shows a non-cancellable wait
        /// message, runs the export on the thread pool and closes the message in finally, even if
        /// the export throws.
        /// </summary>
        internal async Task ExportAsync(ExportTarget target)
        {
            if (dataExplorer?.TreeView.SelectedNode != null)
            {
                AsyncLoadingMessage am = new AsyncLoadingMessage();
                am.DisableCancel();
                am.Title = Localization.GetString("Warning");
                am.WarningText = Resources.ExportingWait;
                am.Show();

                try
                {
                    await Task.Run(() =>
                    {
                        ExportAll(target);
                    });
                }
                finally
                {
                    am.Close();
                }
            }
        }

        /// <summary>
        /// Exports the first child of the first top-level node regardless of the selection, with
        /// global interrupts always excluded.
        /// </summary>
        internal void ExportEvmeno(ExportTarget target)
        {
            var exporter = new ExporterWrapper();
            var node = Model.DataNodes[0].DataNodes[0];
            exporter.Export(node, target, ViewOptions.Current.Display.IncludeFlaggedData, false);
        }

        /// <summary>
        /// Exports the selected node with both the flagged-data and global-interrupt options from
        /// the current display settings.
        /// </summary>
        private void ExportAll(ExportTarget target)
        {
            var exporter = new ExporterWrapper();
            exporter.Export(dataExplorer.TreeView.SelectedNode.DataNode, target, ViewOptions.Current.Display.IncludeFlaggedData , ViewOptions.Current.Display.IncludeGlobalInterrupts);
        }

        /// <summary>
        /// True only when the selection lies inside a record.
        /// </summary>
        public bool CanExport => dataExplorer.TreeView.SelectedNode?.DataNode?.GetParentRecordNode() != null;

        private DataNode GetCurrentRecordNode()
        {
            // Null when there is no explorer, tree, selection or enclosing record.
            return dataExplorer?.TreeView?.SelectedNode?.DataNode?.GetParentRecordNode();
        }

        /// <summary>
        /// May create and show an analyzer for the selected record; returns null when there is
        /// none.
        /// </summary>
        public List<ISimpleReportComponent> GetSupportedReportComponents()
        {
            return GetActiveAnalyzerOrCreateIt()?.GetReportComponents();
        }

        #endregion Event handlers

        #region Data import/export

        /// <summary>
        /// Fills the request with the snapshot of the analyzer in front, or of one created for the
        /// selected record.
        /// </summary>
        private void dataExplorer_ViewSnapshotRequested(object sender, ViewSnapshotEventArgs e)
        {
            var rec = GetActiveAnalyzerOrCreateIt();
            e.ViewSnapshot = rec.GetViewSnapshot();
        }

        /// <summary>
        /// Throws InvalidOperationException when the snapshot's record id is not in the model;
        /// otherwise the snapshot is applied through the callback on a new or an existing analyzer.
        /// </summary>
        private void dataExplorer_SetViewSnapshotRequested(object sender, ViewSnapshotEventArgs e)
        {
            DataNode rec = Model.FindNodeByID(e.ViewSnapshot.RecordId);
            if (rec == null)
            {
                throw new InvalidOperationException("Record not found for this snapshot");
            }

            CreateOrActivateRecordAnalyzerByNode(rec, rec1 => rec1.SetViewSnapshot(e.ViewSnapshot));
        }

        private void dataExplorer_CreateReportRequested(object sender, EventArgs e)
        {
            CreateReport();
        }

        /// <summary>
        /// Does nothing when no analyzer is in front.
        /// </summary>
        internal void CreateReport()
        {
            GetActiveAnalyzer()?.CreateReport();
        }
        #endregion

        /// <summary>
        /// Releases the model and the designer components only when called from Dispose, not from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Model?.Dispose();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the inner dock panel and a menu strip whose Edit and Action items are inserted
        /// into the main menu at merge positions 1 and 3 when merged.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentParent));
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.menuStripAnalyzer = new MenuStrip();
            this.editToolStripMenu = new ToolStripMenuItem();
            this.actionToolStripMenu = new ToolStripMenuItem();
            this.menuStripAnalyzer.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockPanel
            // 
            this.dockPanel.ActiveAutoHideContent = null;
            resources.ApplyResources(this.dockPanel, "dockPanel");
            this.dockPanel.DocumentStyle = DocumentStyle.DockingWindow;
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.ShowDocumentIcon = true;
            // 
            // menuStripAnalyzer
            // 
            resources.ApplyResources(this.menuStripAnalyzer, "menuStripAnalyzer");
            this.menuStripAnalyzer.Items.AddRange(new ToolStripItem[] {
            this.editToolStripMenu,
            this.actionToolStripMenu});
            this.menuStripAnalyzer.Name = "menuStripAnalyzer";
            // 
            // editToolStripMenu
            // 
            this.editToolStripMenu.MergeAction = MergeAction.Insert;
            this.editToolStripMenu.MergeIndex = 1;
            this.editToolStripMenu.Name = "editToolStripMenu";
            resources.ApplyResources(this.editToolStripMenu, "editToolStripMenu");
            // 
            // actionToolStripMenu
            // 
            this.actionToolStripMenu.MergeAction = MergeAction.Insert;
            this.actionToolStripMenu.MergeIndex = 3;
            this.actionToolStripMenu.Name = "actionToolStripMenu";
            resources.ApplyResources(this.actionToolStripMenu, "actionToolStripMenu");
            // 
            // DocumentParent
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dockPanel);
            this.MainMenuStrip = this.menuStripAnalyzer;
            this.Name = "DocumentParent";
            this.menuStripAnalyzer.ResumeLayout(false);
            this.menuStripAnalyzer.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
