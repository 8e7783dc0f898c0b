using System;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// A command of the data explorer on the selected tree node: it says which nodes it supports,
    /// which menu group it belongs to, and builds the menu or toolbar item that runs it.
    /// </summary>
    public abstract class NodeMenuItem : ILocalizedMenuInfo
    {
        /// <summary>
        /// The explorer the command acts on; its tree, model and command manager.
        /// </summary>
        protected readonly ISupportTreeViewModel dataExplorer;

        protected NodeMenuItem(ISupportTreeViewModel dataExplorer)
        {
            this.dataExplorer = dataExplorer;
        }

        public ISupportTreeViewModel DataExplorer => dataExplorer;

        public TreeViewAdv TreeView => dataExplorer.TreeView;

        public PresentationModel PqModel => dataExplorer.Model;

        /// <summary>
        /// True when the command can run on this (non-null) selected node.
        /// </summary>
        public abstract bool SupportsNode(DataNode dataNode);

        /// <summary>
        /// True when the command can run while no node is selected.
        /// </summary>
        public abstract bool SupportsNullNode();

        public abstract MenuGroupType MenuGroupType { get; }

        public abstract string MenuItemText { get; }

        public abstract Image MenuItemImage { get; }

        public virtual Keys ShortcutKeys => Keys.None;

        protected abstract void MenuItemClickedEventHandler(object sender, EventArgs e);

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
        /// The menu entry; commands with a drop-down of their own override it.
        /// </summary>
        protected virtual ToolStripItem GetMenuItem(bool enabled)
        {
            return new ToolStripMenuItem(MenuItemText, MenuItemImage, MenuItemClickedEventHandler)
            {
                Enabled = enabled,
                ShortcutKeys = ShortcutKeys
            };
        }

        /// <summary>
        /// The toolbar button: the image with the text as its tooltip.
        /// </summary>
        protected virtual ToolStripItem GetToolbarItem(bool enabled)
        {
            return new ToolStripButton(MenuItemText, MenuItemImage, MenuItemClickedEventHandler)
            {
                Enabled = enabled,
                DisplayStyle = MenuItemImage != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text
            };
        }

        public ToolStripItem CreateMenuItem() => GetMenuItem(IsEnabled);

        public ToolStripItem CreateToolbarItem() => GetToolbarItem(IsEnabled);
    }
}
