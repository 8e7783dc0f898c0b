/*
 * Groups data nodes by energy direction. Each group holds one direction, and it accepts channel
 * and single-record nodes only when the injected provider maps their quantity type to that
 * direction. Nodes of any other kind, and matching channel or record nodes, are then judged by the
 * base group's own rules. The group's name and icon both come from the stored direction.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;
using System.Collections.Generic;
using System.Drawing;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public class EnergyDirectionGroup : MultipleGroupNodeGroup
    {
        private readonly IEnergyDirectionProvider _energyDirectionProvider;
        private readonly EnergyDirection _energyDirection;

        public EnergyDirectionGroup(IEnergyDirectionProvider energyDirectionProvider, EnergyDirection energyDirection,
            IEnumerable<DataNode> dataNodes) : base(dataNodes)
        {
            _energyDirectionProvider = energyDirectionProvider;
            _energyDirection = energyDirection;
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            // Looked up for every node, even for kinds the switch below does not test.
            var energyDirection = _energyDirectionProvider.GetEnergyDirection(dataNode.QuantityType);

            switch (dataNode.ActualData)
            {
                case PQChannel _:
                    if (energyDirection != _energyDirection)
                    {
                        return false;
                    }

                    break;
                case PQDataSingleRecord _:
                    if (energyDirection != _energyDirection)
                    {
                        return false;
                    }

                    break;
            }

            return base.CanAcceptNode(dataNode);
        }

        public override string GroupName => Localization.GetEnergyDirection(_energyDirection);
        public override Bitmap GroupIcon => Localization.GetSmallIconIpByDirection(_energyDirection);
    }
}
