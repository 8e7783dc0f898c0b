/*
 * Declares producing the constant lines for a quantity type in a given unit, in the same
 * IConstantLine form that the chart plotter accepts as limit lines.
 */
#region

using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Chart;

#endregion

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    internal interface IConstantLinesFactory
    {
        IEnumerable<IConstantLine> GetConstantLines(QuantityType quantityType, UnitInfo unitInfo);
    }
}
