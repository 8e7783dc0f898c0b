/*
 * Supplies the DateTime values of a time axis.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.V3.Common.PQBuilding.GeneralRecord
{
    public interface ITimeAxisDataProvider
    {
        IEnumerable<DateTime> GetData();
    }
}
