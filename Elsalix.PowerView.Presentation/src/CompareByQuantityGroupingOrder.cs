/*
 * Orders data nodes for display by four keys in turn: quantity priority, phase-type priority,
 * phase number and harmonic number, each ascending. Only the first key that differs decides the
 * result.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class CompareByQuantityGroupingOrder : IComparer<DataNode>
    {
        #region Class members
        public int Compare(DataNode x, DataNode y)
        {
            // compare the quantity types

            int result =
                PQConversion.GetPriority(x.QuantityType)
                - PQConversion.GetPriority(y.QuantityType);


            if (result != 0)
            {
                return result;
            }

            // compare phase classification

            if (x.PhaseType != y.PhaseType)
            {
                return PQConversion.GetPriorityFromPhaseType(x.PhaseType) - PQConversion.GetPriorityFromPhaseType(y.PhaseType);
            }

            // compare phases

            if (x.PhaseNo != y.PhaseNo)
            {
                // A phase number of 0 or below maps to 4, so such nodes sort after phases 1 to 3;
                // for example, PhaseNo 0 against 2 gives 4 - 2 = 2, which places the phase-0 node
                // second.
                int xPhase = (x.PhaseNo > 0 ? x.PhaseNo : 4);
                int yPhase = (y.PhaseNo > 0 ? y.PhaseNo : 4);

                return xPhase - yPhase;
            }

            // compare harmonics

            if(x.HarmonicNumber != y.HarmonicNumber)
            {
                return x.HarmonicNumber - y.HarmonicNumber;
            }

            return 0;
        }
        #endregion
    }
}
