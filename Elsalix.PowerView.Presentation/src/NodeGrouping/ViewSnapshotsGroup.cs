/*
 * A group built on NodeTypeGroupNode with DataNodeType.ViewSnapshot, shown under a localized name
 * and its own icon.
 */
using System.Drawing;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public class ViewSnapshotsGroup : NodeTypeGroupNode
    {
        public ViewSnapshotsGroup() : base(DataNodeType.ViewSnapshot)
        { }

        public override string GroupName
        {
            get
            {
                return Localization.GetGroupName("ViewSnapshots");
            }
        }

        public override Bitmap GroupIcon
        {
            get
            {
                return Localization.GetSmallIconViewSnapshots();
            }
        }

        /// <summary>
        /// Does nothing, so the children of this group are never pruned. NodeGroupManager still
        /// drops the whole group when it has no data children.
        /// </summary>
        public override void RemoveEmptyGroupNodes()
        {
        }
    }
}
