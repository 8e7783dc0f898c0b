/*
 * A phase leaf group whose name is built from its quantity type and the phase of the nodes added
 * to it. Its small icon is the harmonic icon for its phase.
 */
using System.Drawing;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public class PhaseLeafNamedByContentsGroupNode : PhaseLeafGroupNode
    {
        private readonly QuantityType _quantityType;
        private string _name;

        public PhaseLeafNamedByContentsGroupNode(QuantityType quantityType, int phaseNumber, PhaseType phaseType)
            : base(phaseNumber, phaseType)
        {
            _quantityType = quantityType;
        }

        public PhaseLeafNamedByContentsGroupNode(QuantityType quantityType, int phaseNumber) : base(phaseNumber)
        {
            _quantityType = quantityType;
        }


        public override void AddToGroup(DataNode dataNode)
        {
            base.AddToGroup(dataNode);
            // The name is rebuilt on every add from the last added node's phase type and number,
            // so GroupName is null until the first add.
            _name = Localization.GetSymbolPhaseNonHarmonic(_quantityType, dataNode.PhaseType, dataNode.PhaseNo, DisplayFormatting.PlainText);
        }


        public override string GroupName
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Overrides GroupNode's IconSmall, so the base class's GroupIcon is not shown.
        /// </summary>
        public override Bitmap IconSmall
        {
            get
            {
                return Localization.GetSmallIconHarmByPhase(GroupPhaseNo);
            }
        }
    }
}
