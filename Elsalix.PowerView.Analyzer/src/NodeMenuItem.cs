using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// A command of the data explorer on the selected tree node: it says which nodes it supports;
    /// the menu and toolbar items come from DynamicMenuItem, enabled when the selection is
    /// supported.
    /// </summary>
    public abstract class NodeMenuItem : DynamicMenuItem
    {
        /// <summary>
        /// The explorer window itself, for the commands that need more than its tree, model and
        /// command manager (the properties window).
        /// </summary>
        protected readonly DataExplorer dataExplorer;

        protected NodeMenuItem(ISupportTreeViewModel dataExplorer)
        {
            DataExplorer = dataExplorer;
            this.dataExplorer = dataExplorer as DataExplorer;
        }

        /// <summary>
        /// The explorer the command acts on: its tree, model and command manager.
        /// </summary>
        public ISupportTreeViewModel DataExplorer { get; }

        public TreeViewAdv TreeView => DataExplorer.TreeView;

        public PresentationModel PqModel => DataExplorer.Model;

        /// <summary>
        /// True when the command can run on this (non-null) selected node.
        /// </summary>
        public abstract bool SupportsNode(DataNode dataNode);

        /// <summary>
        /// True when the command can run while no node is selected.
        /// </summary>
        public abstract bool SupportsNullNode();

        /// <summary>
        /// Whether the command can run on the current selection.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                var node = TreeView.SelectedNode?.DataNode;
                return node == null ? SupportsNullNode() : SupportsNode(node);
            }
        }

        /// <summary>
        /// Adds the command's menu item, and its toolbar button where it has an image, enabled or
        /// not as the selection allows.
        /// </summary>
        public void Attach(System.Windows.Forms.ToolStripItemCollection menu, System.Windows.Forms.ToolStripItemCollection toolbar)
        {
            var toolbarTarget = MenuItemImage != null ? toolbar : null;
            if (IsEnabled)
                AttachEnabledItems(menu, toolbarTarget);
            else
                AttachDisabledItems(menu, toolbarTarget);
        }
    }
}
