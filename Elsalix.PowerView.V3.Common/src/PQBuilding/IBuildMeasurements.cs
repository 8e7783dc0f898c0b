/*
 * Internal contract that returns a list of IMeasurementMapContainer items.
 */
using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel;

namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    internal interface IBuildMeasurements
    {
        List<IMeasurementMapContainer> BuildChannels();
        
    }
}
