/*
 * Leaf for voltage, frequency and related quantities on one phase line, named by the key "UIf". It
 * admits what its base quantity list allows, then keeps frequency only in the group whose phase
 * matches the record's frequency sync phase.
 */
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class UIFPhaseGroup : QuantityLeafGroupNode
    {
        #region Fields
        /// <summary>
        /// The phase line this group belongs to, compared with the sync phase number for frequency
        /// nodes.
        /// </summary>
        private int _phaseNumber;
        #endregion

        #region Construction and destruction
        public UIFPhaseGroup(int phaseNumber)
            : base(Localization.GetGroupName("UIf"), new [] {
                                                     QuantityType.frequency,
                                                     QuantityType.u_rms,
                                                     QuantityType.r_dc,
                                                     QuantityType.thd_u,
                                                     QuantityType.unbalance_u,
                                                     QuantityType.hnu_freq
                                                 })
        {
         _phaseNumber = phaseNumber;   
        }
        #endregion

        #region Class members
        public override bool CanAcceptNode(DataNode dataNode)
        {
            // The base quantity test runs first, so nodes outside the six listed quantity types
            // are refused before any record lookup.
            if (!base.CanAcceptNode(dataNode))
            {
                return false;
            }

            if (dataNode.QuantityType == QuantityType.frequency)
            {
                PQDataSingleRecord singleRecord = dataNode.GetParentRecordNode().ActualData as PQDataSingleRecord;

                // The as cast yields null when the parent record's data is not a
                // PQDataSingleRecord, and such frequency nodes are accepted without a phase check.
                if (singleRecord == null)
                {
                    return true;
                }

                // Example: with the sync phase set to 1, the phase 1 group accepts the frequency
                // node and the phase 2 and 3 groups refuse it.
                return singleRecord.PQRecordProperties.ActualSettingsUsed.FrequencySyncQuantity.PhaseNumber == _phaseNumber;
            }

            return true;
        }
        #endregion

        #region Properties
        public override Bitmap GroupIcon
        {
            get { return Localization.GetSmallIconIpByQuantity(QuantityType.u_rms); }
        }
        #endregion
    }
}
