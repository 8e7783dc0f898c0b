/*
 * Consumes a whole sequence of ScalarValue items in one Process call and returns nothing.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors
{
    public interface IScalarProcessor
    {
        void Process(IEnumerable<ScalarValue> scalarValues);
    }
}
