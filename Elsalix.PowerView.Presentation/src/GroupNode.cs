/*
 * Base for every group in the node tree: a DataNode of group type whose label is its GroupName and
 * whose icon falls back to a default when GroupIcon is null. Subclasses decide membership through
 * CanAcceptNode. HasDataChildren and RemoveEmptyGroupNodes prune the tree so that only groups
 * leading to at least one data node remain.
 */
using System.Drawing;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation
{
    public abstract class GroupNode : DataNode
    {
        public GroupNode()
            : base(DataNodeType.Group, null)
        { }

        public abstract bool CanAcceptNode(DataNode dataNode);

        public virtual void AddToGroup(DataNode dataNode)
        {
            AddNode(dataNode);
        }

        public override string Text
        {
            get
            {
                return GroupName;
            }
            // Assignments are discarded, so the shown text always comes from GroupName.
            set { }
        }

        public override bool ShowIcon
        {
            get
            {
                return true;
            }
        }

        public override Bitmap IconSmall
        {
            get
            {
                Bitmap retVal = GroupIcon;
                if (retVal != null)
                { return retVal; }

                // Used when a subclass returns null, as SingleFreqSignalingGroup does.
                return Localization.IconUnknown;
            }
        }

        public abstract string GroupName { get; }
        public abstract Bitmap GroupIcon { get; }

        /// <summary>
        /// Searches depth-first. It returns true as soon as a direct child is not a group, or a
        /// group child itself has data children. A group whose subtree holds only groups yields
        /// false.
        /// </summary>
        public virtual bool HasDataChildren
        {
            get
            {
                if (DataNodes.Count == 0)
                { return false; }

                foreach (DataNode node in DataNodes)
                {
                    DataNode dNode = node;
                    if (!NodeType.IsNodeTypeGroup(dNode.DataNodeType))
                    { return true; }
                    if ((dNode as GroupNode).HasDataChildren)
                    { return true; }
                }
                return false;
            }
        }

        /// <summary>
        /// Drops direct group children that have no data and recurses into the rest, so a chain of
        /// empty groups is removed at its top. Exceptions are logged and swallowed, which can leave
        /// the pruning partly done.
        /// </summary>
        public virtual void RemoveEmptyGroupNodes()
        {
            try
            {
                foreach (DataNode node in GetDataNodes())
                {
                    DataNode dNode = node;
                    if (dNode is GroupNode)
                    {
                        GroupNode gNode = (GroupNode)dNode;
                        if (!gNode.HasDataChildren)
                        {
                            DataNodes.Remove(dNode);
                        }
                        else
                        {
                            gNode.RemoveEmptyGroupNodes();
                        }
                    }
                }
            }
            catch (System.Exception _e)
            {
                Log.WriteException(this, _e);
            }
        }
    }
}
