/*
 * Disposable source of string data for one measurement map container.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    public interface IBinaryDataFeeder : IDisposable
    {
        IEnumerable<string> Get(
            IMeasurementMapContainer measurement);
    }
}
