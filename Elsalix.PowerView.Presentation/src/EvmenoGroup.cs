/*
 * A leaf group for the four quantity types listed in the constructor, shown under the localized
 * "EvmenoDataExplorerItem" name. GroupFactory adds it only for InspectorPlus records whose main
 * type is PowerFrequenceyTest.
 */
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class EvmenoGroup : QuantityLeafGroupNode
    {
        public EvmenoGroup() : base(Localization.GetString("EvmenoDataExplorerItem"),
                QuantityType.Highest10s_4_5_mHz,
                QuantityType.PstIndependent,
                QuantityType.PowerFrequencyIndependent,
                QuantityType.PinstIndependent)
        { }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            var retVal = base.CanAcceptNode(dataNode);
            // Raw PstIndependent and PowerFrequency nodes are accepted even when the base rejects
            // them, for example because a filter entry matches. The base result is still computed
            // first, but it decides only for other types.
            if (dataNode.QuantityType == QuantityType.PstIndependent)
            {
                return true;
            }
            if (dataNode.QuantityType == QuantityType.PowerFrequency)
            {
                return true;
            }
            
            return retVal;
        }

        public override Bitmap GroupIcon
        {
            get { return Localization.GetSmallNodeIcon("IconEvmenoReport"); }
        }
    }
}
