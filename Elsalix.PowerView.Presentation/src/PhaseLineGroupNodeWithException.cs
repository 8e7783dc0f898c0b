/*
 * Phase-line group with an override predicate. Nodes the predicate matches are accepted outright,
 * which skips both the phase checks and the base acceptance test.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation
{
    public class PhaseLineGroupNodeWithException : PhaseLineGroupNode
    {
        #region Fields
        /// <summary>
        /// Invoked on every CanAcceptNode call, so it must not be null.
        /// </summary>
        private readonly Predicate<DataNode> _exceptionMatch;
        #endregion

        #region Construction and destruction
        //Constructor
        public PhaseLineGroupNodeWithException(int phaseNumber, List<DataNode> dataNodes, Predicate<DataNode> exceptionMatch)
            :
                base(phaseNumber, dataNodes)
        {
            _exceptionMatch = exceptionMatch;
        }
        #endregion

        #region Class members
        public override bool CanAcceptNode(DataNode dataNode)
        {
            if(_exceptionMatch(dataNode))
            {
                return true;
            }

            return base.CanAcceptNode(dataNode);
        }
        #endregion
    }
}
