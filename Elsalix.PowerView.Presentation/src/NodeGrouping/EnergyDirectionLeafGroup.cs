/*
 * A leaf group that takes quantity nodes only when the energy direction, derived for the node's
 * quantity from the instrument family of the node's record, equals the direction fixed at
 * construction. The name and icon passed to the base are replaced by the localized name and icon
 * of that direction.
 */
using Elsalix.PowerView.Presentation.TreeModel;
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public class EnergyDirectionLeafGroup : QuantityLeafGroupNode
    { 
        private readonly EnergyDirection _energyDirection;

        public EnergyDirectionLeafGroup(EnergyDirection energyDirection, params QuantityType[] quantityTypes) : base("(l) Energy direction", Localization.IconUnknown, quantityTypes)
        {
            _energyDirection = energyDirection;
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            // The node's data must be a PQChannel, or the cast throws. A new provider is built on
            // every call from the instrument family of the channel's parent record.
            EnergyDirectionProvider energyDirectionProvider = new EnergyDirectionProvider(((PQChannel)dataNode.ActualData).ParentRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualInstrumentUsed.Family);
            if (energyDirectionProvider.GetEnergyDirection(dataNode.QuantityType) != _energyDirection) return false;

            return base.CanAcceptNode(dataNode);
        }

        public override string GroupName
        {
            get
            {
                return Localization.GetEnergyDirection(_energyDirection);
            }
        }

        public override Bitmap GroupIcon
        {
            get
            {
                return Localization.GetSmallIconIpByDirection(_energyDirection);
            }
        }
    }
}
