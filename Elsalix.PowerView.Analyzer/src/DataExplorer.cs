using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.NodeMenus.PV;
using Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.NodeGrouping;
using Elsalix.PowerView.Presentation.TreeModel;
using WeifenLuo.WinFormsUI.Docking;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The tool window with the data tree of one document. It keeps the document's undo and redo
    /// history, runs the node commands of its context menu and the document's Edit and Action
    /// menus, and tells the document which records to show through its events.
    /// </summary>
    public partial class DataExplorer : BaseToolbar, ISupportTreeViewModel
    {
        private readonly TreeViewAdv _treeView = new TreeViewAdv { Dock = DockStyle.Fill };
        private readonly ContextMenuStrip _contextMenu = new ContextMenuStrip();
        private readonly ICommandManager _commandManager = new CommandManager();
        private int _treeUpdateCount;

        /// <summary>
        /// A record's checked nodes changed; the event carries the record node.
        /// </summary>
        public event EventHandler<DataNodeEventArgs> RecordSubnodesCheckStateChanged;

        /// <summary>
        /// A node inside a record was selected; the event carries the selected node.
        /// </summary>
        public event EventHandler<DataNodeEventArgs> RecordSubnodesSelectionChanged;

        /// <summary>
        /// The data of a record changed (a command, a property, the criteria).
        /// </summary>
        public event EventHandler<DataNodeEventArgs> RecordSubnodesDataChanged;

        public event EventHandler TreeSelectionChanged;

        /// <summary>
        /// Asks the document for the snapshot of the active record analyzer.
        /// </summary>
        public event EventHandler<ViewSnapshotEventArgs> GetViewSnapshotRequested;

        /// <summary>
        /// Asks the document to show a saved snapshot in its record analyzer.
        /// </summary>
        public event EventHandler<ViewSnapshotEventArgs> SetViewSnapshotRequested;

        public event EventHandler CreateReportRequested;

        public DataExplorer(PresentationModel model)
        {
            Model = model;
            Name = nameof(DataExplorer);
            Text = Properties.Resources.DataExplorerText;
            CloseButtonVisible = false;
            DockAreas = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.Float;

            Model.GroupCriteria = ViewOptions.Current.Display.GroupBy;
            Model.ColorScheme = ViewOptions.Current.Display.TextColorScheme;
            _treeView.Model = model;
            _treeView.ContextMenuStrip = _contextMenu;
            Controls.Add(_treeView);

            _contextMenu.Opening += ContextMenu_Opening;
            _treeView.SelectionChanged += TreeView_SelectionChanged;
            _treeView.NodeEdited += TreeView_NodeEdited;
            _treeView.NodeMouseDoubleClick += TreeView_NodeMouseDoubleClick;
            _commandManager.CommandStackChanged += CommandManager_CommandStackChanged;
            Model.NodeAddedToCheckedList += Model_CheckedListChanged;
            Model.NodeRemovedFromCheckedList += Model_CheckedListChanged;
            Model.RecordDataChanged += Model_RecordDataChanged;
            Model.RecordPropertiesChanged += Model_RecordDataChanged;
            ViewOptions.Current.Display.DataChanged += DisplayOptions_DataChanged;
        }

        public PresentationModel Model { get; }

        public TreeViewAdv TreeView => _treeView;

        public ICommandManager CommandManager => _commandManager;

        /// <summary>
        /// Cut, copy, paste, delete and rename of the selected nodes.
        /// </summary>
        public IClipboardMenuProvider CurrentNodeClipboard => new DataExplorerClipboard(this);

        /// <summary>
        /// The node commands of the explorer, in menu order; a fresh set on each call.
        /// </summary>
        private IEnumerable<NodeMenuItem> GetNodeMenuItems()
        {
            var items = new List<NodeMenuItem>
            {
                new AddSiteMenuItem(this),
                new AddSubSiteMenuItem(this),
                new AddViewSnapshotMenuItem(this),
                new SplitMenuItem(this),
                new TimeShiftMenuItem(this),
                new RepairRecordMenuItem(this),
                new ChangeDemandCurrentMenuItem(this),
                new ChangeInverterEfficiencyMenuItem(this),
                new MeanMeasurementsMenuItem(this, new MeanMeasurementFilter()),
                new DefaultSelectedMeasurementsNodeMenu(this, TreeNodeFilterRepositoryLogic.Instance),
                new CustomCalculationsMenuItem(this),
                new EditAnalysisCriteriaMenuItem(this),
            };
            AddReportMenuItems(items);
            items.Add(new EnergyReportMenuItem(this));
            AddEnergyDemandReportMenuItem(items);
            AddExportMenuItem(items);
            items.Add(new NodePropertiesMenuItem(this));
            return items;
        }

        /// <summary>
        /// The report commands that wait on Reporting's report generators (DataExplorer.Reports.cs).
        /// </summary>
        partial void AddReportMenuItems(List<NodeMenuItem> items);

        partial void AddEnergyDemandReportMenuItem(List<NodeMenuItem> items);

        /// <summary>
        /// The export command (DataExplorer.Export.cs; waits on a using of Views/ExportMenuItem.cs).
        /// </summary>
        partial void AddExportMenuItem(List<NodeMenuItem> items);

        /// <summary>
        /// Adds the explorer's commands of one menu group to a menu, a toolbar, or both.
        /// </summary>
        public void AppendMenuItems(MenuGroupType menuGroupType, ToolStripItemCollection menu, ToolStripItemCollection toolbar)
        {
            AppendNodeMenuItems(GetNodeMenuItems(), menuGroupType, menu, toolbar);
        }

        /// <summary>
        /// Adds the items of one menu group; a null collection gets nothing.
        /// </summary>
        public void AppendNodeMenuItems(IEnumerable<NodeMenuItem> items, MenuGroupType menuGroupType, ToolStripItemCollection menu, ToolStripItemCollection toolbar)
        {
            foreach (var item in items.Where(i => i.MenuGroupType == menuGroupType))
            {
                item.Attach(menu, toolbar);
            }
        }

        private void ContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _contextMenu.Items.Clear();
            CurrentNodeClipboard.AppendMenuItems(_contextMenu.Items);
            using (var edit = new ToolStrip())
            using (var action = new ToolStrip())
            {
                AppendMenuItems(MenuGroupType.Edit, edit.Items, null);
                AppendMenuItems(MenuGroupType.Action, action.Items, null);
                foreach (var group in new[] { edit, action })
                {
                    // Only the commands that can run on the selection are offered here.
                    var enabled = group.Items.Cast<ToolStripItem>().Where(i => i.Enabled && !(i is ToolStripSeparator)).ToArray();
                    if (enabled.Length == 0) continue;
                    _contextMenu.Items.Add(new ToolStripSeparator());
                    foreach (var item in enabled)
                    {
                        // Moved out of the scratch strip first, so disposing it leaves the item.
                        group.Items.Remove(item);
                        _contextMenu.Items.Add(item);
                    }
                }
            }
            e.Cancel = _contextMenu.Items.Count == 0;
        }

        /// <summary>
        /// The property sheet of the selected node (a record's, for the nodes inside it); values
        /// changed there refresh the record's views.
        /// </summary>
        public void ShowPropertiesForm()
        {
            var node = _treeView.ActiveDataNode;
            var properties = node?.DataNodeView.GlobalizedProperties;
            if (properties == null) return;
            using (var form = new Form
            {
                Text = node.Text,
                Size = new System.Drawing.Size(440, 540),
                StartPosition = FormStartPosition.CenterParent,
                ShowInTaskbar = false,
                MinimizeBox = false,
                MaximizeBox = false
            })
            {
                var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = properties, ToolbarVisible = false };
                grid.PropertyValueChanged += (s, e) => RefreshViews(node);
                form.Controls.Add(grid);
                form.ShowDialog(this);
            }
        }

        public IEnumerable<DataNode> GetSiteNodes()
        {
            return Model.GetSiteNodes();
        }

        #region Tree updates

        /// <summary>
        /// Suspends redrawing and the check-state events until the matching TreeUpdateEnd, so a
        /// batch of check changes opens or updates no analyzer.
        /// </summary>
        public void TreeUpdateBegin()
        {
            if (_treeUpdateCount++ == 0)
            {
                Model.SuspendNodeCheckboxEvents();
            }
            _treeView.BeginUpdate();
        }

        public void TreeUpdateEnd()
        {
            _treeView.EndUpdate();
            if (_treeUpdateCount > 0 && --_treeUpdateCount == 0)
            {
                Model.ResumeNodeCheckboxEvents();
                _treeView.Invalidate();
            }
        }

        #endregion

        #region ISupportTreeViewModel

        public void RefreshViews(DataNode dataNode)
        {
            _treeView.Invalidate();
            OnRecordSubnodesDataChanged(dataNode);
        }

        /// <summary>
        /// The snapshot of the selected record's analyzer, or null when no record is selected or
        /// the document has none to give.
        /// </summary>
        public ViewSnapshot CreateViewSnapshot()
        {
            var record = _treeView.ParentRecordNode;
            if (record == null) return null;
            var args = new ViewSnapshotEventArgs(record);
            GetViewSnapshotRequested?.Invoke(this, args);
            return args.ViewSnapshot;
        }

        public void CreateNewReport()
        {
            CreateReportRequested?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region View snapshots

        /// <summary>
        /// Selects the snapshot's node and asks the document to show the snapshot.
        /// </summary>
        public void SwitchToViewSnapshot(ViewSnapshotEventArgs e)
        {
            if (e?.ViewSnapshot == null) return;
            var treeNode = _treeView.FindTreeNodeByDataNode(e.SelectedNode);
            if (treeNode != null) _treeView.SelectedNode = treeNode;
            SetViewSnapshotRequested?.Invoke(this, e);
        }

        /// <summary>
        /// The record's annotations are being edited: its snapshot group shows the one
        /// "unsaved annotations" node, selected.
        /// </summary>
        public void SwitchToEditingViewSnapshot(DataNodeEventArgs e)
        {
            var record = e?.DataNode;
            if (record == null) return;
            var unsaved = FindUnsavedSnapshotNode(record);
            if (unsaved == null)
            {
                var group = record.FindChildNode(node => node is ViewSnapshotsGroup);
                if (group == null)
                {
                    group = new ViewSnapshotsGroup();
                    record.DataNodes.Insert(0, group);
                }
                unsaved = new CurrentSnapshotActiveNode();
                group.DataNodes.Insert(0, unsaved);
            }
            var treeNode = _treeView.FindTreeNodeByDataNode(unsaved);
            if (treeNode != null) _treeView.SelectedNode = treeNode;
        }

        /// <summary>
        /// Removes the record's "unsaved annotations" node, and its snapshot group when that is
        /// left empty.
        /// </summary>
        public void RemoveUnsavedSnapshot(DataNodeEventArgs e)
        {
            var record = e?.DataNode;
            var unsaved = record == null ? null : FindUnsavedSnapshotNode(record);
            if (unsaved == null) return;
            var group = unsaved.Parent;
            group.DataNodes.Remove(unsaved);
            if (group.IsLeaf && group.Parent != null)
            {
                group.Parent.DataNodes.Remove(group);
            }
        }

        private static DataNode FindUnsavedSnapshotNode(DataNode record)
        {
            return record.GetAllChildren(node => node.DataNodeType == DataNodeType.ViewSnapshotUnsaved).FirstOrDefault();
        }

        #endregion

        /// <summary>
        /// Checks the channels of the record for the given phases (a negative phase, or none,
        /// means all) and opens the record.
        /// </summary>
        public void SetViewByPhases(DataNodeWithPhasesEventArgs e)
        {
            var record = e?.DataNode;
            if (record == null) return;
            var phases = e.Phases?.ToList() ?? new List<int>();
            bool allPhases = phases.Count == 0 || phases.Any(p => p < 0);
            TreeUpdateBegin();
            try
            {
                foreach (var leaf in record.GetAllChildren(node => node.IsLeaf && node.ShowCheckbox))
                {
                    leaf.IsChecked = allPhases || phases.Contains(leaf.PhaseNo);
                }
            }
            finally
            {
                TreeUpdateEnd();
            }
            var treeNode = _treeView.FindTreeNodeByDataNode(record);
            if (treeNode != null) _treeView.SelectedNode = treeNode;
            OnRecordSubnodesCheckStateChanged(record);
        }

        #region Event handlers

        private void TreeView_SelectionChanged(object sender, EventArgs e)
        {
            TreeSelectionChanged?.Invoke(this, EventArgs.Empty);
            var node = _treeView.ActiveDataNode;
            if (node?.GetParentRecordNode() != null)
            {
                RecordSubnodesSelectionChanged?.Invoke(this, new DataNodeEventArgs(node));
            }
        }

        /// <summary>
        /// A typed name becomes an undoable rename; an empty one is refused.
        /// </summary>
        private void TreeView_NodeEdited(object sender, TreeViewAdv.LabelEditEventArgs e)
        {
            var dataNode = e.Node?.DataNode;
            if (dataNode == null || string.IsNullOrWhiteSpace(e.Label) || e.Label == dataNode.Text)
            {
                e.Cancel = true;
                return;
            }
            _commandManager.Execute(new TreeViewEditCommand(_treeView, new RenameCommand(dataNode, nameof(DataNode.Text), e.Label)));
        }

        /// <summary>
        /// A double click shows a saved snapshot, or opens a record by checking it.
        /// </summary>
        private void TreeView_NodeMouseDoubleClick(object sender, TreeViewAdvEventArgs e)
        {
            var dataNode = e.Node?.DataNode;
            if (dataNode == null) return;
            if (dataNode.DataNodeType == DataNodeType.ViewSnapshot)
            {
                SwitchToViewSnapshot(new ViewSnapshotEventArgs(dataNode));
            }
            else if (dataNode.DataNodeType.IsNodeTypeRecord() && !dataNode.IsChecked)
            {
                dataNode.CheckState = ChkState.Checked;
            }
        }

        private void Model_CheckedListChanged(object sender, DataNodeEventArgs e)
        {
            var record = e.DataNode?.GetParentRecordNode();
            if (record != null && _treeUpdateCount == 0)
            {
                OnRecordSubnodesCheckStateChanged(record);
            }
        }

        private void Model_RecordDataChanged(object sender, DataNodeEventArgs e)
        {
            OnRecordSubnodesDataChanged(e.DataNode);
        }

        private void CommandManager_CommandStackChanged(object sender, EventArgs e)
        {
            _treeView.Invalidate();
            MDIParentForm.MainForm?.UpdateToolstrip();
        }

        private void DisplayOptions_DataChanged(object sender, DataChangedEventArgs e)
        {
            if ((e.Impact & ChangedDataImpact.MustRefreshDataExplorer) == 0) return;
            if (e.PropertyName == nameof(DisplayViewOptions.GroupBy))
            {
                Model.GroupCriteria = ViewOptions.Current.Display.GroupBy;
                _treeView.Reload();
            }
            else
            {
                Model.ColorScheme = ViewOptions.Current.Display.TextColorScheme;
                _treeView.Invalidate();
            }
        }

        #endregion

        private void OnRecordSubnodesCheckStateChanged(DataNode record)
        {
            RecordSubnodesCheckStateChanged?.Invoke(this, new DataNodeEventArgs(record));
        }

        private void OnRecordSubnodesDataChanged(DataNode dataNode)
        {
            RecordSubnodesDataChanged?.Invoke(this, new DataNodeEventArgs(dataNode));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _commandManager.CommandStackChanged -= CommandManager_CommandStackChanged;
                Model.NodeAddedToCheckedList -= Model_CheckedListChanged;
                Model.NodeRemovedFromCheckedList -= Model_CheckedListChanged;
                Model.RecordDataChanged -= Model_RecordDataChanged;
                Model.RecordPropertiesChanged -= Model_RecordDataChanged;
                ViewOptions.Current.Display.DataChanged -= DisplayOptions_DataChanged;
                _contextMenu.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
