/*
 * Creates the set of RangeDefinitionInfo items without taking any input.
 */
using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.NominalVoltageLogic.Helpers;

namespace Elsalix.PowerView.V3.Common.NominalVoltageLogic.Base
{
    public interface IRangeDefinitionFactory
    {
        IEnumerable<RangeDefinitionInfo> Create();
    }
}
