/*
 * Orders nodes by quantity priority, then phase type priority, then phase number, then harmonic
 * number. Nodes equal on all four compare as zero.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
    public class CompareByQuantityGroupingOrder : IComparer<DataNode>
    {
        public int Compare(DataNode x, DataNode y)
        {
            int xPriority = x.QuantityType.GetPriority();
            int yPriority = y.QuantityType.GetPriority();
            if (xPriority != yPriority)
                return xPriority - yPriority;

            if (x.PhaseType != y.PhaseType)
                return PQConversion.GetPriorityFromPhaseType(x.PhaseType) - PQConversion.GetPriorityFromPhaseType(y.PhaseType);

            if (x.PhaseNo != y.PhaseNo)
            {
                // Phase numbers of 0 or less count as 4, so they sort after phases 1 to 3. For
                // example, phase 0 against phase 2 gives 4 - 2 = 2, placing phase 0 later.
                int xPhaseNo = x.PhaseNo > 0 ? x.PhaseNo : 4;
                int yPhaseNo = y.PhaseNo > 0 ? y.PhaseNo : 4;
                return xPhaseNo - yPhaseNo;
            }

            if (x.HarmonicNumber != y.HarmonicNumber)
                return x.HarmonicNumber - y.HarmonicNumber;

            return 0;

        }
    }
}
