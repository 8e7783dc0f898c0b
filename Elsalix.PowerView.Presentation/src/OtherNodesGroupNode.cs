/*
 * A group-type data node labelled with the localized "Other" name, passing null as the third base
 * argument, and shown with the unknown icon.
 */
using System.Drawing;

namespace Elsalix.PowerView.Presentation
{
    public class OtherNodesGroupNode : DataNode
    {
        public OtherNodesGroupNode()
            : base(DataNodeType.Group, Localization.GetGroupName("Other"), null)
        {
        }

        public override Bitmap IconSmall
        {
            get { return Localization.IconUnknown; }
        }
    }
}
