/*
 * A leaf group for frequency, voltage, current, voltage deviation and unsymmetry nodes.
 * Non-frequency quantities are taken regardless of phase, while a frequency node is taken only
 * when the record's frequency sync phase equals this group's phase number.
 */
using System.Drawing;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping.PhaseGroups
{
    public class UIFPhaseGroup : QuantityLeafGroupNode
    {
        private readonly int _phaseNumber;

        public UIFPhaseGroup(int phaseNumber)
            : base(Localization.GetGroupName("UIf"), QuantityType.Frequency, QuantityType.Voltage, QuantityType.Current,
                QuantityType.VoltageDeviationPerc, QuantityType.VoltageUnsymmetry)
        {
            _phaseNumber = phaseNumber;
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            if (!base.CanAcceptNode(dataNode)) return false;
            if (dataNode.QuantityType == QuantityType.Frequency)
            {
                var parentQDataSingle = (PQDataSingleRecord)dataNode.GetParentRecordNode().ActualData;
                // Without record data there is no sync phase to compare, so the frequency node is
                // accepted.
                if (parentQDataSingle == null) return true;
                return parentQDataSingle.PQRecordProperties.ActualSettingsUsed.FrequencySyncQuantity.PhaseNumber ==
                       _phaseNumber;
            }
            return true;
        }

        public override Bitmap GroupIcon => Localization.GetSmallIconIpByQuantity(QuantityType.Voltage);
    }
}
