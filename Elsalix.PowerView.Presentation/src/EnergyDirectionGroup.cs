/*
 * Groups data nodes by energy direction. A node is refused when the direction worked out from its
 * quantity type and its instrument family differs from the direction given to the constructor. Any
 * node that passes, or whose data is neither a channel nor a single record, is left to the base
 * group's own admission rules. The group's name and icon are looked up by direction.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class EnergyDirectionGroup : MultipleGroupNodeGroup
    {
        private readonly EnergyDirection _energyDirection;

        public EnergyDirectionGroup(EnergyDirection energyDirection)
        {
            _energyDirection = energyDirection;
        }

        public EnergyDirectionGroup(EnergyDirection energyDirection, IEnumerable<DataNode> dataNodes)
            : base(dataNodes)
        {
            _energyDirection = energyDirection;
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            // For a channel, the instrument family is reached through its parent record. For a
            // single record, it is read directly. Nodes holding any other data skip the direction
            // test entirely.
            if (dataNode.ActualData is PQChannel)
            {
                if (PQConversion.GetEnergyDirection(dataNode.QuantityType, ((PQChannel) dataNode.ActualData).ParentRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualInstrumentUsed.Family) != _energyDirection)
                {
                    return false;
                }
            }
            else if (dataNode.ActualData is PQDataSingleRecord)
            {
                if (PQConversion.GetEnergyDirection(dataNode.QuantityType, ((PQDataSingleRecord) dataNode.ActualData).PQRecordProperties.ActualInstrumentUsed.Family) != _energyDirection)
                {
                    return false;
                }
            }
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
