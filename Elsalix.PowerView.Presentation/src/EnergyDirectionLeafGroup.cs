/*
 * A leaf group for the listed quantity types that also requires the node's energy direction to
 * match the one fixed at construction. Its displayed name and icon come from that direction, not
 * from the label and unknown icon that the constructor passes to the base.
 */
using System.Drawing;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class EnergyDirectionLeafGroup : QuantityLeafGroupNode
    {
        private readonly EnergyDirection _energyDirection;

        public EnergyDirectionLeafGroup(EnergyDirection energyDirection, params QuantityType[] quantityTypes)
            : base("(l) Energy direction", Localization.IconUnknown, quantityTypes)
        {
            _energyDirection = energyDirection;
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            // The instrument family comes from the incoming node's ActualData, which is cast to
            // PQChannel.
            if (
                PQConversion.GetEnergyDirection(dataNode.QuantityType,
                    ((PQChannel) dataNode.ActualData).ParentRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualInstrumentUsed
                        .Family) != _energyDirection)
            {
                return false;
            }
            // The direction test runs first, so a node with a matching quantity type but a
            // different direction is still refused.
            return base.CanAcceptNode(dataNode);
        }

        public override string GroupName
        {
            get { return Localization.GetEnergyDirection(_energyDirection); }
        }

        public override Bitmap GroupIcon
        {
            get { return Localization.GetSmallIconIpByDirection(_energyDirection); }
        }
    }
}
