/*
 * Declares building a sequence of rows; T is covariant because it is used only as output.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    internal interface IReportRows<out T>
    {
        IEnumerable<T> Build();
    }
}
