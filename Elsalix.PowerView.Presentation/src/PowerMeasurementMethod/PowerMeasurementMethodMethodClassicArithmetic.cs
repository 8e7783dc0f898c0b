/*
 * Implements the classic arithmetic power method by returning an empty sequence for each of the
 * three groups. Selecting it therefore adds no power nodes to the tree.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.NodeGrouping;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.PowerMeasurementMethod
{
    public class PowerMeasurementMethodMethodClassicArithmetic : IPowerMeasurementMethod
    {
        /// <summary>
        /// yield break yields an empty sequence rather than null, so callers can enumerate it
        /// without checking.
        /// </summary>
        public IEnumerable<DataNode> GetCombinedPowerNodes()
        {
            yield break;
        }

        public IEnumerable<DataNode> GetFundamentalPowerNodes()
        {
            yield break;
        }

        public IEnumerable<DataNode> GetNonFundamentalPowerNodes()
        {
            yield break;
        }
    }
}
