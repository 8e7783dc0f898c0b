/*
 * Internal contract that produces a page's rows as untyped objects.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.PV.Chinese
{
    internal interface IPageRowGenerator
    {
        IEnumerable<object> Generate();
    }
}
