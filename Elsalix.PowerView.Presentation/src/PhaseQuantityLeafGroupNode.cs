/*
 * Quantity leaf restricted to one phase number. Nodes on another phase, or of neutral phase type,
 * are refused before the base class's quantity check runs.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class PhaseQuantityLeafGroupNode : QuantityLeafGroupNode
    {
        #region Fields
        private readonly int _phaseNo;
        #endregion

        #region Construction and destruction
        //Constructor
        public PhaseQuantityLeafGroupNode(QuantityType quantityType, int phaseNo)
            : base(quantityType)
        {
            _phaseNo = phaseNo;
        }
        #endregion

        #region Class members
        public override bool CanAcceptNode(DataNode dataNode)
        {
            // Phase 0 is treated like any other number here, so there is no special handling for
            // totals.
            if (dataNode.PhaseNo != _phaseNo || dataNode.PhaseType == PhaseType.Neutral)
            {
                return false;
            }

            return base.CanAcceptNode(dataNode);
        }
        #endregion

    }
}
