/*
 * Drives TreeViewAdv over a TreeModel of DataNodes. The tree finds tree nodes for data nodes below
 * a parent nobody has opened, tracks the selection, and updates its children when the model adds
 * or removes nodes. A second test checks that a TreeViewEditCommand leaves the tree out of its
 * updating state even when the wrapped command throws.
 */
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Xunit;

namespace PowerView.Tests.Controls
{
    /// <summary>
    /// The data tree control over a tree model: finding and expanding nodes, the selection, and
    /// following the model's inserts and removals.
    /// </summary>
    public class TreeViewAdvTests
    {
        [Fact]
        public void FindsNodesThroughUnreadParentsAndFollowsModelChanges()
        {
            var model = new TreeModel();
            var site = model.AddNode(new DataNode(DataNodeType.Group, "Site", null));
            var first = new DataNode(DataNodeType.Group, "First", null);
            site.AddNode(first);
            // Only the model is set, and the child of Site is looked up without expanding anything
            // first.
            var tree = new TreeViewAdv { Model = model };

            Assert.Single(tree.Root.Children);
            // Finding a child of Site also produces its parent's tree node, whose DataNode is
            // Site.
            var node = tree.FindTreeNodeByDataNode(first);
            var parent = node.Parent;
            Assert.Same(site, parent.DataNode);
            Assert.Equal(0, node.Index);

            tree.SelectedNode = node;
            Assert.Same(first, tree.ActiveDataNode);
            Assert.Equal(new[] { first }, tree.SelectedDataNodes);

            var second = new DataNode(DataNodeType.Group, "Second", null);
            site.AddNode(second);
            Assert.Equal(2, parent.Children.Count);

            // Removing the selected node from the model clears the selection and moves Second to
            // index 0. It also drops the removed node from lookups.
            site.DataNodes.Remove(first);
            Assert.Null(tree.SelectedNode);
            Assert.Same(second, parent.Children[0].DataNode);
            Assert.Null(tree.FindTreeNodeByDataNode(first));

            // The node the model shows in place of the removed one (a trimmed record) becomes the active node.
            model.Expand(second);
            Assert.Same(second, tree.ActiveDataNode);
        }

        [Fact]
        public void EditCommandSuspendsRedrawingEvenWhenTheCommandThrows()
        {
            var tree = new TreeViewAdv();
            // The wrapped command throws from Execute, so IsUpdating being false shows that the
            // tree left its updating state on the failing path too.
            var command = new TreeViewEditCommand(tree, new ThrowingCommand());
            Assert.Throws<System.InvalidOperationException>(() => command.Execute());
            Assert.False(tree.IsUpdating);
        }

        /// <summary>
        /// A minimal command whose Execute always throws and whose Undo and Redo do nothing.
        /// </summary>
        private class ThrowingCommand : Elsalix.PowerView.Presentation.Commands.ICommand
        {
            public string Name => "Throw";
            public bool Execute() => throw new System.InvalidOperationException();
            public void Undo() { }
            public void Redo() { }
            public bool CanUndo => false;
        }
    }
}
