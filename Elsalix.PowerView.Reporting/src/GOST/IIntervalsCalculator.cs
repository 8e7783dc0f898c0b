/*
 * Declares mapping measurement infos to resulting measurement infos; this is a separate type from
 * the CodigoDeRed interface of the same name.
 */
#region

using System.Collections.Generic;
using Elsalix.PowerView.PQ;

#endregion

namespace Elsalix.PowerView.Reporting.GOST
{
    internal interface IIntervalsCalculator
    {
        IEnumerable<IMeasurementInfo> GetResults(IEnumerable<IMeasurementInfo> measurements);
    }
}
