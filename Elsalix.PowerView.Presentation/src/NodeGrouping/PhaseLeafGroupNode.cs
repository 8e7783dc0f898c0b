/*
 * A leaf group that holds nodes of one phase number, optionally also requiring one phase type. Its
 * name and icon come from the phase number unless they are given explicitly.
 */
using System.Drawing;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public class PhaseLeafGroupNode : GroupNode
    {
        private readonly PhaseType _phaseType;
        private readonly int _phaseNumber;
        private readonly string _name;
        private readonly Bitmap _icon;

        public PhaseLeafGroupNode(int phaseNumber) : this (phaseNumber, Localization.GetPhase(phaseNumber), Localization.GetSmallIconIpByPhase(phaseNumber))
        { }

        public PhaseLeafGroupNode(int phaseNumber, PhaseType phaseType)
            : this (phaseNumber, Localization.GetPhase(phaseNumber), Localization.GetSmallIconIpByPhase(phaseNumber))
        {
            // Only this constructor sets a phase type; the others leave the field at its default
            // value.
            _phaseType = phaseType;
        }

        public PhaseLeafGroupNode(int phaseNumber, string name, Bitmap icon)
        {
            _phaseNumber = phaseNumber;
            _name = name;
            _icon = icon;
        }
        public override bool CanAcceptNode(DataNode dataNode)
        {
            // Unless the type is Undefined, both phase number and phase type must match. With
            // Undefined, the phase number alone decides, so group 1 takes any node whose PhaseNo
            // is 1.
            if (_phaseType != PhaseType.Undefined)
                return dataNode.PhaseNo == _phaseNumber && dataNode.PhaseType == _phaseType;
            else
                return dataNode.PhaseNo == _phaseNumber;
        }

        public override string GroupName
        {
            get
            {
                return _name;
            }
        }

        public int GroupPhaseNo
        {
            get
            {
                return _phaseNumber;
            }
        }

        public sealed override Bitmap GroupIcon
        {
            get
            {
                return _icon;
            }
        }
    }
}
