/*
 * A composite group for one phase. A node passes only if both its phase type and its phase number
 * match, and it is then routed to the first child that accepts it.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class PhaseGroupNode : MultipleGroupNodeGroup
    {
        private readonly int _phaseNumber;
        private readonly PhaseType _phaseType;
        private readonly string _name;
        private readonly Bitmap _icon;

        public PhaseGroupNode(PhaseType phaseType, int phaseNumber, List<DataNode> dataNodes) : base(dataNodes)
        {
            _phaseNumber = phaseNumber;
            _phaseType = phaseType;
            // Name and icon are resolved once, here. The icon depends on the phase number only, so
            // the Fundamental and Harmonic groups of one phase share it.
            _name = Localization.GetPhaseTreeName(phaseType, phaseNumber);
            _icon = Localization.GetSmallIconIpByPhase(phaseNumber);
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            // Checked before the base call so that destinationNode is updated only for nodes of
            // this phase.
            if (dataNode.PhaseType != _phaseType || dataNode.PhaseNo != _phaseNumber)
            {
                return false;
            }

            return base.CanAcceptNode(dataNode);        
        }

        public override string GroupName
        {
            get { return _name; }
        }

        public override Bitmap GroupIcon
        {
            get { return _icon; }
        }

        
    }
}
