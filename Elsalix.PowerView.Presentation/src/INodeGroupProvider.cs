/*
 * Creates a list of empty group nodes for an instrument family and a power measurement method.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    internal interface INodeGroupProvider
    {
        List<GroupNode> CreateEmptyNodeGroups(Family instFamily, PowerMeasurementMethodEnum measMethod);
    }
}
