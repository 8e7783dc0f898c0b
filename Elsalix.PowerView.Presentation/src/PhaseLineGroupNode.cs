/*
 * Phase-line group that holds a list of child data nodes. It takes only nodes on its own phase
 * number that are not of neutral phase type, and gets its name and icon from Localization for that
 * phase.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class PhaseLineGroupNode : MultipleGroupNodeGroup
    {
        #region Fields
        private readonly int _phaseNumber;
        private readonly string _name;
        private readonly Bitmap _icon;
        #endregion

        #region Construction and destruction
        //Constructor
        public PhaseLineGroupNode(int phaseNumber, List<DataNode> dataNodes)
            :
                base((IEnumerable<DataNode>) dataNodes)
        {
            _phaseNumber = phaseNumber;
            _name = Localization.GetPhaseTreeName(phaseNumber);
            _icon = Localization.GetSmallIconIpByPhase(phaseNumber);
        }
        #endregion

        #region Class members
        /// <summary>
        /// These checks run first, so the base test is reached only for non-neutral nodes on this
        /// phase; a group built with phase 0 takes only PhaseNo 0 nodes.
        /// </summary>
        public override bool CanAcceptNode(DataNode dataNode)
        {
            if (dataNode.PhaseType == PhaseType.Neutral || dataNode.PhaseNo != _phaseNumber)
            {
                return false;
            }

            return base.CanAcceptNode(dataNode);
        }
        #endregion

        #region Properties
        public override string GroupName
        {
            get { return _name; }
        }

        public override Bitmap GroupIcon
        {
            get { return _icon; }
        }
        #endregion

    }
}
