/*
 * Base for tree nodes that collect other data nodes: callers ask CanAcceptNode before AddToGroup,
 * which by default adds the node as a direct child. The displayed text and small icon come from
 * the abstract GroupName and GroupIcon. After filling, RemoveEmptyGroupNodes prunes subgroups that
 * have no data nodes anywhere beneath them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public abstract class GroupNode : DataNode
    {
        public GroupNode() : base(DataNodeType.Group, null) { }

        public abstract bool CanAcceptNode(DataNode dataNode);

        public virtual void AddToGroup(DataNode dataNode)
        {
            AddNode(dataNode);
        }

        public abstract string GroupName { get; }

        public override string Text
        {
            get { return GroupName; }
            // The setter ignores the value, so the text always follows GroupName.
            set { }
        }

        public override bool ShowIcon
        {
            get
            {
                return true;
            }
        }

        public abstract Bitmap GroupIcon { get; }

        public override Bitmap IconSmall
        {
            get
            {
                Bitmap groupIcon = GroupIcon;
                if (groupIcon != null) return groupIcon;
                return Localization.IconUnknown;
            }
        }

        public virtual bool HasDataChildren
        {
            get
            {
                if (DataNodes.Count == 0)
                    return false;

                // Recursive: the result is true as soon as a child is a non-group node, or a
                // subgroup that itself has data children. For example, a group whose only child is
                // an empty subgroup returns false.
                foreach (DataNode dataNode in DataNodes)
                {
                    if (!dataNode.DataNodeType.IsNodeTypeGroup())
                        return true;

                    if ((dataNode as GroupNode).HasDataChildren)
                        return true;
                }

                return false;
            }
        }

        public virtual void RemoveEmptyGroupNodes()
        {
            try
            {
                foreach (DataNode dataNode in GetDataNodes())
                {
                    GroupNode group = dataNode as GroupNode;
                    if (group != null)
                    {
                        // Group children with no data beneath them are removed, other groups are
                        // pruned recursively, and non-group children are left in place.
                        if (!group.HasDataChildren)
                        {
                            DataNodes.Remove(dataNode);
                        }
                        else
                        {
                            group.RemoveEmptyGroupNodes();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception is logged and swallowed, so pruning can stop partway through
                // without the caller being told.
                Log.WriteException(this, exception);
            }
        }
    }
}
