/*
 * Leaf group that accepts data nodes of one phase number, optionally restricted to one phase type
 * as well, and shows a fixed name and icon. The two shorter constructors derive the name and icon
 * from the phase number through Localization and chain to the three-argument constructor.
 */
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class PhaseLeafGroupNode : GroupNode
    {
        #region Fields
        private readonly PhaseType _phaseType;
        private readonly int _phaseNumber;
        private readonly string _name;
        private readonly Bitmap _icon;
        #endregion

        #region Construction and destruction
        //Constructor
        public PhaseLeafGroupNode(int phaseNumber)
            : this(phaseNumber, Localization.GetPhase(phaseNumber), Localization.GetSmallIconIpByPhase(phaseNumber))
        {
        }
        
        //Constructor
        public PhaseLeafGroupNode(int phaseNumber, PhaseType phaseType)
            : this(phaseNumber, Localization.GetPhase(phaseNumber), Localization.GetSmallIconIpByPhase(phaseNumber))
        {
            // Assigned after the chained constructor has run; the other two constructors leave
            // _phaseType at the enum's default value.
            _phaseType = phaseType;
        }
        
        //Constructor
        public PhaseLeafGroupNode(int phaseNumber, string name, Bitmap icon)
        {
            _phaseNumber = phaseNumber;
            _name = name;
            _icon = icon;
        }
        #endregion

        #region Class members
        /// <summary>
        /// Example: a group built with phase 2 and a defined phase type refuses a node with PhaseNo
        /// 2 but a different phase type.
        /// </summary>
        public override bool CanAcceptNode(DataNode dataNode)
        {
            // PhaseType.Undefined means any phase type, so only the number is compared.
            if (_phaseType != PhaseType.Undefined)
            {
                return dataNode.PhaseNo == _phaseNumber && dataNode.PhaseType == _phaseType;
            }
            
            return dataNode.PhaseNo == _phaseNumber;

        }

        #endregion

        #region Properties
        public override string GroupName
        {
            get { return _name; }
        }

        public int GroupPhaseNo
        {
            get { return _phaseNumber; }
        }

        public override Bitmap GroupIcon
        {
            get { return _icon; }
        }
        #endregion
    }
}
