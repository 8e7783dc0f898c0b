/*
 * Holds two display flags, one for the tabular data node and one for the phase diagram node. Both
 * start false and only have plain get and set.
 */
using System.Windows.Forms;

namespace Elsalix.PowerView.Presentation
{
    internal class ModelOptions
    {
        bool displayTabularDataNode;

        public bool DisplayTabularDataNode
        {
            get { return displayTabularDataNode; }
            set { displayTabularDataNode = value; }
        }
        bool displayPhaseDiagramNode;

        public bool DisplayPhaseDiagramNode
        {
            get { return displayPhaseDiagramNode; }
            set { displayPhaseDiagramNode = value; }
        }
    }

}
