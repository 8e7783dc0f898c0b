/*
 * Phase leaf whose display name comes from its contents. Each added data node renames the group
 * using this group's quantity type and that node's phase type and phase number.
 */
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class PhaseLeafNamedByContentsGroupNode : PhaseLeafGroupNode
    {
        #region Fields
        private QuantityType _quantityType;
        /// <summary>
        /// Separate from the base class's private name; it stays null, so GroupName returns null,
        /// until the first AddToGroup call.
        /// </summary>
        private string _name;
        #endregion

        #region Construction and destruction
        //Constructor
        public PhaseLeafNamedByContentsGroupNode(QuantityType quantityType, int phaseNumber, PhaseType phaseType)
            : base(phaseNumber, phaseType)
        {
            _quantityType = quantityType;
        }
        
        //Constructor
        public PhaseLeafNamedByContentsGroupNode(QuantityType quantityType, int phaseNumber)
            : base(phaseNumber)
        {
            _quantityType = quantityType;
        }
        #endregion

        #region Class members
        /// <summary>
        /// The name follows the most recently added node, so when nodes with different phase types
        /// are added, the last one's symbol is shown.
        /// </summary>
        public override void AddToGroup(DataNode dataNode)
        {
            //Members must be assigned on position before AddToGroup is called

            base.AddToGroup(dataNode);

            //update group name after asigning 
            _name = Localization.GetSymbolPhaseNonHarmonic(_quantityType, dataNode.PhaseType, dataNode.PhaseNo);
        }
        #endregion

        #region Properties
        public override string GroupName
        {
            get { return _name; }
        }

        public override Bitmap IconSmall
        {
            get { return Localization.GetSmallIconIpByPhase(this.PhaseNo); }
        }
        #endregion
    }
}
