/*
 * Supplies maps from QuantityType to string, with an overload that also takes a filter string.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Export
{
    public interface IProvideExportQuantities
    {
        Dictionary<QuantityType, string> Get();
        Dictionary<QuantityType, string> Get(string filter);
    }
}
